/*
 * Stores damage the executer takes while its taunt skill is active and adds a share of it to the
 * executer's next attack. The share is percentajeToApply percent, read from the taunt action's
 * value at start. Incoming hits feed OnAttackReceived, HandleExecuterAttack adds the bonus and
 * marks it applied, and the end of the following turn step clears the store. Blocks and counters
 * against the executer also clear it, and once the taunt is gone an empty store ends the action.
 * Subscriptions are rebuilt at each combat start and dropped on the last death state.
 */
using GameSparks.Core;
using UnityEngine;

public class PassiveAccumulatedDamageToTauntAction : PassiveActionController
{
	float m_totalDamageToAdded = 0;
	[SerializeField] ActiveSkillSO m_tauntSkill;

	int percentajeToApply;

	bool m_attackApplied;

	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction(_callback);
		m_attackApplied = false;
		SubscribeToAttacks( true );
		CombatManager.OnCombatStarted -= OnCombatStarted;
		CombatManager.OnCombatStarted += OnCombatStarted;
		CombatManager.Instance.OnLastDeathState -= OnLastDeathState;
		CombatManager.Instance.OnLastDeathState += OnLastDeathState;

		ActionController actTemp = CombatManager.Instance.SkillsManager.GetActiveSkillIfExist(Executer, Executer, m_tauntSkill);
		percentajeToApply = (int)actTemp.Action.value;
	}

	void OnAttackReceived( AbstractFighter _other, AttackTypes _attackType, float _totalDamage )
	{
		ActionController actTemp = CombatManager.Instance.SkillsManager.GetActiveSkillIfExist(Executer, Executer, m_tauntSkill);

		if (actTemp == null)
		{
			// With the taunt gone, a non-empty store is kept, so a pending bonus can still land.
			if(m_totalDamageToAdded == 0)
			{
				EndAction();
			}
			return;
		}

		if ( _attackType == AttackTypes.TRAP
			|| _attackType == AttackTypes.WALL
			|| _attackType == AttackTypes.DAMAGE_CONDITION
			|| _attackType == AttackTypes.CLIFF
			) return;

		switch( _attackType )
		{
			// A received counter clears the store before this hit is added, so the hit starts a
			// fresh total.
			case AttackTypes.COUNTER:
				RestartCounterAndDestroyIfNecessary();
				break;
		}

		FighterStats.StatEntry lifeData = Executer.MyStats.GetStat(StatType.HEALTH);
		int maxLife = lifeData.GetTotalIntValue();

		int percent = CalculateDamageToAdd(_totalDamage) * 100 / maxLife;
		// Skipped at a zero percentage, which adds nothing to the attack anyway.
		if(percent < 1 && percentajeToApply != 0)
		{
			// Small hits are raised to a floor. A maxLife of 500 and 20% give 5 * 100 / 20 = 25
			// damage, whose 5-point share is 1% of max life. maxLife / 100 is integer division.
			_totalDamage = ( maxLife / 100 );
			_totalDamage = Mathf.CeilToInt(_totalDamage * 100) / percentajeToApply;
		}

		m_totalDamageToAdded += _totalDamage;

		if( _totalDamage > 0f )
		{
			Refresh( true );
		}
	}

	public void OnCombatStarted( CombatManager combatManager )
	{
		SubscribeToAttacks(true);
	}

	void OnLastDeathState( bool _gameOver, bool _surrender, bool _thereAreMoreRounds )
	{
		SubscribeToAttacks(false);
	}

	void OnDestroy()
	{
		m_totalDamageToAdded = 0;
		SubscribeToAttacks(false);
		CombatManager.OnCombatStarted -= OnCombatStarted;
		if ( CombatManager.Instance != null )
		{
			CombatManager.Instance.OnLastDeathState -= OnLastDeathState;
		}
	}

	AbstractFighter.AttackResult HandleExecuterAttack( AbstractFighter.AttackResult _attackResult )
	{
		// The executer's attacks other than blocks take the bonus and flag it, so the store is
		// cleared when the turn step ends. A counter result not dealt by the executer clears the
		// store immediately.
		if( _attackResult.attacker == Executer &&  _attackResult.attackType != AttackTypes.BLOCK )
		{
			float toAdd = CalculateDamageToAdd( m_totalDamageToAdded );
			_attackResult.damage += toAdd;
			m_attackApplied = true;
		}
		else if( _attackResult.attackType == AttackTypes.COUNTER )
		{
			RestartCounterAndDestroyIfNecessary();
		}

		return _attackResult;
	}

	AbstractFighter.AttackResult HandleEnemyAttack( AbstractFighter.AttackResult _attackResult )
	{
		if( _attackResult.target == Executer )
		{
			if( _attackResult.attackType == AttackTypes.BLOCK || _attackResult.attackType == AttackTypes.COUNTER)
			{
				RestartCounterAndDestroyIfNecessary();
			}
		}

		return _attackResult;
	}

	void SubscribeToAttacks( bool _subscribe )
	{
		if (Executer == null) return;

		// Every handler is removed first, so repeated calls never stack and false simply unhooks;
		// only enemies present at the call are hooked.
		Executer.OnAttack -= HandleExecuterAttack;
		Executer.OnAttackReceived -= OnAttackReceived;
		TurnsManager.OnTurnStepEnds -= ExecuterOnOnMovementEnded;

		if( _subscribe )
		{
			Executer.OnAttack += HandleExecuterAttack;
			Executer.OnAttackReceived += OnAttackReceived;
			TurnsManager.OnTurnStepEnds += ExecuterOnOnMovementEnded;
		}

		if( CombatManager.Instance != null )
		{
			var enemies = CombatManager.Instance.GetFighters( !Executer.IsPlayer );

			foreach( AbstractFighter fighter in enemies )
			{
				if(fighter == null) continue;


				fighter.OnAttack -= HandleEnemyAttack;

				if( _subscribe )
				{
					fighter.OnAttack += HandleEnemyAttack;
				}
			}
		}
	}

	void ExecuterOnOnMovementEnded( ITurnTarget target )
	{
		if(m_attackApplied)
		{
			RestartCounterAndDestroyIfNecessary();
			m_attackApplied = false;
		}
	}

	protected override void Refresh(bool _positiveChange)
	{
		base.Refresh(_positiveChange);

		if( m_assignedUIFeedback != null )
		{
			m_assignedUIFeedback.valueText.text = GetText();
		}
	}

	void RestartCounterAndDestroyIfNecessary()
	{
		ActionController actTemp = CombatManager.Instance.SkillsManager.GetActiveSkillIfExist(Executer, Executer, m_tauntSkill);

		if( actTemp == null)
		{
			m_totalDamageToAdded = 0f;
			Refresh(false);
			EndAction();
		}
		else
		{
			m_totalDamageToAdded = 0f;
			Refresh(false);
		}

	}

	public override string GetReadableEffect( bool _positive )
	{
		FighterStats.StatEntry lifeData = Executer.MyStats.GetStat(StatType.HEALTH);
		int maxLife = lifeData.GetTotalIntValue();

		// Bonus as a rounded-up percent of max life, e.g. a 20-point bonus against 500 life shows
		// 4.
		int percent = Mathf.CeilToInt(CalculateDamageToAdd(m_totalDamageToAdded) * 100f / maxLife);

		return string.Format( "{0}", percent.ToString());
	}

	public string GetText()
	{
		return string.Format( "{0}%", GetReadableEffect(true));
	}

	public int CalculateDamageToAdd(float damageAccumulated)
	{
		if(percentajeToApply == 0)
		{
			return 0;
		}

		// Rounds up: 37 stored damage at 20% gives 7.4, so 8.
		return Mathf.CeilToInt(damageAccumulated * percentajeToApply / 100);
	}
}
