/*
 * Throws a prefab loaded from Resources at the target: it plays the animation, faces the target,
 * hides the held weapon and parents the throwable to the right-weapon anchor. On the skill-hit
 * notification the object is detached and thrown, and its collision damages Target and can make it
 * skip its next turn. If the prefab does not load, the action starts and ends at once. Attacks on
 * the executer end the action only before the throw; its death ends it at any time. EndAction
 * restores the weapon, unhooks every handler and destroys the object if it was never thrown.
 */
using ZennoTix.CoroutinesManagement;
using Settworks.Hexagons;
using System;
using UnityEngine;

public class ThrowActionController : ActionController
{
    private static readonly string throwablesPath = "Weapons/Throwable";

    public string throwablePrefabName;
    public bool interruptEnemyStep;
    /// <summary>
    /// Life fraction at or below which the AI still gives weight 0 instead of the minimum when the
    /// target is idle and not on its turn.
    /// </summary>
    public float healthUmbralForAIWeightWheninterruptEnemyStep = 0.25f;

    private ThrowableObject newThrowable;
    private Transform weaponAnchor;
    /// <summary>
    /// Stays true until the object leaves the hand; it is read by CanBeInterrupted and the
    /// received-attack handler.
    /// </summary>
    private bool canBeInterrupted = true;

    public override void StartExecutingAction(Action _callback)
    {
        PlayActionAnim();
        Executer.FighterMovementRotation.LookAtPoint(Target.MyTransform.position, true);
        FighterEquipment equip = Executer.GetComponent<FighterEquipment>();
        weaponAnchor = equip.GetItemAnchor(SlotType.RightWeapon);
        // The load path joins the folder and prefab name: "Rock" loads "Weapons/Throwable/Rock".
        ThrowableObject tempThrowablePrefab = Resources.Load<ThrowableObject>(string.Format("{0}/{1}", throwablesPath, throwablePrefabName));
        if (tempThrowablePrefab != null)
        {
            newThrowable = Instantiate(tempThrowablePrefab, this.Executer.MyTransform.position, Quaternion.identity);
            weaponAnchor.GetChild(0).GetComponent<Renderer>().enabled = false;
            newThrowable.transform.SetParent(weaponAnchor, false);
            newThrowable.transform.localPosition = Vector3.zero;
            newThrowable.transform.localRotation = Quaternion.identity;

            // Points the object's forward along the anchor's negative up axis.
            newThrowable.transform.forward = -weaponAnchor.up;


            Executer.OnAttackReceived += Executer_OnAttackReceived;
            Executer.MyLifeModule.OnKill += Executer_MyLifeModule_OnKill;



            AnimationNotifier notifier = Executer.GetComponent<AnimationNotifier>();
            notifier.RegistreSkillHitCallback(delegate ()
              {
                  // Unity's overloaded null check catches a destroyed component before the late
                  // animation callback touches its fields.
                  if (this == null)
                  {
                      return;
                  }
                  newThrowable.transform.parent = null;
                  newThrowable.Throw(this.Executer, Target);
                  // The collision handler is attached only after Throw, and EndAction detaches it.
                  newThrowable.OnCollision += HandleOnCollision;
                  // From here on, received attacks no longer end the action.
                  canBeInterrupted = false;
              });

            notifier.OnSkillTickIncrease += AnimationNotifier_OnSkillTickIncrease;

            base.StartExecutingAction(_callback);
        }
        else
        {
            // The base start runs first so EndAction closes an action that was properly started.
            base.StartExecutingAction(_callback);
            EndAction();
        }
    }

    private void AnimationNotifier_OnSkillTickIncrease()
    {
        // Each skill tick from the animation advances the replay tick count, with no log text.
        string log = null;
        CombatManager.Instance.ReplayManager.IncrementTickCount(log);
    }

    private void Executer_OnAttackReceived(AbstractFighter _other, AttackTypes _attacktype, float _totaldamage)
    {
        if (canBeInterrupted)
        {
            EndAction();
        }
    }

    private void Executer_MyLifeModule_OnKill(GameObject _who)
    {
        EndAction();
    }

    private void HandleOnCollision(AbstractFighter _target)
    {
        float damage = this.Target.CalculateDamage(this.Executer, AttackTypes.SKILL, false, this.Action.value);
        bool canBeInterrupted = Target.CanBeInterrupted();
        Target.ApplyDamage(this.Executer, AttackTypes.SKILL, damage, false, canBeInterrupted, AbstractFighter.HIT_ANIMATIONS.Front, DamageTypes.NONE, null);
        // The turn skip applies only when interruptEnemyStep is set and Target is next in turn
        // order.
        if (CombatManager.Instance.TurnsManager.IAmTheNext(Target) && interruptEnemyStep)
        {
            Target.SkipNextTurn();
            FENLAREXLabelManager.Instance.ShowInterrumptedLabel(Target.MyTransform);
        }
        EndAction();
    }

    protected override void EndAction()
    {
        // The cleanup runs only for an unfinished action, so repeated EndAction calls do not
        // unhook or restore twice.
        if (!HasFinished())
        {
            if (weaponAnchor != null)
            {
                weaponAnchor.GetChild(0).GetComponent<Renderer>().enabled = true;
                if (newThrowable != null)
                {
                    newThrowable.OnCollision -= HandleOnCollision;
                    // An object already thrown is left alone; only one still in the hand is
                    // destroyed.
                    if (!newThrowable.IsThrowed && newThrowable.gameObject != null)
                        Destroy(newThrowable.gameObject);
                }
            }
            Executer.OnAttackReceived -= Executer_OnAttackReceived;
            Executer.MyLifeModule.OnKill -= Executer_MyLifeModule_OnKill;

            AnimationNotifier notifier = Executer.GetComponent<AnimationNotifier>();
            notifier.OnSkillTickIncrease -= AnimationNotifier_OnSkillTickIncrease;
        }

        base.EndAction();
    }

    protected override void Interrupt()
    {
        base.Interrupt();
        // Removing the skill-hit callbacks keeps the throw closure from firing after the
        // interruption.
        Executer.AnimationNotifier.RemoveSkillHitCallbacks();
    }

    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        // In interrupt mode the weight is 2 if the target is busy or on its turn, 0 if its life is
        // at or below the threshold (20% against 0.25) and the minimum otherwise; without it, the
        // weight is 0 unless the target already has the skill's first damage condition active.
        int weight = 0;

        if (interruptEnemyStep)
        {
            if (!_target.IsIdle() || _target.IsMyTurn())
            {
                weight = 2;
            }
            else if (_target.MyLifeModule.GetPercentage() <= healthUmbralForAIWeightWheninterruptEnemyStep)
            {
                weight = 0;
            }
            else
            {
                weight = Int32.MinValue;
            }
        }
        else
        {
            // Damage modifiers are read at skill level 0.
            var conditionCasted = _activeSkill.GetDamageModifiers(0);
            if (conditionCasted != null && conditionCasted.Length > 0)
            {
                DamageTypes damageType = conditionCasted[0].damageCondition.damageType;
                if (_target.IsConditionActive(damageType))
                {
                    weight = Int32.MinValue; //do not cast this skill against target with damage condition active
                }
            }
        }

        return weight;
    }

    /// <summary>
    /// block overrided abstract method activation status since this skill can be interrupted
    /// </summary>
    /// <returns></returns>
    public override bool CanBeInterrupted()
    {
        return canBeInterrupted;
    }
}
