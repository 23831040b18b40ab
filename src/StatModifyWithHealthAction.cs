/*
 * Scales one executer stat by missing health. The curve is evaluated on the fraction of life lost
 * and turned into a multiplier of 1 + curve * Action.value. Life changes that alter the multiplier
 * swap the applied stat factor, and death ends the action.
 */
using UnityEngine;

public class StatModifyWithHealthAction : PassiveActionController
{
	public FighterStatModifierSO.SerializableFighterStatModifier statModifier;

	public FighterStatSO stat;

	[Tooltip("Inverse Multiplier: Max Life = 0, 0 Life = Max")]
	public AnimationCurve inverseMultiplierForHealth;

	float currentValue;

	public override void InitializeAction(ActionController.SerializableAction _action, int level, AbstractFighter _executer, AbstractFighter _target, Vector3 _targetPosition = default(Vector3))
	{
		base.InitializeAction(_action, level, _executer, _target, _targetPosition);
	}

	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction(_callback);

		Executer.MyLifeModule.OnLifeChange += HandleOnLifeChange;

		if (!refreshed)
		{
			// Skipped when SetAsRefreshed was called, so the initial factor is applied only for a
			// fresh action.
			UpdateStats(Executer.MyLifeModule.GetCurrentLife(), Executer.MyLifeModule.maxLife);
		}
	}

	protected override void RemoveAction(bool _manual, bool _autoDestroy = true)
	{
		base.RemoveAction(_manual, _autoDestroy);
		Executer.MyLifeModule.OnLifeChange -= HandleOnLifeChange;
	}

	void HandleOnLifeChange(LifeModule _who, float _currentLife, float _previous, float _percentage)
	{
		if (_currentLife <= 0f)
		{
			EndAction();
		}
		else
		{
			float previousValue = CalculateValue(_previous);
			float newValue = CalculateValue(_currentLife);

			if (previousValue != newValue)
			{
				bool isNegative = (_currentLife < _previous);

				Refresh(isNegative);

				UpdateStats(_currentLife, _previous);
			}
		}
	}

	void UpdateStats(float _currentLife, float _previous)
	{
		// Zero means nothing has been applied yet; otherwise the old factor is cancelled with its
		// reciprocal.
		if (currentValue != 0f)
		{
			Executer.MyStats.ModifyStat(stat.statType, 1f / currentValue);
		}

		currentValue = CalculateValue(_currentLife);

		Executer.MyStats.ModifyStat(stat.statType, currentValue);

	}

	float CalculateValue(float _life)
	{
		float maxLife = Executer.MyLifeModule.maxLife;
		float percent = _life / maxLife;

		percent = 1 - percent;

		// Example: 50 of 200 life gives 0.75 lost; a curve value of 0.6 with Action.value 0.5
		// yields 1.3.
		float multiplier = inverseMultiplierForHealth.Evaluate(percent);

		return 1 + multiplier * Action.value;
	}

	public override string GetReadableEffect(bool _positive)
	{
		return (CalculateValue(Executer.MyLifeModule.GetCurrentLife()) - 1f).ToString();
	}
}
