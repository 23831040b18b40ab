/*
 * Runs a storm skill that plays the animation and starts two timers. After m_invokeDelay it spawns
 * lightning particles at the right-weapon anchor with a random spin and plays a sound. After
 * m_attackDelay it damages every opposing fighter within the skill's hex area around the executer,
 * then ends once m_delayToEndActionAfterDamage has passed. The executer being killed or receiving
 * any attack ends it early, and EndAction drops those subscriptions and stops the pending damage
 * and invoke coroutines.
 */
using Settworks.Hexagons;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThorStormActionController : ActionController
{
   

    [SerializeField] private float m_attackDelay;
    [SerializeField] private float m_invokeDelay;
    [SerializeField] private float m_delayToEndActionAfterDamage = 0.3f;
    [SerializeField] private GameObject m_invokeLightningParticle;
    [SerializeField] private AudioClip m_lightingSound;
    [SerializeField] private AudioClip m_invokeLightingSound;

    private Coroutine delayedDamageCoroutine;
    private Coroutine delayedInvokeCoroutine;
    private Coroutine delayedEndCoroutine;
   

    public override void StartExecutingAction(Action _callback = null)
    {
        base.StartExecutingAction();
       
        PlayActionAnim();

        delayedInvokeCoroutine = StartCoroutine(DelayedInvoke());
        delayedDamageCoroutine = StartCoroutine(DelayedDoDamage());

        Executer.MyLifeModule.OnKill += OnExecuterKilled;
        Executer.OnAttackReceived += OnAttackReceived;
    }

    protected override void EndAction()
    {
        base.EndAction();

        Executer.MyLifeModule.OnKill -= OnExecuterKilled;
        Executer.OnAttackReceived -= OnAttackReceived;

        if(delayedDamageCoroutine != null)
        {
            StopCoroutine(delayedDamageCoroutine);
        }

        if(delayedInvokeCoroutine != null)
        {
            StopCoroutine(delayedInvokeCoroutine);
        }
    }

    /// <summary>
    /// The base interruption alone does not run this action's cleanup, so EndAction follows it.
    /// </summary>
    protected override void Interrupt()
    {
        base.Interrupt();
        EndAction();
    }

    private IEnumerator DelayedDoDamage()
    {
        yield return new WaitForSeconds(m_attackDelay);

        // The area is read when the damage lands, not when the action starts.
        int area = GetArea();
        List<AbstractFighter> enemiesInsideArea = GetEnemiesInsideAttackArea(area);
        DoDamage(enemiesInsideArea);
        delayedEndCoroutine = StartCoroutine(DelayedEndCoroutine());
    }

    private IEnumerator DelayedEndCoroutine()
    {
        yield return new WaitForSeconds(m_delayToEndActionAfterDamage);
        EndAction();
    }

    private IEnumerator DelayedInvoke()
    {
        yield return new WaitForSeconds(m_invokeDelay);
        FighterEquipment equipment = Executer.GetComponent<FighterEquipment>();
        Transform weaponAnchor = equipment.GetItemAnchor(SlotType.RightWeapon);
        // Looks along world +X, then spins by a random whole degree from 0 to 359 about the local
        // up axis, since the integer Range excludes its maximum.
        Quaternion stormParticlesRotation = Quaternion.LookRotation(Vector3.right) * Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up);
        GameObject stormParticles = Instantiate(m_invokeLightningParticle, weaponAnchor.position, stormParticlesRotation);
        SoundManager.Instance.Play3DSound(m_invokeLightingSound, base.transform.position);
    }

    private int GetArea()
    {
        ActiveSkillSO skill = GetContextEntry<ActiveSkillSO>("Skill");
        // Falls back to level 0 when the executer has no data.
        int skillLevel = 0;
        if (Executer.HasData())
        {
            skillLevel = Executer.Data.GetSkillLevel(skill.ID());
        }

        // The area is truncated to whole hexes: 2.7 becomes 2.
        return (int)skill.GetArea(skillLevel);
    }

    private List<AbstractFighter> GetEnemiesInsideAttackArea(int area)
    {
        // Candidates are the fighters on the side opposite the executer's IsPlayer flag.
        AbstractFighter[] enemies = CombatManager.Instance.GetFighters(!Executer.IsPlayer);
        List<AbstractFighter> enemiesInsideArea = new List<AbstractFighter>(enemies.Length);
        for (int i = 0; i < enemies.Length; i++)
        {
            AbstractFighter currentEnemy = enemies[i];
            int currentEnemyDistance = HexCoord.Distance(currentEnemy.GetPoint(), Executer.GetPoint());
            // The bound is inclusive: area 2 hits enemies at hex distance 0, 1 and 2.
            if (currentEnemyDistance <= area)
            {
                enemiesInsideArea.Add(currentEnemy);
            }
        }

        return enemiesInsideArea;
    }

    private void DoDamage(List<AbstractFighter> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            AbstractFighter currentEnemy = enemies[i];
            // Every enemy in the area gets the same Action.value multiplier in its own damage
            // calculation.
            float damageMultiplier = this.Action.value;
            float damage = currentEnemy.CalculateDamage(Executer, AttackTypes.SKILL, false, damageMultiplier);
            bool canEnemyBeInterrupted = currentEnemy.CanBeInterrupted();
            currentEnemy.ApplyDamage(Executer, AttackTypes.SKILL, damage, false, canEnemyBeInterrupted, AbstractFighter.HIT_ANIMATIONS.Front, DamageTypes.NONE, null);
        }
    }

    private void OnExecuterKilled(GameObject _who)
    {
        EndAction();
    }

    private void OnAttackReceived(AbstractFighter _other, AttackTypes _attackType, float _totalDamage)
    {
        EndAction();
    }
}
