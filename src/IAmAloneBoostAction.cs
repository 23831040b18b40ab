/*
 * Boosts by how many more fighters the opposing side has than the executer's side. With
 * Action.value 0.1 and four opponents against two allies the value is 1.2, and it is 1 when the
 * executer's side is not outnumbered.
 */
using UnityEngine;

public class IAmAloneBoostAction : CompanayBoostAction
{
	protected override float GetFinalValue()
	{
		float finalValue = 0f;
		AbstractFighter[] companyFighters = CombatManager.Instance.GetFighters(Executer.IsPlayer);
		AbstractFighter[] oposingFighters = CombatManager.Instance.GetFighters(!Executer.IsPlayer);
		int difference = oposingFighters.Length - companyFighters.Length;
		difference = Mathf.Clamp(difference, 0, Mathf.Abs(difference));
		if (difference != 0)
		{
			finalValue = 1f + (Action.value * difference);
		}
		else
		{
			finalValue = 1;
		}
		return finalValue;
	}
}
