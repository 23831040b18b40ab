/*
 * Raises one executer stat each time a fighter on the chosen side applies a skill. The chosen side
 * is the executer's allies when m_useWithAllies is set and its opponents otherwise. Each counted
 * skill replaces the previous multiplier with a larger one, and EndAction stops listening.
 */
using UnityEngine;

public class ModifyStatWhenSkillUsedAction : PassiveActionController
{
	[SerializeField] FighterStatSO m_stat;
	[SerializeField] bool m_useWithAllies;

	int skillsCounter;

	[SerializeField] float m_clampMaxValue = 3.0f;

	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction(_callback);
		CombatManager.Instance.SkillsManager.OnSkillApplied += OnSkillApplied;
	}

	protected override void EndAction()
	{
		base.EndAction();
		CombatManager.Instance.SkillsManager.OnSkillApplied -= OnSkillApplied;
	}

	void OnSkillApplied(SkillScriptableObject _skill, ActionController _action, bool _isDuplicated, bool _interrupted , bool _inmediate)
	{
		if (m_useWithAllies)
		{
			AbstractFighter[] fighters = CombatManager.Instance.GetFighters(Executer.IsPlayer);

			for (int index = 0; index < fighters.Length; index++)
			{
				AbstractFighter fighter = fighters[index];
				// Breaking on the first match counts each applied skill at most once.
				if (_action.Executer == fighter)
				{
					ModifyStat();
					Refresh(true);
					break;
				}
			}
		}
		else
		{
			AbstractFighter[] fighters = CombatManager.Instance.GetFighters(!Executer.IsPlayer);

			for (int index = 0; index < fighters.Length; index++)
			{
				AbstractFighter fighter = fighters[index];
				if (_action.Executer == fighter)
				{
					ModifyStat();
					Refresh(true);
					break;
				}
			}
		}


	}

	void ModifyStat()
	{
		skillsCounter++;

		float newValue;

		// Later skills cancel the previous multiplier with its reciprocal before applying the new
		// one.
		if (skillsCounter > 1)
		{
			newValue = GetNewValue(-1);
			Executer.MyStats.ModifyStat(m_stat.statType, (1 / newValue));
		}

		newValue = GetNewValue(0);

		if (newValue > 1f)
		{
			Executer.MyStats.ModifyStat(m_stat.statType, newValue);
		}
	}

	float GetNewValue(int _offset)
	{
		int counter = 0;
		counter = skillsCounter;

		if (counter == 0 && _offset == -1)
		{
			_offset = 0;
		}

		// The bonus, not the multiplier, is clamped. Action.value 0.2 and three skills give 1.6,
		// and with the default cap of 3 the multiplier tops out at 4.
		float bonus = 0f + ((counter + _offset) * Action.value);
		bonus = Mathf.Clamp(bonus, 0f, m_clampMaxValue);

		return 1f + bonus;
	}

	public override string GetReadableEffect(bool _positive)
	{
		float multiplier = GetNewValue(0);
		float final = 0f;
		if (multiplier > 0.0f)
		{
			final = multiplier - 1f;
		}

		return final.ToString();
	}
}
