/*
 * Plays a basic attack: chooses an attack animation, optionally lunges toward the target, and ends
 * when the animation notifier's hit callback fires. runAttackFlag is static, so every instance
 * shares it: SetRunAttackFlag arms it for the next attack and EndAction disarms it and restores
 * position snapping. When the executer has a memorable death pending, that animation plays instead
 * and EndAction clears it.
 */
using UnityEngine;
using Settworks.Hexagons;
using Random = System.Random;

public class HitActionController : ActionController
{
    /// <summary>
    /// Seed stream name handed to CombatRandom for the random animation variant.
    /// </summary>
    public static readonly string seedID = "AnimatorRandomAnimSelector";
    private static readonly int NUMBER_RANDOM_ANIMATIONS = 3;

    private static readonly float ATTACK_WITH_JUMP_DISTANCE = 1.2f;

    /// <summary>
    /// Shared across all instances; armed by SetRunAttackFlag and cleared by EndAction.
    /// </summary>
    private static bool runAttackFlag = false;
    public string memorableDeathExecuterParamater = "memorableDeathExecutioner";
    public string randomAnimationSelectorParameter = "randomAnimation";
    /// <summary>
    /// -1 means no forced selection; any other value overrides GetAttackAnimation.
    /// </summary>
    public int forcedAnimationSelection = -1;

    private Vector3 targetPositionWhenAttackWithRun = Vector3.zero;

    public override void StartExecutingAction(System.Action _endCallback)
    {
        if (Executer.MemorableDeathExecuter != AbstractFighter.MEMORABLE_DEATHS.None)
        {
            Executer.MyAnimator.SetInteger(animationSelectorParameter, (int)Executer.MemorableDeathExecuter);
            Executer.MyAnimator.SetTrigger(memorableDeathExecuterParamater);
            // No lunge here: an armed run attack keeps the executer where it stands.
            targetPositionWhenAttackWithRun = Executer.MyTransform.position;
        }
        else
        {
            animationSelectionIndex = GetAttackAnimation();
            PlayActionAnim(false);

            if (runAttackFlag)
            {
                Vector3 directionToMove = Target.MyTransform.position - Executer.MyTransform.position;
                // The lunge point is the cell centre plus 1.2 units toward the target's current
                // transform; a target due east puts it 1.2 units east of the cell centre.
                targetPositionWhenAttackWithRun = Executer.GetPoint().Position3D() + directionToMove.normalized * ATTACK_WITH_JUMP_DISTANCE;

                // Snapping is turned off so Update can lerp the executer to the lunge point.
                Executer.ToggleSnapToDesiredPosition(false);
            }
        }

        Executer.Fx.OnFighterAttack();

        // Removed in EndAction while the action is unfinished.
        Executer.AnimationNotifier.OnDummyHit += HandleOnDummyHit;

        //OnAttack to avoid fully order  
        Executer.GetComponent<AnimationNotifier>().RegistreHitCallback(() =>
        {
            if (this == null)
            {
                return;
            }

            // The hit callback ends the action; the guard skips it if this component was
            // destroyed.
            EndAction();
        });

        // Called only after every subscription and animation choice above is in place.
        base.StartExecutingAction(_endCallback);
    }

    protected override void PlayActionAnim(bool _playDefault = false)
    {
        if (animationSelectionIndex == 0)
        {
            // With selection index 0, a variant is drawn from CombatRandom between 0 and
            // NUMBER_RANDOM_ANIMATIONS under seedID.
            Executer.MyAnimator.SetInteger(randomAnimationSelectorParameter, CombatRandom.Range(seedID, 0, NUMBER_RANDOM_ANIMATIONS, "[RandomAnimSelector]"));
        }
        
        base.PlayActionAnim(_playDefault);
    }

    private float Executer_OnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
    {
        EndAction();
        return _totalDamage;
    }

    protected override void Update()
    {
        base.Update();

        if (HasFinished())
        {
            return;
        }

        if (runAttackFlag)
        {
            // Moves a deltaTime*10 fraction of the remaining gap each frame; at 60 fps that is
            // about a sixth.
            Executer.MyTransform.position = Vector3.Lerp(Executer.MyTransform.position, targetPositionWhenAttackWithRun, Time.deltaTime * 10f);
        }
    }

    private void HandleOnDummyHit()
    {
        if(this == null)
        {
            return;
        }

        Executer.Fx.OnDummyHit();
    }

    protected override void EndAction()
    {
        if (!HasFinished())
        {
            if (Executer.MemorableDeathExecuter != AbstractFighter.MEMORABLE_DEATHS.None)
            {
                // Clearing it makes the executer's next attack take the normal path.
                Executer.MemorableDeathExecuter = AbstractFighter.MEMORABLE_DEATHS.None;
            }

            if (runAttackFlag)
            {
                // Snaps back to the cell centre, undoing the lunge offset.
                Executer.ToggleSnapToDesiredPosition(true, Executer.GetPoint().Position3D());
                runAttackFlag = false;
            }

            Executer.AnimationNotifier.OnDummyHit -= HandleOnDummyHit;
        }

        base.EndAction();
    }

    protected override void Interrupt()
    {
        // Removes pending hit callbacks so an interrupted attack is not later ended by its hit.
        Executer.GetComponent<AnimationNotifier>().RemoveHitCallbacks();
        base.Interrupt();
    }

    private int GetAttackAnimation()
    {
        if (forcedAnimationSelection != -1)
        {
            return forcedAnimationSelection;
        }

        // Priority: grounded target gives Ground, then run flag gives Run, then distance 2 gives
        // FrontRange2, then back gives Back, else FrontRange1; a target two hexes away and behind
        // gets FrontRange2.
        AbstractFighter.ATTACK_ANIMATIONS animationSelected = AbstractFighter.ATTACK_ANIMATIONS.FrontRange1;
        if (Target.IsGrounded())
        {
            animationSelected = AbstractFighter.ATTACK_ANIMATIONS.Ground;
        }
        else
        if (runAttackFlag)
        {
            animationSelected = AbstractFighter.ATTACK_ANIMATIONS.Run;
        }
        else
        {
            bool isBack = Target.IsBack(Executer);
            int distance = HexCoord.Distance(Executer.GetPoint(), Target.GetPoint());

            if (distance == 2)
            {
                animationSelected = AbstractFighter.ATTACK_ANIMATIONS.FrontRange2;
            }
            else
            if (isBack)
            {
                animationSelected = AbstractFighter.ATTACK_ANIMATIONS.Back;
            }
        }
        
        return (int)animationSelected;
    }

    /// <summary>
    /// Arms the lunge for the next attack from any instance.
    /// </summary>
    public static void SetRunAttackFlag()
    {
        runAttackFlag = true;
    }
}
