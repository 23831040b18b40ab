/*
 * Runs a hammer skill that hides the fighter's held weapon and parents a spawned hammer to the
 * right-weapon anchor. An adjacent target (hex distance 1) gets the executer's default melee hit
 * instead; otherwise the throw animation's skill-hit notification throws the hammer, which damages
 * each enemy it touches once. When the hammer is grabbed again or the melee hit finishes, a 0.35 s
 * coroutine ends the action. EndAction restores the weapon, destroys the hammer, drops the kill
 * and last-death subscriptions and cancels an unfinished melee hit; executer death or the combat's
 * last death end it early.
 */
using ZennoTix.CoroutinesManagement;
using Settworks.Hexagons;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThorHammerThrowActionController : ActionController
{
    /// <summary>
    /// The hammer is aimed 2 units above the target's transform position.
    /// </summary>
    private static readonly Vector3 ENEMY_POSITION_VERTICAL_OFFSET = new Vector3(0, 2f, 0);
    [SerializeField] private float m_referenceTimeFlying = 1f;
    [SerializeField] private float m_minTimeFlying = 0.5f;
    [SerializeField] private float m_maxTimeFlying = 1f;
    /// <summary>
    /// Life fraction below which a lone enemy on the throw line still makes the skill worth a
    /// weight of 1 for the AI.
    /// </summary>
    [SerializeField] private float m_healthUmbralForAIWhenOneEnemy = 0.3f;
    [SerializeField] private ThrowableHammer m_hammerPrefab;
    [SerializeField] private AudioClip m_throwSound;
    [SerializeField] private AudioClip m_hitSound;
    [SerializeField] private AudioClip m_grabSound;
    [SerializeField] private GameObject m_lightningParticles;

    private ThrowableHammer m_hammerInstance;
    private WeaponFXController m_hammerFXController;
    private GameObject m_fighterOriginalWeapon;
    private Transform m_weaponAnchor;
    private bool canBeInterrupted;
    private bool m_meleeMode;
    private Coroutine delayedEndCoroutine;
    private HitActionController m_meleeAttackAction;

    /// <summary>
    /// Set once per action from the world distance to the target; it drives both the animation
    /// speed and the hammer's flight.
    /// </summary>
    private float m_flyingTime;
    private const float RETURN_HEIGHT = 3f;
    private const float RETURN_HEIGHT_WHEN_SHORT_MODE = 0f;
    private const float REFERENCE_DISTANCE = 16f;
    private const float ANIMATION_PROGRESS_TO_SAMPLE_FINAL_POSITION = 0.7f;

    /// <summary>
    /// Fighters already damaged by this action, so repeated hit callbacks for the same fighter deal
    /// damage only once.
    /// </summary>
    private List<AbstractFighter> m_attackedEnemies = new List<AbstractFighter>();
    private int m_animatorSpeedModifierHash = Animator.StringToHash("skillSpeedMod");

    public override void StartExecutingAction(Action _callback = null)
    {
        base.StartExecutingAction();

        var equip = Executer.GetComponent<FighterEquipment>();
        // The anchor must be set before ToggleFighterWeapon and InstantiateAndPlaceHammer, since
        // both read its first child or parent to it.
        m_weaponAnchor = equip.GetItemAnchor(SlotType.RightWeapon);
        ToggleFighterWeapon(false);

        m_hammerInstance = InstantiateAndPlaceHammer(m_hammerPrefab);
        
        // Caches the lightning particle system ahead of the first hit, where PlayThunderEffect
        // emits it.
        ParticleSystemManager.Instance.CacheParticleSystem(m_lightningParticles, false);

        int distance = HexCoord.Distance(Executer.GetPoint(), Target.GetPoint());
        if (distance == 1)
        {
            m_meleeMode = true;
        }

        // World distance is scaled by REFERENCE_DISTANCE and clamped: with defaults, 8 units gives
        // p 0.5 and a 0.75 s flight, and 16 or more units gives the 1 s maximum.
        float dis = (Executer.transform.position - Target.transform.position).magnitude;
        float p = Mathf.Clamp(dis / REFERENCE_DISTANCE, 0, 1);
        m_flyingTime = Mathf.Lerp(m_minTimeFlying, m_maxTimeFlying, p);

        PlayActionAnim();
        Executer.MyLifeModule.OnKill += OnExecuterKilled;

        CombatManager.Instance.OnLastDeathState += OnLastDeath;
        canBeInterrupted = true;
    }

    protected override void EndAction()
    {
        // EndAction can be reached from the delayed end, the kill handler and the last-death
        // handler, so later calls return here.
        if (hasFinished)
        {
            return;
        }

        // Resets the speed modifier set in PlayActionAnim so the executer's later animations play
        // at normal speed.
        Executer.MyAnimator.SetFloat(m_animatorSpeedModifierHash, 1f);
        if (delayedEndCoroutine != null)
        {
            // Stops a pending delayed end so it cannot call EndAction again after this run.
            StopCoroutine(delayedEndCoroutine);
        }

        ToggleFighterWeapon(true);
        if (m_hammerInstance != null)
        {
            GameObject.Destroy(m_hammerInstance.gameObject);
        }

        Executer.MyLifeModule.OnKill -= OnExecuterKilled;
        CombatManager.Instance.OnLastDeathState -= OnLastDeath;

        // If the action ends before the melee sub-action, that sub-action is cancelled so it does
        // not keep running on its own.
        if(m_meleeAttackAction != null && !m_meleeAttackAction.HasFinished())
        {
            m_meleeAttackAction.CancelAction();
        }

        base.EndAction();
    }

    protected override void PlayActionAnim(bool _playDefault = false)
    {
        if (!m_meleeMode)
        {
            // Scales the animation to the flight time: 1 / 0.75 gives about 1.33, so a shorter
            // flight plays the throw faster.
            float modifier = m_referenceTimeFlying / m_flyingTime;
            Executer.MyAnimator.SetFloat(m_animatorSpeedModifierHash, modifier);
            AnimationNotifier notifier = Executer.GetComponent<AnimationNotifier>();
            // ThrowHammer runs when the animation reaches its skill-hit event.
            notifier.RegistreSkillHitCallback(ThrowHammer);
            base.PlayActionAnim();
        }
        else if (m_meleeMode)
        {
            // Melee mode skips the throw entirely; when the default hit finishes,
            // OnMeleeHitActionFinished applies the skill damage and schedules the end.
            m_meleeAttackAction = CreateNewActionController<HitActionController>(Executer.fightingState.defaultHitAction, 0, Executer, Target);
            m_meleeAttackAction.StartExecutingAction(OnMeleeHitActionFinished);
        }
    }


    private void ThrowHammer()
    {
        // Unity's overloaded null check is true once this component is destroyed, which guards the
        // animation callback arriving after the action is gone.
        if (this == null)
        {
            return;
        }

        // Detached so the hammer moves in world space instead of following the fighter's hand.
        m_hammerInstance.transform.parent = null;
        // Lerp returns exactly the minimum only when p is 0, i.e. zero distance; any other
        // distance (with differing min and max) arcs 3 units high on the way back.
        float height = m_flyingTime != m_minTimeFlying ? RETURN_HEIGHT : RETURN_HEIGHT_WHEN_SHORT_MODE;
        
        Vector3 hammerReturnPosition = Vector2.zero;
        Quaternion hammerReturnRotation = Quaternion.identity;

        GetHammerReturnPositionAndRotation(out hammerReturnPosition, out hammerReturnRotation);
        
        Vector3 enemyPosition = Target.transform.position + ENEMY_POSITION_VERTICAL_OFFSET;
        m_hammerInstance.Throw(Executer, enemyPosition, m_weaponAnchor, hammerReturnPosition, hammerReturnRotation, m_flyingTime, height, HammerPositionReachedCallback, EnemyHitCallback);
        SoundManager.Instance.Play3DSound(m_throwSound, m_weaponAnchor.transform.position);
        // The hammer's FX color stays on while it flies and is switched off when it is grabbed
        // again.
        m_hammerFXController.ToggleColor(true);
        canBeInterrupted = false;
    }

    private void EnemyHitCallback(AbstractFighter enemy)
    {
        // Hits on fighters whose position is above 0.5 on the y axis are ignored.
        if (enemy.transform.position.y > 0.5f)
        {
            return;
        }

        if (m_attackedEnemies.Contains(enemy))
        {
            return;
        }

        m_attackedEnemies.Add(enemy);

        // Action.value is the skill's damage multiplier passed to the enemy's own damage
        // calculation.
        float damage = enemy.CalculateDamage(Executer, AttackTypes.SKILL, false, this.Action.value);
        bool canEnemyBeInterrupted = enemy.CanBeInterrupted();
        enemy.ApplyDamage(Executer, AttackTypes.SKILL, damage, false, canEnemyBeInterrupted, AbstractFighter.HIT_ANIMATIONS.Front, DamageTypes.NONE, null);
        SoundManager.Instance.Play3DSound(m_hitSound, m_weaponAnchor.transform.position);
        PlayThunderEffect(enemy.transform.position);
    }

    private void OnMeleeHitActionFinished()
    {
        // The melee path reuses the throw's hit handler, so the same once-per-fighter damage,
        // sound and thunder apply to the adjacent target.
        EnemyHitCallback(Target);
        delayedEndCoroutine = StartCoroutine(DelayedEndAction());
    }

    private void HammerPositionReachedCallback(Vector3 hammerPosition, bool finalPosition)
    {
        if (this == null)
        {
            return;
        }

        // Only the final position callback re-attaches the hammer; intermediate positions are
        // ignored.
        if (finalPosition)
        {
            // Snaps to the anchor and re-parents it so it follows the hand again until EndAction
            // destroys it.
            m_hammerInstance.transform.position = m_weaponAnchor.transform.position;
            m_hammerInstance.transform.parent = m_weaponAnchor;
            m_hammerInstance.RotateToIdentity();
            SoundManager.Instance.Play3DSound(m_grabSound, m_weaponAnchor.transform.position);
            m_hammerFXController.ToggleColor(false);
            delayedEndCoroutine = StartCoroutine(DelayedEndAction());
        }
    }

    private IEnumerator DelayedEndAction()
    {
        yield return new WaitForSeconds(0.35f);
        EndAction();
    }

    private ThrowableHammer InstantiateAndPlaceHammer(ThrowableHammer hammerPrefab)
    {
        ThrowableHammer newHammer = Instantiate(hammerPrefab, this.Executer.MyTransform.position, Quaternion.identity);
        m_weaponAnchor.GetChild(0).GetComponent<Renderer>().enabled = false;
        // Parenting without keeping the world pose and then zeroing the local position and
        // rotation places the hammer exactly on the anchor.
        newHammer.transform.SetParent(m_weaponAnchor, false);
        newHammer.transform.localPosition = Vector3.zero;
        newHammer.transform.localRotation = Quaternion.identity;

        newHammer.GetComponent<Weapon>().Initialize(Executer.AnimationNotifier);
        // The FX controller is cached for the color toggles at throw and grab time.
        m_hammerFXController = newHammer.GetComponent<WeaponFXController>();
        
        return newHammer;
    }

    public override int EvaluateWeightForAI(AbstractFighter _executer, AbstractFighter _target, AbstractFighter _triggerTarget, Vector3 _position, ActiveSkillSO _activeSkill, SkillAIEvaluationTrigger _trigger)
    {
        // The target is always in the list, so the result is 1 for a lone enemy below the health
        // threshold (25% with a 0.3 threshold), 0 for a lone healthier enemy, and 2 when the line
        // crosses several.
        int weight = Int32.MinValue;

        HexCoord myHexCoord = _executer.GetPoint();
        HexCoord targetHexCoord = _target.GetPoint();

        List<AbstractFighter> enemiesAttacked = new List<AbstractFighter>();
        // The target is added before walking the line, and the line includes its end cell, so the
        // walk skips fighters already counted.
        enemiesAttacked.Add(_target);
        IEnumerable<HexCoord> line = HexKit.Line(myHexCoord, targetHexCoord, true);

        FENLAREXGrid grid = CombatManager.Instance.Grid;
        foreach (HexCoord hex in line)
        {
            FENLAREXGridCell cell = grid.GetCell(hex);
            AbstractFighter fighter = cell.GetFighterIfAny(!_executer.IsPlayer);
            if (fighter != null && !enemiesAttacked.Contains(fighter))
            {
                enemiesAttacked.Add(fighter);
            }
        }

        if (enemiesAttacked.Count == 1)
        {
            AbstractFighter enemy = enemiesAttacked[0];
            if (enemy.MyLifeModule.GetPercentage() < m_healthUmbralForAIWhenOneEnemy)
            {
                weight = 1;
            }
            else
            {
                weight = 0;
            }
        }
        else if (enemiesAttacked.Count > 1)
        {
            weight = 2;
        }

        return weight;
    }

    private void ToggleFighterWeapon(bool toggle)
    {
        // Stores the anchor's first child as the fighter's own weapon and shows or hides it
        // through its renderer; without a renderer nothing changes.
        Transform item = m_weaponAnchor.GetChild(0);
        if (item != null)
        {
            m_fighterOriginalWeapon = item.gameObject;
            Renderer renderer = m_fighterOriginalWeapon.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.enabled = toggle;
            }
        }
    }

    private void PlayThunderEffect(Vector3 position)
    {
        ParticleSystemManager.Instance.Emit(m_lightningParticles, position, false);
    }

    private void GetHammerReturnPositionAndRotation(out Vector3 positionToReturn, out Quaternion finalRotation)
    {
        // Samples the hand pose at 70% of the current animation by jumping there and evaluating
        // with Update(0), then restores the saved normalized time so the visible animation carries
        // on unchanged.
        AnimatorStateInfo animationInfo = Executer.MyAnimator.GetCurrentAnimatorStateInfo(0);
        float normalizedTime = animationInfo.normalizedTime;

        Executer.MyAnimator.Play(animationInfo.shortNameHash, 0, ANIMATION_PROGRESS_TO_SAMPLE_FINAL_POSITION);
        Executer.MyAnimator.Update(0);
        positionToReturn = m_weaponAnchor.position;
        finalRotation = m_weaponAnchor.rotation;

        Executer.MyAnimator.Play(animationInfo.shortNameHash, 0, normalizedTime);
        Executer.MyAnimator.Update(0);
    }

    private void OnExecuterKilled(GameObject source)
    {
        EndAction();
    }

    private void OnLastDeath(bool _gameOver, bool _surrender, bool _thereAreMoreRounds)
    {
        EndAction();
    }
}
