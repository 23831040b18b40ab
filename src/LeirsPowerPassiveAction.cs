/*
 * Counts skills the executer applies to fighters on the other side. On every third one it deals
 * extra skill damage, with a lightning effect, to that skill's target once the skill action
 * finishes. The count is shown on the assigned UI feedback, which switches to a ready icon when
 * the next skill will trigger. Starting subscribes to the skills manager's OnSkillApplied, and
 * EndAction unsubscribes.
 */
using UnityEngine;

public class LeirsPowerPassiveAction : PassiveActionController
{
	[SerializeField] GameObject m_lightningParticle;
	[SerializeField] AudioClip m_lightningSound;
	[SerializeField] Sprite m_skillReadyIcon;

	const int SKILLS_TO_APPLY_EXTRA_ATTACK = 3;
	int m_skillsUsedCount = 0;

	AbstractFighter targetToDamageWhenSkillEnds;

	public override void StartExecutingAction(System.Action _callback)
	{
		ParticleSystemManager.Instance.CacheParticleSystem(m_lightningParticle, false);
		CombatManager.Instance.SkillsManager.OnSkillApplied += OnSkillApplied;
		Refresh(true);
	}

	protected override void EndAction()
	{
		CombatManager.Instance.SkillsManager.OnSkillApplied -= OnSkillApplied;
	}

	public override string GetReadableEffect(bool _positive)
	{
		float remainingSkills = 0;
		if( _positive )
		{
			// Remaining skills before the bonus, 3 minus the count; the negative side always reads
			// 0.
			remainingSkills = SKILLS_TO_APPLY_EXTRA_ATTACK - m_skillsUsedCount;
		}
		else
		{
			remainingSkills = 0f;
		}

		return remainingSkills.ToString();
	}

	void DoExtraDamage( AbstractFighter enemy )
	{
		FENLAREXLabelManager.Instance.SetNextImageForLabel( enemy.transform, m_skillReadyIcon, FENLAREXLabelManager.NextLabelImageType.DAMAGE );
		// The enemy computes the damage from the executer with Action.value as the last argument,
		// and it is applied as SKILL damage, interruptible only if the enemy allows it.
		float final = enemy.CalculateDamage( Executer, AttackTypes.SKILL, false, Action.value );
		bool interruptible = enemy.CanBeInterrupted();
		enemy.ApplyDamage( Executer, AttackTypes.SKILL, final, false, interruptible, AbstractFighter.HIT_ANIMATIONS.Front, DamageTypes.NONE, null );

		ParticleSystemManager.Instance.Emit( m_lightningParticle, enemy.transform.position, false );
		SoundManager.Instance.Play3DSound( m_lightningSound, transform.position, SoundManager.SoundMangerAudiomixers.Effects );
	}

	void OnSkillApplied(SkillScriptableObject _skill, ActionController _action, bool _isDuplicated, bool _interrupted , bool _inmediate)
	{
		if( _action.Executer == Executer &&  _action.Target.IsPlayer != Executer.IsPlayer )
		{
			m_skillsUsedCount++;
			// Extra damage waits for the skill action to finish so it lands after the skill's own
			// effects; the count restarts at once so skills landing meanwhile add no more bonuses.
			if( m_skillsUsedCount >= SKILLS_TO_APPLY_EXTRA_ATTACK )
			{
				_action.OnActionFinishes += SkillActionFinishes;
				m_skillsUsedCount = 0;
			}
			else
			{
				Refresh(true);
			}

		}
	}

	void SkillActionFinishes( ActionController _skillConctroller )
	{
		// Unhooking first makes each triggering skill action deal the extra damage only once.
		_skillConctroller.OnActionFinishes -= SkillActionFinishes;
		DoExtraDamage( _skillConctroller.Target );
		m_skillsUsedCount = 0;
		Refresh( true );
	}

	protected override void Refresh(bool _positiveChange)
	{
		base.Refresh( _positiveChange );

		if( m_assignedUIFeedback != null )
		{
			// Example: no skills used gives 3 and shows "2"; two used gives 1, which shows the
			// ready icon because the next skill triggers.
			var x3IndicatorOfAbility = SKILLS_TO_APPLY_EXTRA_ATTACK - m_skillsUsedCount;
			if( x3IndicatorOfAbility == 1.0f )
			{
				m_assignedUIFeedback.icon.sprite = m_skillReadyIcon;
				m_assignedUIFeedback.valueText.text = string.Empty;
			}
			else
			{
				m_assignedUIFeedback.icon.sprite = PassiveSkillSO.spriteIcon;
				m_assignedUIFeedback.valueText.text = ( x3IndicatorOfAbility - 1.0f ).ToString();
			}

		}
	}
}
