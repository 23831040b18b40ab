/*
 * Skill actions for a hex-grid combat system. Most classes here start their work in
 * StartExecutingAction, undo their subscriptions and effects in EndAction, and score themselves
 * for the AI in EvaluateWeightForAI. JumpBaseAction picks and reserves a landing hex, waits for
 * the animation's movement-start event, moves the executer there frame by frame in Update, and
 * ends on landing or on the skill-hit animation event. JumpWithPushAction reuses that flight to
 * land on the target's hex and push the target. The other classes shorten the target's damage
 * conditions, grant consumable stat points, change life by a fraction of the maximum, or change
 * the target's damage multiplier for a number of steps.
 */
using Settworks.Hexagons;

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies the executer to a landing hex chosen by GetValidAttackPosition. StartExecutingAction must
/// run first because it sets validTargetPoint, reserves the cell and subscribes the event handlers.
/// Flight itself only begins when the movement-start animation callback sets goToCord.
/// </summary>
public class JumpBaseAction : ActionController
{
    /// <summary>
    /// Multiplies Time.deltaTime to form the Quaternion.Lerp factor. At 60 fps (dt about 0.0167)
    /// the factor is about 0.67 per frame, so the facing settles within a few frames; at or below
    /// 40 fps the factor reaches 1 and the rotation snaps.
    /// </summary>
    protected static readonly float IN_AIR_ROTATION_SPEED = 40.0f;

    //Variable that determines if, once the target point is reached the fighter ends or waits for the fighter attack animation to hit.
    public bool endsWithAttack;
    /// <summary>
    /// When true, Update neither turns the executer in flight nor calls FixRotation on landing.
    /// </summary>
    [SerializeField]
    protected bool m_avoidRotation;

    /// <summary>
    /// Written by both StartExecutingAction and DoErrorsCheckBeforeApply.
    /// </summary>
    protected HexCoord validTargetPoint;
    /// <summary>
    /// Reserved for the executer in StartExecutingAction and released through CancelReserve in
    /// EndAction.
    /// </summary>
    protected FENLAREXGridCell validTargetCell;

    /// <summary>
    /// True only while the executer is flying. It is set by the movement-start callback, cleared on
    /// landing, and read by CanBeInterrupted.
    /// </summary>
    protected bool goToCord;
    /// <summary>
    /// Lerp parameter from originalPosition to the landing point. It grows each frame until it
    /// reaches at least 1.
    /// </summary>
    protected float timeCounter;
    /// <summary>
    /// Start point of the jump, captured inside GetValidAttackPosition, so DoErrorsCheckBeforeApply
    /// overwrites it as well.
    /// </summary>
    protected Vector3 originalPosition;

    /// <summary>
    /// Last hex sampled during flight; each change of hex adds one replay tick.
    /// </summary>
    protected HexCoord previousPoint;

    /// <summary>
    /// Set to Target at start. If it is null, Update faces the landing point instead.
    /// </summary>
    protected AbstractFighter enemyToLookAt;
    /// <summary>
    /// Seconds between MovementStartEvent and MovementEndEvent in the current animator state, used
    /// as the divisor of Time.deltaTime.
    /// </summary>
    protected float movementTime;

    /// <summary>
    /// Hex distance at which a jump happens. With 2, a target one hex away makes
    /// GetValidAttackPosition return the executer's own hex, and the callback leaves goToCord
    /// false.
    /// </summary>
    public int minDistanceForDisplacement = 1;

    //Variable used to detect if the attack is against a enemy at area
    protected bool isAreaAttack = false;
    /// <summary>
    /// Sideways offset passed to GetPoint when sampling the executer's hex during flight.
    /// </summary>
    private Vector3 offsetToAvoidIndeterministicBehaviour;

    /// <summary>
    /// Latches true the first time the movementCurveControlled animator value is above zero. After
    /// that, a value of zero or less counts as arrival.
    /// </summary>
    private bool speedModifierPositive = false;

    /// <summary>
    /// Order matters: the landing hex is resolved before anything is reserved or subscribed, so an
    /// early EndAction has nothing to undo except what EndAction itself guards.
    /// </summary>
    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        bool validPositionExist = false;
        // With no valid position the action ends at once and never reserves or subscribes.
        // EndAction's null check on validTargetCell covers this path.
        validTargetPoint = GetValidAttackPosition(Executer, Target, TargetPosition, out validPositionExist);
        if(!validPositionExist)
        {
            EndAction();
            return;
        }

        // TargetPosition is replaced by the landing hex's world position, so the sideways offset
        // below follows the real flight line.
        TargetPosition = validTargetPoint.Position3D();

        FENLAREXGrid grid = CombatManager.Instance.Grid;
        validTargetCell = grid.GetCell(validTargetPoint);
        validTargetCell.Reserve(Executer);

        // The cross product with up gives the horizontal perpendicular of the flight direction.
        // For example, a direction of (0,0,1) gives (-1,0,0), which becomes (-1.1,0,0). If the
        // executer already stands on the landing point, the direction and the offset are both
        // zero.
        offsetToAvoidIndeterministicBehaviour = Vector3.Cross((TargetPosition - Executer.transform.position).normalized, Vector3.up) * 1.1f;

        // With endsWithAttack the hit callback ends the action; otherwise Update ends it on
        // landing.
        if (endsWithAttack)
            WaitForHit();

        int distanceToTarget = HexCoord.Distance(Executer.GetPoint(), validTargetPoint);

        // Snapping is turned off only when there is somewhere to fly, so Update can move the
        // transform freely. EndAction turns it back on at the current hex.
        if (distanceToTarget > 0)
            Executer.ToggleSnapToDesiredPosition(false, Vector3.zero);

        // Both handlers are removed in EndAction.
        Executer.OnAttackReceived += Executer_OnAttackReceived;
        Executer.MyLifeModule.OnKill += Executer_MyLifeModule_OnKill;

        previousPoint = Executer.GetPoint();

        enemyToLookAt = Target;

        AnimationNotifier animNotifier = Executer.GetComponent<AnimationNotifier>();

        // Each skill tick raised by the animation adds one replay tick.
        animNotifier.OnSkillTickIncrease += AnimationNotifier_OnSkillTickIncrease;

        // AvoidTraps stays on for the whole action and is reset on every EndAction call.
        Executer.AvoidTraps = true;

        StartJumpAttack();
    }

    /// <summary>
    /// Plays the action animation. The distance is measured again inside the movement-start
    /// callback, so flight is decided from the executer's hex at that moment.
    /// </summary>
    protected void StartJumpAttack()
    {
        PlayActionAnim(false);

        AnimationNotifier animationNotifier = Executer.GetComponent<AnimationNotifier>();

        animationNotifier.RegisterMovementStartCallback(()=> 
        {
            movementTime = animationNotifier.MeasureTimeBetweenTwoEventsInCurrentState("MovementStartEvent", "MovementEndEvent");
            
            int distanceToTarget = HexCoord.Distance(Executer.GetPoint(), validTargetPoint);
            
            goToCord = distanceToTarget >= minDistanceForDisplacement;
        });
    }

    /// <summary>
    /// Forwards animation skill ticks to the replay tick counter with a null id.
    /// </summary>
    private void AnimationNotifier_OnSkillTickIncrease()
    {
        string uniqueID = null;

        CombatManager.Instance.ReplayManager.IncrementTickCount(uniqueID);
    }

    /// <summary>
    /// Ends the action only when CanBeInterrupted allows it, that is, when the executer is not in
    /// flight.
    /// </summary>
    private void Executer_OnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
    {
        //if the executed can't be interrupted, don't do nothing, if not INTERRUPT!!!
        if (CanBeInterrupted())
            EndAction();
    }

    private void Executer_MyLifeModule_OnKill(GameObject _who)
    {
        EndAction();
    }

    /// <summary>
    /// The callback can fire after the component is destroyed. Unity's overloaded equality makes
    /// this == null true in that case, so the callback returns without acting.
    /// </summary>
    protected void WaitForHit()
    {
        Executer.GetComponent<AnimationNotifier>().RegistreSkillHitCallback(()=> 
        {
            if (this == null)
                return;

            HitAction();
        });
    }

    /// <summary>
    /// Counts the attack and ends the action. JumpWithPushAction replaces this with damage and a
    /// push.
    /// </summary>
    protected virtual void HitAction()
    {
        Executer.MyCombatStatistics.attacksDone++;

        EndAction();
    }

    /// <summary>
    /// The HasFinished guard lets EndAction be called more than once, for example by a hit and then
    /// a kill, without removing handlers or cancelling the reservation twice. AvoidTraps and
    /// base.EndAction still run on every call.
    /// </summary>
    protected override void EndAction()
    {
        if (!HasFinished())
        {
            Executer.OnAttackReceived -= Executer_OnAttackReceived;
            Executer.MyLifeModule.OnKill -= Executer_MyLifeModule_OnKill;

            if (validTargetCell != null)
                validTargetCell.CancelReserve(Executer);

            // Snaps the executer back onto the centre of whatever hex it is on now.
            Executer.ToggleSnapToDesiredPosition(true, Executer.GetPoint().Position3D());

            AnimationNotifier animNotifier = Executer.GetComponent<AnimationNotifier>();

            animNotifier.OnSkillTickIncrease -= AnimationNotifier_OnSkillTickIncrease;
        }

        Executer.AvoidTraps = false;
        base.EndAction();
    }

    /// <summary>
    /// Moves the executer only while goToCord is set and the action has not finished. Once the
    /// executer lands and endsWithAttack is set, it simply waits for the hit callback.
    /// </summary>
    protected override void Update ()
    {  
        base.Update();

        if (goToCord && !HasFinished())
        {
            Vector3 targetPosition = validTargetPoint.Position3D();

            Vector3 lookDirection = Vector3.zero;
            if(enemyToLookAt == null)
                lookDirection = targetPosition - Executer.transform.position;
            else
                lookDirection = enemyToLookAt.transform.position - Executer.transform.position;

            // Zeroing y keeps the rotation to yaw only.
            lookDirection.y = 0;

            if (!m_avoidRotation)
            {
                if (lookDirection != Vector3.zero)
                    Executer.transform.rotation = Quaternion.Lerp(Executer.transform.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * IN_AIR_ROTATION_SPEED);
            }

            // The animator value scales progress. For example, with movementTime 0.5 s, a value of
            // 1 and 60 fps, timeCounter gains about 0.033 per frame and reaches 1 in about 30
            // frames; a value of 0 holds the executer in place.
            float animatorModifierCurrValue = Executer.MyAnimator.GetFloat("movementCurveControlled");

            if (animatorModifierCurrValue > 0f && !speedModifierPositive)
                speedModifierPositive = true;

            // Computed before timeCounter is advanced, so the position trails the counter by one
            // frame. Vector3.Lerp clamps the parameter to the range 0 to 1.
            Vector3 nextPos = Vector3.Lerp(originalPosition, targetPosition, timeCounter);


            if (timeCounter < 1.0f)
                timeCounter += Time.deltaTime / movementTime * animatorModifierCurrValue;

            float distToTarget = (Executer.MyTransform.position - targetPosition).magnitude;

            // Arrival is within 0.25 units of the landing point, or the animator value dropping to
            // zero or less after it has been positive. Either way the position snaps exactly onto
            // the landing point.
            if (distToTarget < 0.25f || (speedModifierPositive && animatorModifierCurrValue <= 0))
            {
                Executer.MyTransform.position = targetPosition;
                goToCord = false;
                if (!m_avoidRotation)
                {
                    if (enemyToLookAt != null)
                        Executer.GetComponent<FighterRotationMovement>().FixRotation(Target.transform.position - Executer.transform.position);
                    else
                        Executer.GetComponent<FighterRotationMovement>().FixRotation(lookDirection);
                }
                

                // Without endsWithAttack, landing finishes the action. Otherwise the action waits
                // for WaitForHit's callback.
                if (!endsWithAttack)
                {
                    Executer.MyTransform.position = targetPosition;
                    EndAction();
                }
            }
            else
            {
                Executer.MyTransform.position = nextPos;

                // Each change of the sampled hex during flight adds exactly one replay tick.
                HexCoord myPoint = Executer.GetPoint(offsetToAvoidIndeterministicBehaviour);

                if (myPoint != previousPoint)
                {
                    string uniqueID = null;

                    CombatManager.Instance.ReplayManager.IncrementTickCount(uniqueID);

                    previousPoint = myPoint;
                }
            }
        }
        //have to wait until the hit is done.
    }

    /// <summary>
    /// Returns null when a landing hex exists, or a localized error otherwise. It also sets
    /// validTargetPoint and originalPosition as side effects.
    /// </summary>
    public override string DoErrorsCheckBeforeApply()
    {
        string error = null;

        bool validPositionExist = false;
        validTargetPoint = GetValidAttackPosition(Executer, Target, TargetPosition, out validPositionExist);

        if(!validPositionExist)
            error = RebornLocalization.Get("NO_SPACE_TO_JUMP_ERROR");

        return error;
    }
    
    /// <summary>
    /// Chooses the landing hex. If the target hex is at least minDistanceForDisplacement away (and
    /// not zero), it uses that hex when it is inside the grid, accessible, stayable and not a trap;
    /// otherwise it uses one of its neighbours. Closer targets keep the executer's own hex, and
    /// that result is always valid.
    /// </summary>
    protected virtual HexCoord GetValidAttackPosition(AbstractFighter _executer, AbstractFighter _target, Vector3 _targetPosition, out bool _validPositionExist)
    {
        FENLAREXGrid grid = CombatManager.Instance.Grid;

        HexCoord targetPosition = HexCoord.AtPosition(_targetPosition);

        HexCoord validTargetPosition = targetPosition;

        HexCoord executerPosition = _executer.GetPoint();

        //Adjacency calculation
        float minDistanceEER = HexCoord.Distance(executerPosition, targetPosition);

        //because of the sprite currentGridPosition miss needs a little move.
        originalPosition = _executer.MyTransform.position;

        if (minDistanceEER > 0f && minDistanceEER >= minDistanceForDisplacement)
        {
            // Checks the target hex itself with the parameterless IsAccessible, while the
            // neighbour searches pass the executer.
            bool currentTargetPosIsAccessible = grid.IsInsideGrid(targetPosition) &&
                                                grid.GetCell(targetPosition).IsAccessible() &&
                                                grid.GetCell(targetPosition).CanStay &&
                                                !grid.GetCell(targetPosition).IsATrap();

            // The neighbours of the target hex are the only fallback candidates.
            IEnumerable<HexCoord> adjacencyConditionTargets = targetPosition.Neighbors();

            if (!currentTargetPosIsAccessible)
            {
                HexCoord foundPosition;

                // Area attacks prefer the neighbour touching the most enemies; other attacks take
                // the neighbour nearest the executer.
                if (!isAreaAttack)
                    SearchNearestValidPosition(out foundPosition, out _validPositionExist, _executer, adjacencyConditionTargets);
                else
                    SearchValidPositionWithMoreEnemies(out foundPosition, out _validPositionExist, _executer, adjacencyConditionTargets);

                if (_validPositionExist)
                    validTargetPosition = foundPosition;
            }
            else
            {
                validTargetPosition = targetPosition;
                _validPositionExist = true;
            }

        }
        else
        {
            validTargetPosition = executerPosition;

            _validPositionExist = true;
        }
        
        return validTargetPosition;
    }

    /// <summary>
    /// Keeps the passing candidate with the smallest hex distance to the executer. Because the
    /// comparison is strict, a tie keeps the first one enumerated. If no candidate passes the
    /// filters, it reports false and returns default(HexCoord).
    /// </summary>
    public void SearchNearestValidPosition(out HexCoord _validPosition, out bool _validPositionExist, AbstractFighter _executer, IEnumerable<HexCoord> _neighbours)
    {
        FENLAREXGrid grid = CombatManager.Instance.Grid;

        int minDistance = int.MaxValue;
        _validPosition = default(HexCoord);
        _validPositionExist = false;
        
        foreach (HexCoord adjacentCell in _neighbours)
        {
            if (!grid.IsInsideGrid(adjacentCell))
                continue;

            FENLAREXGridCell cell = grid.GetCell(adjacentCell);
            if (!cell.IsAccessible(_executer) || !cell.CanStay || cell.IsATrap())
                continue;

            int disTocell = HexCoord.Distance(_executer.GetPoint(), adjacentCell);
            if (disTocell < minDistance)
            {
                minDistance = disTocell;
                _validPosition = adjacentCell;
            }
        }

        if (minDistance == int.MaxValue)
            _validPositionExist = false;
        else
            _validPositionExist = true;
    }

    /// <summary>
    /// Counts, for each passing neighbour, the enemies exactly one hex away, then picks the nearest
    /// of the best-count cells. For example, if A and B each touch 2 enemies and C touches 1, the
    /// choice is between A and B by distance. With exactly one enemy it defers to
    /// SearchNearestValidPosition.
    /// </summary>
    public void SearchValidPositionWithMoreEnemies(out HexCoord _validPosition, out bool _validPositionExist, AbstractFighter _executer, IEnumerable<HexCoord> _neighbours)
    {
        AbstractFighter[] enemies = CombatManager.Instance.GetFighters(!Executer.IsPlayer, null, false, true);

        if(enemies.Length == 1)
        {
            SearchNearestValidPosition(out _validPosition, out _validPositionExist, _executer, _neighbours);
            return;
        }

        FENLAREXGrid grid = CombatManager.Instance.Grid;

        // Starting at int.MinValue means the first cell that passes the filters always becomes the
        // best, so a position exists exactly when some neighbour passes.
        int higherEnemyCount = int.MinValue;
        _validPosition = default(HexCoord);
        _validPositionExist = false;
        List<HexCoord> sameEnemyCountCell = new List<HexCoord>();
        foreach (HexCoord adjacentCell in _neighbours)
        {
            if (!grid.IsInsideGrid(adjacentCell))
                continue;

            FENLAREXGridCell cell = grid.GetCell(adjacentCell);
            if (!cell.IsAccessible(_executer) || !cell.CanStay || cell.IsATrap())
                continue;

            int enemyCounter = 0;
            foreach(AbstractFighter enemy in enemies)
            {
                int distToEnemy = HexCoord.Distance(adjacentCell, enemy.GetPoint());

                if(distToEnemy == 1)
                    enemyCounter++;
            }

            if(enemyCounter > higherEnemyCount)
            {
                sameEnemyCountCell.Clear();
                higherEnemyCount = enemyCounter;
                sameEnemyCountCell.Add(adjacentCell);

                _validPositionExist = true;
            }
            else if(enemyCounter == higherEnemyCount)
            {
                sameEnemyCountCell.Add(adjacentCell);
            }
        }
        
        int minDistance = int.MaxValue;
        for(int i = 0; i < sameEnemyCountCell.Count; i++)
        {
            HexCoord hexCoord = sameEnemyCountCell[i];
            int disTocell = HexCoord.Distance(Executer.GetPoint(), hexCoord);

            if (disTocell < minDistance)
            {
                minDistance = disTocell;
                _validPosition = hexCoord;
            }
        }
    }

    /// <summary>
    /// The action can be interrupted before flight starts and after landing, but not while
    /// airborne.
    /// </summary>
    public override bool CanBeInterrupted()
    {
        return !goToCord;
    }
}

/// <summary>
/// Lands on the target's own hex. On the hit it deals scaled damage and pushes the target, and it
/// ends once the target leaves the push state.
/// </summary>
public class JumpWithPushAction : JumpBaseAction
{
    /// <summary>
    /// Scales attackResult.damage; 0.5 halves it.
    /// </summary>
    public float damageMultiplier = 0.5f;

    /// <summary>
    /// AI thresholds on the executer's life fraction: below 0.7 adds 1, and below 0.3 adds another
    /// 1.
    /// </summary>
    [SerializeField][Range(0f, 1f)]
    public float m_thresold_01 = 0.7f;

    [SerializeField][Range(0f, 1f)]
    public float m_thresold_02 = 0.3f;

    private bool pushEnded = false;

    private Quaternion originalRotation;
    private Quaternion targetRotation;

    /// <summary>
    /// Fails with the jump error text when the target's PUSH_MULTIPLIER stat is zero or less.
    /// </summary>
    public override string DoErrorsCheckBeforeApply()
    {
        string error = null;

        bool multplierIsNot0 = false;
        multplierIsNot0 = Target.GetStatValue(StatType.PUSH_MULTIPLIER) > 0;

        if(!multplierIsNot0)
            error = RebornLocalization.Get("NO_SPACE_TO_JUMP_ERROR");

        return error;
    }

    public override void StartExecutingAction(Action _callback)
    {
        // Root-motion rotation is enabled before the base start and disabled after the base end.
        Executer.SkillToggleRootMotionRotation(true);
        base.StartExecutingAction(_callback);
    }

    protected override void EndAction()
    {
        base.EndAction();

        Executer.SkillToggleRootMotionRotation(false);
    }

    protected override void HitAction()
    {
        int distance = HexCoord.Distance(Executer.GetPoint(), Target.GetPoint());

        // If the target is no longer adjacent, the action ends without damage or push.
        if (distance > 1)
        {
            EndAction();
            return;
        }

        //If somehow the executer dies when the target is in front (and not fucking dieing) it wont interact with him
        //and that way have a perfect attackResult datas, just as good as it would happen if the executer did not die.
        Executer.MyCombatStatistics.attacksDone++;

        if (this == null)
            return;

        AbstractFighter.AttackResult attackResult = Executer.fightingState.GenerateAttackResult(Executer, Target, 1, AttackTypes.SKILL);

        // Action.value is truncated, so 2.7 gives a push of 2 cells.
        attackResult.pushedCells = (int)Action.value;

        // Passed by ref, so the table check can change the result before damage is applied.
        Executer.CheckAttackResultTable(ref attackResult);

        Target.ApplyDamage(Executer, attackResult.attackType, attackResult.damage * damageMultiplier, false, true, Target.GetHitAnimation(attackResult), DamageTypes.NONE);

        //this is applied after to avoid the bug with low life and push.
        if (attackResult.pushedCells > 0)
        {
            //Pushedstate will only work if the two targetpoint to go are established before the execution of applyDamage. So 
            //it'll rest the attackresult result from the current life.
            HexCoord myCoord = CombatManager.Instance.Grid.GetPoint(originalPosition);
            // The push destination is computed from the hex of the jump's start position, the
            // target and the result's target hex, up to pushedCells cells away.
            HexCoord toMove = CombatManager.Instance.Grid.GetValidTargetPointInStraightOrPerpendicularLine(myCoord, Target, attackResult.targetHexPoint, attackResult.pushedCells);

            FighterRotationMovement rotationMovement = Target.GetComponent<FighterRotationMovement>();

            // The target first looks at the jump's start point, then at its own back point.
            rotationMovement.LookAtPoint(originalPosition, true);
            rotationMovement.LookAtPoint(Target.GetBack().Position3D(), true);

            Target.ChangeStateToPush(attackResult, toMove, 0, true);

            // Subscribed after ChangeStateToPush. Leaving PushedState, or going from EndStepState
            // to Idle, ends the action.
            Target.Fsm.OnStateChange += Target_Fsm_OnStateChange;
        }
        else
        {
            // With no cells to push, the action ends straight after the damage.
            pushEnded = true;

            EndAction();
        }
    }

    /// <summary>
    /// Reacts only to leaving PushedState, or to EndStepState changing to IdleState. In either case
    /// it removes itself from that fighter's FSM and ends the action; every other transition is
    /// ignored.
    /// </summary>
    private void Target_Fsm_OnStateChange(FSM.FSMState _oldState, FSM.FSMState _newState)
    {
        if (_oldState.GetType() == typeof(AbstractFighter.PushedState))
        {
            AbstractFighter fighter = _oldState.owner as AbstractFighter;
            fighter.Fsm.OnStateChange -= Target_Fsm_OnStateChange;

            pushEnded = true;
        }
        //O RARO
        else if (_oldState.GetType() == typeof(AbstractFighter.EndStepState) && _newState.GetType() == typeof(AbstractFighter.IdleState))
        {
            AbstractFighter fighter = _oldState.owner as AbstractFighter;
            fighter.Fsm.OnStateChange -= Target_Fsm_OnStateChange;

            pushEnded = true;
        }
        else
            return;

        EndAction();
    }

    /// <summary>
    /// Always reports a valid position and returns the target's hex as the landing point. It
    /// records the start position used later for the push direction.
    /// </summary>
    protected override HexCoord GetValidAttackPosition(AbstractFighter _executer, AbstractFighter _target, Vector3 _targetPosition, out bool _validPositionExist)
    {
        originalPosition = _executer.MyTransform.position;

        originalRotation = _executer.MyTransform.rotation;

        // targetRotation is the start rotation turned 180 degrees about the up axis.
        targetRotation = originalRotation * Quaternion.AngleAxis(180.0f, Vector3.up);

        _validPositionExist = true;

        return Target.GetPoint();
    }

    /// <summary>
    /// The score starts at -1 and gains 1 each when the executer IsBack of the target, when life is
    /// below each threshold, and when room for the push is found. The result is capped at 2. For
    /// example, behind the target at 50% life with room: -1+1+1+0+1 gives 2.
    /// </summary>
    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        int value = -1;

        if (_executer.IsBack(_target))
            value += 1;

        float fraction = _executer.MyLifeModule.GetPercentage();

        if (fraction < m_thresold_01)
            value += 1;

        if (fraction < m_thresold_02)
            value += 1;

        Vector3 dir;
        // The direction points from the target to the executer, so the cells tested step out from
        // the target along that line.
        dir = _executer.transform.position - _target.transform.position;

        Quaternion q = Quaternion.LookRotation(dir.normalized);

        // Without fighter data the skill level falls back to 0.
        int skillLvl = _executer.HasData() == false ? 0 : _executer.Data.GetSkillLevel(_activeSkill.ID(), false);

        ActionController.SerializableAction action = _activeSkill.GetAcion(skillLvl);

        int pushedCells = (int)action.value;

        bool isThereSpaceForSpaceForjPush = false;

        // Cells outside the grid, cells of type NONE, and cells holding another fighter's trap are
        // skipped. The first other cell found counts as room and stops the loop.
        for (int i = 0; i < pushedCells; i++)
        {
            HexCoord cellPoint = FENLAREXGrid.GetHexForwardPoint(q.eulerAngles.y, _target.GetPoint(), 0.0f, i + 1);

            if (CombatManager.Instance.Grid.IsInsideGrid(cellPoint))
            {
                FENLAREXGridCell gridCell = CombatManager.Instance.Grid.GetCell(cellPoint);

                if (gridCell.celltype != FENLAREXGridCell.CellType.NONE)
                {
                    SkillTrapController trap = gridCell.AssignedTrap as SkillTrapController;

                    if (trap && trap.ExecuterId != _executer.GetFighterId())
                        continue;

                    isThereSpaceForSpaceForjPush = true;
                    break;
                }
            }
        } 
           
        if (isThereSpaceForSpaceForjPush)
            value += 1;

        // The lower bound is int.MinValue, so the clamp only enforces the cap of 2.
        value = UnityEngine.Mathf.Clamp(value, int.MinValue, 2);

        return value;
    }
}

/// <summary>
/// Cuts the remaining turns of every damage condition on the target by Action.value. It fails the
/// pre-check when the target has no active condition.
/// </summary>
public class ModifyConditionActionController : ActionController
{
    [SerializeField]
    private GameObject m_reduceConditionParticles = null;
    private const string NO_CONDITION_ERROR = "NO_CONDITION_ERROR";

    public override string DoErrorsCheckBeforeApply()
    {
        string error = null;

        if(!Target.IsSomeConditionActive())
            error = RebornLocalization.Get(NO_CONDITION_ERROR);

        return error;
    }

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);


        TryPlayAnimHelper(this, false);

        // The particle system is cached before the loop emits it once per condition.
        ParticleSystemManager.Instance.CacheParticleSystem(m_reduceConditionParticles, false);

        // Truncated, so a value of 1.9 lowers each condition by 1 turn.
        int increment = (int)Action.value;

        Dictionary<DamageTypes, List<ConditionController>> conditionsControllers = Target.GetAllDamageConditionControllers();

        foreach (KeyValuePair<DamageTypes, List<ConditionController>> an_entry in conditionsControllers)
        {
            for (int j = 0; j < an_entry.Value.Count; ++j)
            {
                ConditionController conditionController = an_entry.Value[j];

                conditionController.DecreaseTurns(increment);

                // Runs per condition, so three conditions give three particle bursts and three
                // icon shows.
                ParticleSystemManager.Instance.Emit(m_reduceConditionParticles, Target.transform.position, false);

                ActiveSkillSO skill = GetContextEntry<ActiveSkillSO>("Skill");

                FENLAREXLabelManager.Instance.ShowIcon(Target.transform, skill.spriteIcon);
            }
        }
    }

    /// <summary>
    /// Looks at fighters from GetFighters(_executer.IsPlayer) that are within the skill's area of
    /// the executer and have some condition active. It scores int.MinValue when no condition with
    /// turns above 0 is counted, 2 when any condition has turns at or below action.value or at
    /// least two are counted, and otherwise 1.
    /// </summary>
    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        int value = 0;
        int skillLvl = _executer.HasData() == false ? 0 : _executer.Data.GetSkillLevel(_activeSkill.ID());
        
        int area = (int)_activeSkill.GetArea(skillLvl);
        ActionController.SerializableAction action = _activeSkill.GetAcion(skillLvl);

        int conditionCounter = 0;
        bool haveFewTurnsCondition = false;
        foreach (AbstractFighter enemy in CombatManager.Instance.GetFighters(_executer.IsPlayer))
        {
            if (enemy == null)
                continue;

            int targetDistance = HexCoord.Distance(enemy.GetPoint(), _executer.GetPoint());

            if (targetDistance > area)
                continue;

            if (!enemy.IsSomeConditionActive())
                continue;

            Dictionary<DamageTypes, List<ConditionController>> conditionsControllers = enemy.GetAllDamageConditionControllers();

            foreach (KeyValuePair<DamageTypes, List<ConditionController>> an_entry in conditionsControllers)
            {
                foreach (ConditionController cc in an_entry.Value)
                { 
                    if (cc == null)
                        continue;

                    int value2Compare = (int)cc.GetTurns();

                    if (value2Compare > 0)
                        ++conditionCounter;

                    // A condition within reach of the reduction stops the scan of that fighter's
                    // conditions. For example, 1 turn against a value of 1 sets the flag.
                    if (value2Compare <= action.value)
                    {
                        haveFewTurnsCondition = true;
                        break;
                    }
                }

                if(haveFewTurnsCondition)
                    break;
            }
        }

        if (conditionCounter == 0)
        {
            value = int.MinValue;
        }
        else
        {
            if (haveFewTurnsCondition)
            {
                value = 2;
            }
            else
            {
                if (conditionCounter >= 2)
                {
                    value = 2;
                }
                else if (conditionCounter == 1)
                {
                        value = 1;
                }
            }
        }

        return value;
    }
}

/// <summary>
/// Sets statModifier.baseValue to Action.value. If the executer still has points of that stat, it
/// adds them directly and, unless the turn was already interrupted, interrupts the step and
/// re-enters target selection; otherwise it registers the modifier. It ends at the end of the
/// executer's own step once it has moved (movement points) or attacked (attack points).
/// </summary>
public class ModifyConsumablePointsAction : ActionController
{
    public FighterStatModifierSO.SerializableFighterStatModifier statModifier;

    private bool statRegistered;
    private AbstractFighter turnOwnerBecauseInterruption;

    protected bool attackDone;
    private bool movementDone;

    /// <summary>
    /// Kept so EndAction can stop a pending state change.
    /// </summary>
    private Coroutine goToSelectingTargetCoroutine;

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        statModifier.baseValue = Action.value;

        bool wasInterrupted = CombatManager.Instance.TurnsManager.Interrupted;


        // For example, with 1 point left and a value of 2, ModifyConsumableStatPoints receives 2.
        int currConsumablePoints = Executer.GetConsumableStatPoints(statModifier.GetStatType());

        if (currConsumablePoints > 0)
        {
            int consumablePoints = (int)statModifier.baseValue;
            Executer.ModifyConsumableStatPoints(statModifier.GetStatType(), consumablePoints);

            if (!wasInterrupted)
            {
                Executer.InterruptStep(Executer, "Consumable Points Modified by " + name);

                // Waits until the end of the frame before switching the executer to selecting a
                // target.
                goToSelectingTargetCoroutine = StartCoroutine(DelayedGoToSelectingTarget());
            }
        }
        else
            Register();


        TryPlayAnimHelper(this, false);

        Executer.OnMovementEnded += Executer_MovementEnded;
        TurnsManager.OnTurnStepEnds += HandleOnTurnStepEnds;
        Executer.OnAttack += Executer_OnAttack;
    }

    private IEnumerator DelayedGoToSelectingTarget()
    {
        yield return new WaitForEndOfFrame();

        Executer.ChangeStateSelectingTarget();
    }

    /// <summary>
    /// Refresh runs only the first time; unsubscribing and stopping the coroutine happen on every
    /// call.
    /// </summary>
    protected override void EndAction()
    {
        if (!HasFinished())
            Refresh();

        if(goToSelectingTargetCoroutine != null)
            StopCoroutine(goToSelectingTargetCoroutine);

        Executer.OnMovementEnded -= Executer_MovementEnded;
        Executer.OnAttack -= Executer_OnAttack;
        TurnsManager.OnTurnStepEnds -= HandleOnTurnStepEnds;

        base.EndAction();
    }

    /// <summary>
    /// Movement counts only while the executer is the turn manager's current step target.
    /// </summary>
    private void Executer_MovementEnded(bool _thereAreEnemiesInRange, AbstractFighter _who)
    {
        if(Executer == CombatManager.Instance.TurnsManager.StepTarget)
            movementDone = true;
    }

    /// <summary>
    /// Returns the attack result unchanged.
    /// </summary>
    private AbstractFighter.AttackResult Executer_OnAttack(AbstractFighter.AttackResult _attackResult)
    {
        return _attackResult;
    }

    /// <summary>
    /// Acts only on the executer's own step end. Stat types other than movement and attack points
    /// never meet the condition, and the modifier is unregistered only if Register added it.
    /// </summary>
    private void HandleOnTurnStepEnds(ITurnTarget _target)
    {
        AbstractFighter who = _target as AbstractFighter;

        if (who == Executer)
        {
            bool condition = false;

            if(statModifier.GetStatType() == StatType.MOVEMENT_POINTS)
            {
                if (movementDone)
                    condition = true;
            }
            else if(statModifier.GetStatType() == StatType.ATTACK_POINTS)
            {
                if (attackDone)
                    condition = true;
            }

            if (condition)
            {
                if (statRegistered)
                    Executer.MyStats.UnregisterStatModifier(statModifier);

                EndAction();
            }
        }

    }

    private void Register()
    {
        statRegistered = true;
        Executer.MyStats.RegisterStatModifier(statModifier);
    }

    public override string GetReadableEffect(bool _positive)
    {
        if (_positive)
            return "1";
        else
            return "0";
    }

    /// <summary>
    /// Scores int.MinValue when the target already has an active instance of this skill, so the
    /// skill is not stacked; otherwise it scores 0.
    /// </summary>
    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        int value = 0;

        List<ActionController> actions = CombatManager.Instance.SkillsManager.GetAllActiveSkills(_target, _activeSkill);

        if (actions != null && actions.Count > 0)
        {
            value = int.MinValue;
        }

        return value;
    }
}

/// <summary>
/// Changes the target's life by maxLife times Action.value. For example, 200 and 0.25 heal 50,
/// while 200 and -0.1 pass -20 to DoDamage; a result of 0 takes the damage branch. It fails the
/// pre-check when the target is at full life.
/// </summary>
public class ModifyLifeAction : ActionController
{
    public GameObject specialParticleSystem;

    /// <summary>
    /// At or above this life fraction the AI score is int.MinValue + 1.
    /// </summary>
    public float discardLifeForAI = 0.9f;

    public override string DoErrorsCheckBeforeApply()
    {
        string error = null;

        if (Target.MyLifeModule.LifeIsMax())
            error = RebornLocalization.Get("MAX_HEALTH_ERROR");

        return error;
    }

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        float lifeChange = Target.MyLifeModule.maxLife * Action.value;

        // The "as" cast yields null when the Skill context entry is not a SkillScriptableObject.
        SkillScriptableObject skill = context["Skill"] as SkillScriptableObject;

        if (lifeChange > 0)
        {
            if (specialParticleSystem != null)
            {
                ParticleSystemManager.Instance.Emit(specialParticleSystem, Executer.transform.position, true);

                if(Executer != Target)
                    ParticleSystemManager.Instance.Emit(specialParticleSystem, Target.transform.position, true);
            }

            // The life icon is queued only when the target is below full life.
            if(Target.MyLifeModule.GetPercentage() < 1)
                FENLAREXLabelManager.Instance.SetNextImageForLabel(Target.transform, skill.spriteIcon, FENLAREXLabelManager.NextLabelImageType.LIFE);

            Target.MyLifeModule.AddLife(lifeChange);
        }
        else
        {
            FENLAREXLabelManager.Instance.SetNextImageForLabel(Target.transform, skill.spriteIcon, FENLAREXLabelManager.NextLabelImageType.DAMAGE);

            Target.MyLifeModule.DoDamage(lifeChange);
        }

        TryPlayAnimHelper(this, false);

        // The action ends once SkillsManager reports this very action as applied; the handler
        // removes itself before ending.
        CombatManager.Instance.SkillsManager.OnSkillApplied += CombatManager_Instance_SkillsManager_OnSkillApplied;
    }

    private void CombatManager_Instance_SkillsManager_OnSkillApplied(SkillScriptableObject _skill, ActionController _action, bool _isDuplicated, bool _interrupted, bool _inmediate)
    {
        if (_action == this)
        {
            CombatManager.Instance.SkillsManager.OnSkillApplied -= CombatManager_Instance_SkillsManager_OnSkillApplied;
            EndAction();
        }
    }

    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        if (_target.MyLifeModule.GetPercentage() >= discardLifeForAI)
            return int.MinValue + 1;

        return 0;
    }
}

/// <summary>
/// Changes the target's damage multiplier by Action.value for stepsLength turns, counted in steps
/// as turns times the number of fighters.
/// </summary>
public class ModifyNextAttackDamageAction : StatsBoostAction
{
    public int stepsLength = 2;
    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        turnsCounter = stepsLength;

        // For example, 2 turns with 6 fighters gives 12 steps.
        stepsCounter = turnsCounter * CombatManager.Instance.GetFighters().Length;

        Target.OnAttackReceived += Target_OnAttackReceived;

        Target.ModifyDamageMultiplier(Action.value);
    }

    /// <summary>
    /// Takes the executer and target from the incoming action, restarts both counters and
    /// refreshes. The multiplier is not applied again.
    /// </summary>
    public override void MergeWith(ActionController _action)
    {
        Executer = _action.Executer;
        Target = _action.Target;

        TryPlayAnimHelper(_action, false);

        turnsCounter = stepsLength;
        stepsCounter = turnsCounter * CombatManager.Instance.GetFighters().Length;

        Refresh(true);
    }

    /// <summary>
    /// Each hit on the target queues the skill icon on its next damage label.
    /// </summary>
    private void Target_OnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
    {
        SkillScriptableObject skill = context["Skill"] as SkillScriptableObject;

        FENLAREXLabelManager.Instance.SetNextImageForLabel(Target.transform, skill.spriteIcon, FENLAREXLabelManager.NextLabelImageType.DAMAGE);
    }

    protected override void EndAction()
    {
        if (!HasFinished())
        {
            Target.OnAttackReceived -= Target_OnAttackReceived;

            // For example, a value of 0.7 is followed by a call with 1.3.
            float undoDamageMultiplier = 1f + (1f - Action.value);
            Target.ModifyDamageMultiplier(undoDamageMultiplier);
        }

        base.EndAction();
    }

    /// <summary>
    /// Scores int.MinValue when the target already has an instance of this action with steps
    /// remaining; otherwise it scores 0.
    /// </summary>
    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        int value = 0;

        List<ActionController> actions = CombatManager.Instance.SkillsManager.GetAllActiveSkills(_target, _activeSkill);

        if (actions != null && actions.Count > 0)
        {
            foreach (ActionController action in actions)
            {
                ModifyNextAttackDamageAction nextAttackAction = action as ModifyNextAttackDamageAction;
                
                if(nextAttackAction.stepsCounter > 0)
                {
                    value = int.MinValue;
                    break;
                }
            }
        }

        return value;
    }
}
