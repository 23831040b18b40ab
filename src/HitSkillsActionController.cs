/*
 * Plays a skill attack and, on the notifier's skill-hit callback, counts the attack, computes
 * skill damage scaled by Action.value, applies it to the target and ends. The action also ends
 * early if the executer itself receives an attack. The AI weight prefers the skill when the back
 * check passes on the target's turn, and vetoes it when the target already has the skill's first
 * damage condition and life above 0.1.
 */
using UnityEngine;
using Settworks.Hexagons;

public class HitSkillsActionController : ActionController
{
    public override void StartExecutingAction(System.Action _endCallback)
    {
        PlayActionAnim(false);

        Executer.Fx.OnFighterAttack();

        Executer.AnimationNotifier.OnDummyHit += HandleOnDummyHit;
        // Both subscriptions are removed in EndAction, but only if the action has not already
        // finished.
        Executer.OnAttackReceived += Executer_OnAttackReceived;

        //OnAttack to avoid fully order  
        Executer.GetComponent<AnimationNotifier>().RegistreSkillHitCallback(() =>
        {
            if (this == null)
            {
                return;
            }

            // Counted only when the hit lands, not when the attack starts.
            Executer.MyCombatStatistics.attacksDone++;

            float attack = Target.CalculateDamage(Executer, AttackTypes.SKILL, false, Action.value);

            AbstractFighter.HIT_ANIMATIONS hitAnim = Target.GetHitAnimation(Target, AttackTypes.SKILL);


            Target.ApplyDamage(Executer, AttackTypes.SKILL, attack, false, true, hitAnim);// receive damage

            EndAction();
        });

        base.StartExecutingAction(_endCallback);
    }

    private void Executer_OnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
    {
        // Being attacked cancels this action immediately.
        EndAction();
    }

    protected override void Update()
    {
        base.Update();

        if (HasFinished())
        {
            return;
        }
    }

    private void HandleOnDummyHit()
    {
        if (this == null)
        {
            return;
        }

        Executer.Fx.OnDummyHit();
    }

    protected override void EndAction()
    {
        if (!HasFinished())
        {
            Executer.OnAttackReceived -= Executer_OnAttackReceived;
            Executer.AnimationNotifier.OnDummyHit -= HandleOnDummyHit;
        }

        base.EndAction();
    }

    protected override void Interrupt()
    {
        // Drops the pending skill-hit callback so no damage is applied after an interruption.
        Executer.GetComponent<AnimationNotifier>().RemoveSkillHitCallbacks();
        base.Interrupt();
    }

    public override int EvaluateWeightForAI(
      AbstractFighter _executer,
      AbstractFighter _target,
      AbstractFighter _triggerTarget,
      Vector3 _position,
      ActiveSkillSO _activeSkill,
      SkillAIEvaluationTrigger _trigger)
    {
        // Check skill position AI check
        int weight = 0;
        // Weight 2 needs the back check to pass and the target's turn; it skips the condition
        // veto.
        if (_executer.IsBack(_target) && _target.IsMyTurn())
        {
            weight = 2;
        }

        // Check knock enemy
        if (weight != 2)
        {
            // Skill level is 0 when the executer has no data; only the first damage modifier is
            // inspected.
            int skillLevel = _executer.HasData() ? _executer.Data.GetSkillLevel(_activeSkill.ID()) : 0;
            DamageCondition.DamageConditionSerializable[] damageConditions = _activeSkill.GetDamageModifiers(skillLevel);
            if (damageConditions != null && damageConditions.Length > 0)
            {
                DamageTypes damageType = damageConditions[0].damageCondition.damageType;
                bool targetHasActiveCondition = _target.IsConditionActive(damageType);

                // The veto applies only above 0.1 life percentage; below it the weight stays 0
                // even with the condition active.
                if (_target.MyLifeModule.GetPercentage() > 0.1f)
                {
                    if (targetHasActiveCondition)
                    {
                        weight = int.MinValue;
                    }
                }
            }
        }

        return weight;
    }
}
