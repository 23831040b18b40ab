/*
 * Checks a chosen cell, then places a trap there on cue from the caster's animation.
 * DoErrorsCheckBeforeApply stores the checked cell in m_targetPositionHexCoord, and both the turn
 * in StartExecutingAction and LaunchTrap aim at it. StartExecutingAction saves the caster's facing
 * and subscribes PutTrap to skill-hit events. PutTrap steps a counter through hiding the weapon,
 * spawning the trap and turning back before ending. EndAction unsubscribes, shows the weapon and
 * restores the saved facing, whether the sequence finished or a received hit cut it short. The AI
 * helpers predict where the target will move and weigh the cast by turn order.
 */
using ZennoTix.CoroutinesManagement;
using Settworks.Hexagons;
using System;
using UnityEngine;

/// <summary>
/// Places a trap on a chosen cell, driven by four animation events counted in PutTrap.
/// </summary>
public class TrapAction : ActionController
{
    [SerializeField] private SkillTrapController m_trapPrefab;
    [SerializeField] private GameObject m_throwParticles;
    [SerializeField] private GameObject m_trapFallParticles;
    [SerializeField] private AudioClip m_trapSound;

    private Vector3 m_originalForward = Vector3.zero;
    private bool m_isValidPosition;
    private HexCoord m_targetPositionHexCoord;
    private Transform m_weapon;
    private int m_animationEventCounter;

    /// <summary>
    /// Returns null or empty when the cast may go ahead. A base error returns early, before the
    /// cell check runs, so the stored cell is not refreshed in that case.
    /// </summary>
    public override string DoErrorsCheckBeforeApply()
    {
        string baseError = base.DoErrorsCheckBeforeApply();
        if (!string.IsNullOrEmpty(baseError))
        {
            return baseError;
        }

        // Stores the checked cell here, and StartExecutingAction later aims at it, so this check
        // must run first.
        m_targetPositionHexCoord = GetValidPosition(Executer, TargetPosition, out m_isValidPosition);

        if (!m_isValidPosition)
        {
            baseError = RebornLocalization.Get("SKILL_POSITION_ERROR");
        }

        return baseError;
    }

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);

        PlayActionAnim();

        ParticleSystemManager.Instance.CacheParticleSystem(m_throwParticles, false);
        ParticleSystemManager.Instance.CacheParticleSystem(m_trapFallParticles, false);

        // Each skill-hit event moves PutTrap one step further; EndAction removes this handler so
        // later events do nothing.
        Executer.AnimationNotifier.OnSkillHit += PutTrap;
        Executer.OnAttackReceived += Executer_OnAttackReceived;
        // The facing is saved before turning so that event 3 and EndAction can turn back. With a
        // forward of (0,0,1), the look point is one unit ahead of the fighter.
        m_originalForward = Executer.transform.forward;
        Executer.FighterMovementRotation.LookAtPoint(m_targetPositionHexCoord.Position3D(), false);

        // The first child of the left-weapon anchor is the item that PutTrap hides while the trap
        // is thrown.
        m_weapon = Executer.Equipment.GetItemAnchor(SlotType.LeftWeapon).GetChild(0);
    }

    private void Executer_OnAttackReceived(AbstractFighter _other, AttackTypes _attacktype, float _totaldamage)
    {
        // Any hit received ends the action, even after the trap is placed. The remaining animation
        // events then reach no handler.
        EndAction();
    }

    protected override void EndAction()
    {
        // Unsubscribing first stops PutTrap from running after the action has ended.
        Executer.AnimationNotifier.OnSkillHit -= PutTrap;
        Executer.OnAttackReceived -= Executer_OnAttackReceived;
        if (m_weapon)
        {

            // Shows the weapon again in case the action ended between events 1 and 3.
            m_weapon.gameObject.SetActive(true);
        }
        Executer.FighterMovementRotation.LookAtPoint(Executer.transform.position + m_originalForward, true);

        base.EndAction();
    }

    /// <summary>
    /// Events in order: 1 hides the weapon, 2 places the trap, 3 turns back and shows the weapon, 4
    /// ends. Extra events are ignored.
    /// </summary>
    protected void PutTrap()
    {
        m_animationEventCounter++;

        if (m_animationEventCounter == 1)
        {
            if (m_weapon)
            {
                m_weapon.gameObject.SetActive(false);
            }
        }
        else if (m_animationEventCounter == 2)
        {
            LaunchTrap();
        }
        else if (m_animationEventCounter == 3)
        {
            Executer.FighterMovementRotation.LookAtPoint(Executer.transform.position + m_originalForward, false);
            if (m_weapon)
            {
                m_weapon.gameObject.SetActive(true);
            }
        }
        else if (m_animationEventCounter == 4)
        {
            EndAction();
        }
    }

    private void LaunchTrap()
    {
        ActiveSkillSO skill = GetContextEntry<ActiveSkillSO>("Skill");
        int skillLevel = 0;
        // With no data, the skill is treated as level 0.
        if (Executer.Data != null)
        {
            skillLevel = Executer.Data.GetSkillLevel(skill.ID());
        }

        DamageCondition.DamageConditionSerializable[] damageConditions = skill.GetDamageModifiers(skillLevel);
        DamageCondition.DamageConditionSerializable damageCondition = null;
        // Only the first damage modifier is passed on. With none, the trap gets a null condition.
        if (damageConditions.Length > 0)
        {
            damageCondition = damageConditions[0];
        }
        SkillTrapController.InstanceTrap(m_trapPrefab, Executer, Action.value, damageCondition, m_targetPositionHexCoord, Quaternion.identity);
        Vector3 position = Executer.Equipment.GetItemAnchor(SlotType.LeftWeapon).position;
        ParticleSystemManager.Instance.Play(m_throwParticles, position, false);
        // Landing particles and sound play only for player casts.
        if (Executer.IsPlayer)
        {
            ParticleSystemManager.Instance.Play(m_trapFallParticles, m_targetPositionHexCoord.Position3D(), false);
            SoundManager.Instance.Play3DSound(m_trapSound, m_targetPositionHexCoord.Position3D());
        }
    }

    protected HexCoord GetValidPosition(AbstractFighter executer, Vector3 targetPosition, out bool validPosition)
    {
        // Converts the world point to the hex that contains it.
        HexCoord target = HexCoord.AtPosition(targetPosition);

        // An invalid result still returns a coordinate, so callers must read the flag, not the
        // coordinate.
        if (!CombatManager.Instance.Grid.IsInsideGrid(target))
        {
            validPosition = false;
            return target;
        }

        FENLAREXGridCell destinyCell = CombatManager.Instance.Grid.GetCell(target);
        AbstractFighter enemy = destinyCell.GetFighterIfAny(!executer.IsPlayer);

        // A cell is refused if it holds an opposing fighter or already has a trap, hidden or not.
        if (enemy != null || destinyCell.IsAHidingTrap || destinyCell.IsATrap())
        {
            validPosition = false;
            return target;
        }

        validPosition = true;
        return target;
    }

    /// <summary>
    /// Predicts the cell the target's AI wants to reach with its movement and attack points, and
    /// places the trap there if that cell is valid.
    /// </summary>
    public override UnityEngine.Vector3 GetAISkillPositionForFloorSkills(AbstractFighter executer, AbstractFighter target, AbstractFighter triggerTarget,
        ActiveSkillSO skill, SkillAIEvaluationTrigger trigger, out string error)
    {
        AbstractFighter enemy = target;
        HexCoord idealAIPosition = HexCoord.origin;
        AbstractFighter expectedFixedTarget = null;
        // The target's remaining movement points bound how far the prediction may look.
        int maximumAvailableHexCoordsCalculatedForMovementAndAttack = enemy.GetConsumableStatPoints(StatType.MOVEMENT_POINTS);
        int expectedHexCoordsToExtractEnemyLinearAttack = (int)enemy.GetStatValue(StatType.NEAR_ENEMY_MOVEMENT_COST);
        int remainingAttackPoints = enemy.GetConsumableStatPoints(StatType.ATTACK_POINTS);
        // With no attack points left, the prediction asks for a nearby cell.
        bool calculateNearCell = remainingAttackPoints == 0;
        bool isAttackingMovement = false;
        // The prediction writes its result through the ref arguments. If no cell is written, the
        // position stays HexCoord.origin and is checked like any other cell.
        enemy.MyAI.GetTargetCell(maximumAvailableHexCoordsCalculatedForMovementAndAttack,
            expectedHexCoordsToExtractEnemyLinearAttack,
            calculateNearCell,
            false,
            ref idealAIPosition,
            ref expectedFixedTarget,
            ref isAttackingMovement);

        bool validPosition;
        HexCoord hexCoordPosition = GetValidPosition(executer, idealAIPosition.Position3D(), out validPosition);

        if (validPosition)
        {
            error = string.Empty;
            return hexCoordPosition.Position3D();
        }

        // On failure, the zero vector comes back together with a non-empty error, so callers must
        // check the error first.
        error = "No valid position";
        return new Vector3();
    }

    /// <summary>
    /// Prefers casting when the target acts next: 2 in that case, otherwise 1.
    /// </summary>
    public override int EvaluateWeightForAI(AbstractFighter executer, AbstractFighter target, AbstractFighter triggerTarget, Vector3 position, ActiveSkillSO activeSkill, SkillAIEvaluationTrigger trigger)
    {
        int weight = 0;

        // The position and trigger arguments are not read; the weight depends only on whether the
        // target acts next.
        bool targetIsNextOnTheTurnList = CombatManager.Instance.TurnsManager.IAmTheNext(target);

        if (!targetIsNextOnTheTurnList)
        {
            weight = 1;
        }
        else
        {
            weight = 2;
        }

        return weight;
    }
}
