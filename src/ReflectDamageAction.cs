/*
 * Reflects part of incoming damage back at the attacker. On each hit received, a chance roll keyed
 * by the executer's instance id and Action.value decides the outcome. A success deals _totalDamage
 * times percentOfDamageReflected to the attacker as SKILL damage.
 */
using NPG;
using UnityEngine;
using Settworks.Hexagons;

public class ReflectDamageAction : PassiveActionController
{
	public float percentOfDamageReflected;

	public override void StartExecutingAction(System.Action _callback)
	{
		base.StartExecutingAction(_callback);
		Executer.OnAttackReceived += HandleOnAttackReceived;
	}

	protected override void RemoveAction(bool _manual, bool _autoDestroy = true)
	{
		base.RemoveAction(_manual, _autoDestroy);
		Executer.OnAttackReceived -= HandleOnAttackReceived;
	}

	void HandleOnAttackReceived(AbstractFighter _attacker, AttackTypes _attackType, float _totalDamage)
	{
		if (_attacker == null)
		{
			return;
		}

		if(_attackType == AttackTypes.DAMAGE_CONDITION)
		{
			return;
		}

		int distanceToTarde;

		// Skill hits count only from an adjacent hex or closer; hits from a null attacker or from
		// damage conditions never reflect.
		if (_attackType == AttackTypes.SKILL)
		{
			distanceToTarde = HexCoord.Distance(_attacker.GetPoint(), Executer.GetPoint());
			if(distanceToTarde > 1)
			{
				return;
			}
		}

		bool procked = DependentRandom.instance.IsProcked(Executer.gameObject.GetInstanceID().ToString(), Action.value);

		if (procked)
		{
			FENLAREXLabelManager.Instance.SetNextImageForLabel(_attacker.transform, this.PassiveSkillSO.spriteIcon, FENLAREXLabelManager.NextLabelImageType.DAMAGE);

			// Example: 80 damage with percentOfDamageReflected 0.25 reflects 20.
			_attacker.ApplyDamage(Executer, AttackTypes.SKILL, _totalDamage * percentOfDamageReflected, false, true);

			Refresh(true);
		}
	}

	public override string GetReadableEffect(bool _positive)
	{
		string final = string.Empty;
		if( !_positive )
		{
			final = "SKIP_LABEL";
		}

		return final;
	}
}
