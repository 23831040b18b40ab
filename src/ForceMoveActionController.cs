/*
 * Moves the executer in a straight line to TargetPosition, walking backwards when the target is
 * close and mostly behind it. StartExecutingAction decides the direction and sets the animator
 * move bool and running selector. Update waits until the base animator layer is in a state tagged
 * movementAnimatorTag, or MovementStateReached is called, then each frame steps the position,
 * blends movementForward and turns the executer. It ends once near the target, and EndAction and
 * Interrupt both reset the movement parameters.
 */
using UnityEngine;
using Settworks.Hexagons;
using System;

public class ForceMoveActionController : ActionController //forcedmove
{
    /// <summary>
    /// Compared against squared distance, so the real arrival radius is about 0.316 units.
    /// </summary>
    private static readonly float DEFAULT_TARGET_UMBRAL = .1f;
    /// <summary>
    /// Only targets closer than 4 units are considered for walking backwards.
    /// </summary>
    private static readonly float UMBRAL_TO_WALK_BACKWARDS = 4f;

    public string animatorMoveBoolName = "move";

    public float movementSpeed = 5.5f;

    public string movementAnimatorTag = "MovementTag";

    /// <summary>
    /// True until the animator reaches the movement state; no movement happens before then.
    /// </summary>
    bool waitingMoving = true;
    int movementTagHash = -1;
    bool walkForwards = true;

    public override void InitializeAction(SerializableAction _serializable, int level, AbstractFighter _executer, AbstractFighter _target, Vector3 _targetPosition = default(Vector3))
    {
        base.InitializeAction(_serializable, level, _executer, _target, _targetPosition);

        // The hash is taken from the tag string at initialization so Update can compare it with
        // the state's tagHash.
        movementTagHash = Animator.StringToHash(movementAnimatorTag);
    }

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        Vector3 targetDistance = TargetPosition - Executer.MyTransform.position;
        float distance = targetDistance.magnitude;

        if (distance < UMBRAL_TO_WALK_BACKWARDS)
        {
            // The dot product is the cosine between facing and direction. Backwards needs it
            // negative with 1 - |cos| below 0.3, i.e. cos below -0.7; a target straight behind
            // gives -1, factor 0, so the executer walks backwards.
            float angle = Vector3.Dot(Executer.MyTransform.forward, targetDistance.normalized);
            if (angle < 0)
            {
                float absFactor = 1 - Mathf.Abs(angle);
                if (absFactor < 0.3f)
                {
                    walkForwards = false;
                }
            }
        }

        ToggleMove(true);
    }

    protected override void Update()
    {
        base.Update();

        if (HasFinished())
        {
            return;
        }

        // check for state entry
        var state = Executer.MyAnimator.GetCurrentAnimatorStateInfo(0);
        if (state.tagHash == movementTagHash)
        {
            waitingMoving = false;
        }

        if (hasFinished || waitingMoving)
        {
            return;
        }

        Vector3 position = Executer.MyTransform.position;
        Vector3 targetDistance = TargetPosition - position;
        // Squared distance is measured before this frame's step, so arrival is detected one frame
        // after reaching the threshold.
        float distance = targetDistance.sqrMagnitude;

        // -1 flips the look direction so a backwards walker keeps facing away from the target.
        float walkForwardsFactor = !walkForwards ? -1f : 1f;

        // Damped toward ±1 over 0.3 seconds for a smooth blend.
        Executer.MyAnimator.SetFloat("movementForward", walkForwardsFactor, .3f, Time.deltaTime);
        Executer.MyTransform.position = Vector3.MoveTowards(Executer.MyTransform.position, TargetPosition, movementSpeed * Time.deltaTime);

        Quaternion desiredDirection = Quaternion.LookRotation(targetDistance * walkForwardsFactor);
        Executer.MyTransform.rotation = Quaternion.Lerp(Executer.MyTransform.rotation, desiredDirection, Time.deltaTime * 20f);

        if (distance < DEFAULT_TARGET_UMBRAL)
        {
            EndAction();
        }
    }

    protected override void Interrupt()
    {
        base.Interrupt();

        ToggleMove(false);
    }

    protected override void EndAction()
    {
        ToggleMove(false);

        // Guards against ending twice, since Update and external callers can both reach here.
        if (!HasFinished())
        {
            base.EndAction();
        }
    }

    private void ToggleMove(bool _toggle)
    {
        Executer.MyAnimator.SetBool(animatorMoveBoolName, _toggle);

        if (_toggle)
        {
            Executer.MyAnimator.SetInteger(animationSelectorParameter, (int)AbstractFighter.DEFAULT_ANIMATIONS.Running);
        }

        if (!_toggle)
        {
            Executer.MyAnimator.SetFloat("movementForward", 0);
            Executer.MyAnimator.SetFloat("movementSide", 0);
        }
    }

    /// <summary>
    /// Alternative way to end the wait, for callers outside the animator tag check.
    /// </summary>
    public void MovementStateReached()
    {
        waitingMoving = false;
    }
}
