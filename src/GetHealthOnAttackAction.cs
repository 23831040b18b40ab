/*
 * Heals on the executer's attacks. Once combat starts it hooks the executer's OnAttack. On each
 * attack of a listed type it rolls a seeded random point, and when the roll passes it shows a life
 * label and adds health to Target, sized by the executer's maximum life. The hook is removed on
 * the last death state, and OnDestroy drops both combat subscriptions.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class GetHealthOnAttackAction : PassiveActionController
{
	public const string SEED_ID = "GetHealthOnAttackAction";

	[SerializeField]
	AttackTypes[] m_attackTypes;

	[SerializeField]
	float m_delayToLabel;

	[SerializeField]
	float m_percentageOfTrigger;

	public override void StartExecutingAction(Action callback)
	{
		CombatManager.OnCombatStarted += OnCombatStarted;
		CombatManager.Instance.OnLastDeathState += OnLastDeathState;
	}

	void OnDestroy()
	{
		CombatManager.OnCombatStarted -= OnCombatStarted;
		if ( CombatManager.Instance != null )
		{
			CombatManager.Instance.OnLastDeathState -= OnLastDeathState;
		}
	}

	AbstractFighter.AttackResult HandleExecuterAttack(AbstractFighter.AttackResult attackResult)
	{
		if( !m_attackTypes.Contains(attackResult.attackType) )
		{
			return attackResult;
		}

		// Seeded roll in [0, 1]; points above m_percentageOfTrigger skip the heal, so with 0.3 a
		// point of 0.25 triggers and 0.4 does not.
		float point = CombatRandom.Range( GetHealthOnAttackAction.SEED_ID, 0f, 1f, "[GetHealthOnAttackAction] Point" );

		if( point > m_percentageOfTrigger )
		{
			return attackResult;
		}

		// Near-zero delays heal at once; any other value waits a fixed 0.3 seconds in
		// AddHealthWithDelay.
		if( Math.Abs( m_delayToLabel ) < 0.1 )
		{
			AddHealth();
		}
		else
		{
			StartCoroutine( AddHealthWithDelay() );
		}
		
		return attackResult;
	}
	
	void OnCombatStarted( CombatManager combatManager )
	{
		Executer.OnAttack += HandleExecuterAttack;
	}
	
	void OnLastDeathState( bool gameOver, bool surrender, bool thereAreMoreRounds )
	{
		Executer.OnAttack -= HandleExecuterAttack;
	}

	IEnumerator AddHealthWithDelay()
	{
		yield return new WaitForSeconds( 0.3f );
		AddHealth();
	}

	void AddHealth()
	{
		FENLAREXLabelManager.Instance.SetNextImageForLabel( Executer.transform, PassiveSkillSO.spriteIcon, FENLAREXLabelManager.NextLabelImageType.LIFE );
		Target.MyLifeModule.AddLife( GetHealthQuantity() );
	}

	float GetHealthQuantity()
	{
		// Example: Action.value 0.1 and a maxLife of 400 give 40 health.
		return Action.value * Executer.MyLifeModule.maxLife;
	}
}
