/*
 * Runs a two-hit skill in which the executer approaches a target at least two hexes away, strikes
 * it, then flies it back along a curve to the executer's starting spot while the executer slides
 * onto the target's old spot, so the two swap places. StartExecutingAction records both starting
 * positions, locks the target and subscribes to skill-hit notifications. The first notification
 * applies damage and the second starts the flight. Update then advances, in turn, the base
 * approach, the target's flight, the executer's slide and an optional turn toward an enemy.
 * EndAction unsubscribes, unlocks the target and restores its idle animation.
 */
using System;
using UnityEngine;
using Settworks.Hexagons;

public class DashShovePutBackAction : DashActionWithShove
{
    private const string HIT_TRIGGER = "hit";

    /// <summary>
    /// World-unit distance below which the executer's slide onto the target's old position counts
    /// as arrived.
    /// </summary>
    private const float DISTANCE_UMBRAL_TO_STOP = .2f;
    /// <summary>
    /// Speed multiplier put on the target's animator during the flight; ThrowEnemy saves the
    /// previous value and EnemyThrowEnds restores it.
    /// </summary>
    private const float TARGET_ANIMATOR_SPEED = 2f;

    /// <summary>
    /// Flight duration in seconds. Update divides elapsed time by it to sample flyMovementCurve,
    /// and the flight ends only once the curve value reaches 1.
    /// </summary>
    [SerializeField]
    private float enemyThrowTime = 1f;

    [SerializeField]
	private AnimationCurve flyMovementCurve = null;
    /// <summary>
    /// When set, the action does not end on arrival; the executer first turns toward an enemy and
    /// ends when that turn completes.
    /// </summary>
    [SerializeField]
    private bool rotateAtTheEnd = false;

    private int hitMoveThroughSpeedMod = Animator.StringToHash("hitMoveThroughSpeedMod");

    private Vector3 originalExecuterPosition = Vector3.zero;
    private Vector3 executerMovementFinalPosition = Vector3.zero;
    private Vector3 originalTargetPosition = Vector3.zero;

    /// <summary>
    /// Target's cell at start. HitAction and ThrowEnemy compare it with the target's current cell
    /// and end the action if the target has moved.
    /// </summary>
    private HexCoord originalTargetPoint = new HexCoord();

    /// <summary>
    /// Counts skill-hit notifications: 0 applies damage, 1 starts the flight, and any later hit
    /// only increments it.
    /// </summary>
    int hitsCounter = 0;
    /// <summary>
    /// Phase flags read by Update: moving during the base approach, placingToThrowEnemy after the
    /// first hit, throwingEnemy during the flight, enemyThrowed after it, rotating during the final
    /// turn.
    /// </summary>
    bool throwingEnemy = false;
    bool enemyThrowed = false;
    bool moving = false;
    bool placingToThrowEnemy = false;
    bool rotating = false;

    float timeCounter = 0f;
    float originalTargetAnimatorSpeed = 0f;
    
	public override string DoErrorsCheckBeforeApply()
    {
        string error = base.DoErrorsCheckBeforeApply();

        if (string.IsNullOrEmpty(error))
        {
            // Requires at least two hexes between executer and target; an adjacent target gets the
            // position error.
            int distanceTargetToExecuter = HexCoord.Distance(Executer.GetPoint(), Target.GetPoint());
            if (distanceTargetToExecuter < 2)
            {
                error = RebornLocalization.Get("SKILL_POSITION_ERROR");
            }
        }

        if (string.IsNullOrEmpty(error))
        {
            bool validTarget;
            AbstractFighter auxTarget = null;
            // The base reports which fighter would be hit from the attack position; anyone other
            // than this Target fails with the same error.
            GetValidAttackPosition(Executer, Target, TargetPosition, out validTarget, out auxTarget);

            if (auxTarget != Target)
            {
                error = RebornLocalization.Get("SKILL_POSITION_ERROR");
            }
        }

        return error;
    }

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        // Completion is driven here by the slide and turn phases, not by the base returning to
        // position.
        endActionWhenReturnToPosition = false;

        // Captured before anything moves; these are the fixed endpoints of both the flight and the
        // slide.
        this.originalExecuterPosition = Executer.GetPoint().Position3D();
        this.originalTargetPosition = Target.GetPoint().Position3D();

        this.originalTargetPoint = Target.GetPoint();

        Target.TargetOfSkillLock = true;

        // Must stay paired with the unsubscription in EndAction, or hits would reach a finished
        // action.
        Executer.AnimationNotifier.OnSkillHit += Executer_AnimationNotifier_OnSkillHit;

        moving = true;
    }

    protected override void EndAction()
    {
        Executer.AnimationNotifier.OnSkillHit -= Executer_AnimationNotifier_OnSkillHit;

        Target.TargetOfSkillLock = false;
        // Undoes the Knocked idle that ThrowEnemy may have set.
        Target.MyAnimator.SetInteger(Target.animationSelectionIdleParamater, (int)Target.GetIdleAnimation());

        base.EndAction();
    }
    
    private void Executer_AnimationNotifier_OnSkillHit()
    {
        if (hitsCounter == 0)
        {
            HitAction();
        }
        else if (hitsCounter == 1)
        {
            ThrowEnemy();
        }

        hitsCounter++;
    }

    private void HitAction()
    {
        

        // Stops the base approach and freezes the executer's current position as the start of the
        // slide.
        moving = false;
        placingToThrowEnemy = true;
        executerMovementFinalPosition = Executer.transform.position;

        // damage
        Executer.MyCombatStatistics.attacksDone++;
        // Damage is dealt only when the attack position is adjacent to the target; it is scaled by
        // Action.value.
        int distanceAttackedEnemy = HexCoord.Distance(validTargetPoint, Target.GetPoint());
        if (distanceAttackedEnemy == 1)
        {
            if (this == null)
            {
                return;
            }

            AbstractFighter.AttackResult attackResult = Executer.fightingState.GenerateAttackResult(Executer, Target, 1, AttackTypes.SKILL);
            attackResult.pushedCells = this.pushedCells;
            Executer.CheckAttackResultTable(ref attackResult);
            Target.ApplyDamage(Executer, attackResult.attackType, attackResult.damage * Action.value, false, true, Target.GetHitAnimation(attackResult));
        }

        // end
        if (originalTargetPoint != Target.GetPoint() || Target.IsDead())
        {
            // A target that moved or died ends the action here, before any flight.
            EndAction();
        }
    }

    private void ThrowEnemy()
    {
        if (originalTargetPoint != Target.GetPoint() || Target.IsDead())
        {
            EndAction();
            return;
        }

        // Without adjacency no flight starts, and Update carries on with the executer's slide.
        int distanceAttackedEnemy = HexCoord.Distance(validTargetPoint, Target.GetPoint());
        if (distanceAttackedEnemy == 1)
        {
            Target.MyAnimator.SetInteger(Target.animationSelectionIdleParamater, (int)AbstractFighter.IDLE_ANIMATIONS.Knocked);
            Target.MyAnimator.SetInteger(Target.animationSelectorParameter, (int)AbstractFighter.DEFAULT_ANIMATIONS.Hit);
            Target.MyAnimator.SetTrigger(HIT_TRIGGER);

            originalTargetAnimatorSpeed = Target.MyAnimator.GetFloat(hitMoveThroughSpeedMod);
            Target.MyAnimator.SetFloat(hitMoveThroughSpeedMod, TARGET_ANIMATOR_SPEED);

            Target.Fx.OnHitBlocked(true);

            // Snapping is turned off so Update can write the target's transform directly each
            // frame.
            Target.ToggleSnapToDesiredPosition(false);
            throwingEnemy = true;
        }
    }

    private void EnemyThrowEnds()
    {

        // Snapping resumes at wherever the flight left the target.
        Target.ToggleSnapToDesiredPosition(true, Target.transform.position);
        throwingEnemy = false;
        enemyThrowed = true;

        Target.MyAnimator.SetFloat(hitMoveThroughSpeedMod, originalTargetAnimatorSpeed);
    }

    protected override void Update()
	{
        // Once finished, only the base update runs.
        if (HasFinished())
        {
            base.Update();
            return;
        }

        if (throwingEnemy)
        {
            // Example: enemyThrowTime 1 and timeCounter 0.5 samples the curve at 0.5; a linear
            // curve then places the target halfway between its start and the executer's start.
            float percentTime = timeCounter / enemyThrowTime;
            float percent = flyMovementCurve.Evaluate(percentTime);
            Vector3 targetPosition = Vector3.Lerp(originalTargetPosition, originalExecuterPosition, percent);
            Target.transform.position = targetPosition;

            // Incremented after sampling, so the first flight frame samples the curve at 0.
            timeCounter += Time.deltaTime;
            if (percent >= 1)
            {
                EnemyThrowEnds();
            }
        }
        else
        if (!throwingEnemy && !rotating)
        {
            if (enemyThrowed || placingToThrowEnemy)
            {
                // Slide progress comes from the animator float, clamped to 0..1; 0.5 puts the
                // executer halfway from its first-hit position to the target's old position.
                float percent = Executer.MyAnimator.GetFloat("movementCurveControlled");
                percent = Mathf.Clamp01(percent);

                Executer.MyTransform.position = Vector3.Lerp(executerMovementFinalPosition, originalTargetPosition, percent);
                Vector3 distance = Executer.transform.position - originalTargetPosition;
                float distanceMagnitude = distance.magnitude;
                // Arrival is within 0.2 units or at full progress; the position is then snapped
                // exactly onto the target's old position.
                if (distanceMagnitude <= DISTANCE_UMBRAL_TO_STOP || percent >= 1)
                {
                    Executer.MyTransform.position = originalTargetPosition;

                    if (!this.rotateAtTheEnd)
                    {
                        EndAction();
                    }
                    else
                    if(rotateAtTheEnd && !this.rotating)
                    {
                        this.rotating = true;
                        this.LookAtNearestenemyBeforeEnd();
                    }
                }
            }
            else
            if (moving)
            {
                // Before the first hit, the base class drives the approach.
                base.Update();
            }
        }
	}

    void LookAtNearestenemyBeforeEnd()
    {
        // A priority enemy wins; otherwise the nearest non-ignored fighter from the side opposite
        // the executer's player flag is used.
        AbstractFighter priorityEnemy = Executer.MyAI.GetPriorityEnemyIfSet();
        AbstractFighter targetEnemy = null;

        if (priorityEnemy != null)
        {
            targetEnemy = priorityEnemy;
        }
        else
        {
            targetEnemy = Executer.MyAI.GetNearestEnemyExludingIgnoredOnes(CombatManager.Instance.GetFighters(!Executer.IsPlayer));
        }

        if (targetEnemy != null)
        {
            // The turn's completion callback ends the action; the guards skip it if this component
            // is destroyed or the action has already finished.
            Executer.FighterMovementRotation.LookAtPoint(targetEnemy.GetPoint().Position3D(), false, () =>
            {
                if (this == null)
                {
                    return;
                }

                if (this.HasFinished())
                {
                    return;
                }

                EndAction();
            });
        }
        else
        {
            // With no enemy to face, the action ends at once.
            this.EndAction();
        }        
    }
}
