/*
 * Keeps a passive active until Target's life module reports a kill or combat reaches its last
 * death state, either of which ends the action.
 */
using UnityEngine;

public class StatBoostForPowerUpsPassiveAction : PassiveActionController
{
	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction( _callback );
		Target.MyLifeModule.OnKill += Target_MyLifeModule_OnKill1;
		CombatManager.Instance.OnLastDeathState += OnLastDeath;
	}

	void OnDestroy()
	{
		if ( CombatManager.Instance != null )
		{
			CombatManager.Instance.OnLastDeathState -= OnLastDeath;
		}
	}

	protected override void EndAction()
	{
		base.EndAction();
		Target.MyLifeModule.OnKill -= Target_MyLifeModule_OnKill1;
	}

	void Target_MyLifeModule_OnKill1(GameObject _who)
	{
		EndAction();
	}

	void OnLastDeath(bool _gameOver, bool _surrender, bool _moreRounds)
	{
		EndAction();
	}

	public override string GetReadableEffect(bool _positive)
	{
		return GetValue(_positive).ToString();
	}

	float GetValue(bool _positive)
	{
		float final = 0.0f;

		if (_positive)
		{
			// Shows the first level-0 stat modifier as a bonus: an additive base value as is, and
			// a multiplicative 1.25 as 0.25. The negative side reads 0.
			FighterStatModifierSO.SerializableFighterStatModifier modifiers = PassiveSkillSO.GetStatsModifiers(0)[0];

			if (modifiers.isAdditive)
			{
				final = modifiers.baseValue;
			}
			else
			{
				final = modifiers.baseValue - 1.0f;
			}
		}

		return final;
	}
}
