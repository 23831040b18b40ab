/*
 * Multiplies one executer stat by a factor that grows with a hit counter. On combat start it hooks
 * either the executer's own OnAttackReceived or that of every enemy, and the enemy hook counts
 * only hits dealt by the executer. WALL and TRAP hits are ignored. Each counted hit swaps the
 * previous factor for a larger one, capped by clampMaxValue, and RemoveAction unhooks the same set
 * of handlers.
 */
using UnityEngine;

public class HitBoostAction : PassiveActionController
{
	public FighterStatSO stat;
	public float clampMaxValue = 3.0f;

	public bool boostOnDamageReceived;

	int attacksCounter;

	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction(_callback);
		CombatManager.OnCombatStarted += CombatManager_OnCombatStarted;
	}

	void OnDestroy()
	{
		CombatManager.OnCombatStarted -= CombatManager_OnCombatStarted;
	}

	void CombatManager_OnCombatStarted(CombatManager _combatManager)
	{
		if (!boostOnDamageReceived)
		{
			var enemies = CombatManager.Instance.GetFighters(!Executer.IsPlayer, null, false, false);
			foreach (AbstractFighter fighter in enemies)
			{
				// Removing before adding keeps repeated combat starts from stacking duplicate
				// handlers.
				fighter.OnAttackReceived -= HandleOnAttackReceivedInEnemies;
				fighter.OnAttackReceived += HandleOnAttackReceivedInEnemies;
			}
		}
		else
		{
			Executer.OnAttackReceived -= HandleOnAttackReceived;
			Executer.OnAttackReceived += HandleOnAttackReceived;
		}

		
	}

	protected override void RemoveAction(bool _manual, bool _autoDestroy = true)
	{
		base.RemoveAction(_manual, _autoDestroy);
		CombatManager.OnCombatStarted -= CombatManager_OnCombatStarted;

		if (!boostOnDamageReceived)
		{
			var enemies = CombatManager.Instance.GetFighters(!Executer.IsPlayer, null, false, false);
			foreach (AbstractFighter fighter in enemies)
			{
				fighter.OnAttackReceived -= HandleOnAttackReceivedInEnemies;
			}
		}
		else
		{
			Executer.OnAttackReceived -= HandleOnAttackReceived;

		}


	}

	void HandleOnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
	{
		if (_attackType != AttackTypes.WALL && _attackType != AttackTypes.TRAP)
		{
			IncreaseAttacks();
			Refresh(true);
		}
	}

	void HandleOnAttackReceivedInEnemies(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
	{
		if (_attackType != AttackTypes.WALL && _attackType != AttackTypes.TRAP && _other == Executer)
		{
			IncreaseAttacks();
			Refresh(true);
		}
	}

	void IncreaseAttacks()
	{
		attacksCounter++;

		float newValue;

		// The first hit has no earlier factor to undo; later hits cancel the last factor by
		// applying its reciprocal before the new one.
		if (attacksCounter > 1)
		{
			newValue = GetNewValue(-1);
			Executer.MyStats.ModifyStat(stat.statType, (1 / newValue));
		}

		newValue = GetNewValue(0);

		if (newValue > 1f)
		{
			Executer.MyStats.ModifyStat(stat.statType, newValue);
		}

	}

	public override string GetReadableEffect(bool _positive)
	{
		// Shows the current bonus, e.g. 0.3 for a factor of 1.3.
		return (GetNewValue(0) - 1f).ToString();
	}

	float GetNewValue(int _offset)
	{
		int counter = 0;

		if (!boostOnDamageReceived)
		{
			counter = attacksCounter;
		}
		else
		{
			counter = attacksCounter;
		}

		if (counter == 0 && _offset == -1)
		{
			_offset = 0;
		}

		// Example: Action.value 0.1 and three hits give 1.3; with the default cap of 3 the factor
		// stops growing once the 20th hit reaches 3.0.
		float multiplier = 1f + ((counter + _offset) * Action.value);
		multiplier = Mathf.Clamp(multiplier, 0f, clampMaxValue);

		return multiplier;
	}
}
