/*
 * Places a trap at a hex cell for a fighter, storing that fighter's side and id, the damage
 * modifier and a copy of any damage condition given. Player traps are shown with spawn particles
 * and sound, while enemy traps are shown only when m_hideForEnemies is off. When a fighter of the
 * other side enters the collider, or any collider when m_fireFriend is set, the trap either fires
 * at once or plays its "Hit" animation. Firing reveals a hidden trap, may end the victim's step,
 * counts a use on the damage condition, resets the cell and destroys the trap.
 */
using GeneraUtils;
using Settworks.Hexagons;
using UnityEngine;

public class SkillTrapController : TrapController
{
    /// <summary>
    /// Delay in seconds passed to Destroy, so the trap object stays for one second after firing
    /// while its cell is reset at once.
    /// </summary>
    private const int TIME_TO_DESTROY_TRAP = 1;

    [SerializeField] private bool m_fireFriend;
    [SerializeField] private bool m_hideForEnemies = true;
    [SerializeField] private SkinnedMeshRenderer m_trapVisualMesh;
    [SerializeField] private GameObject m_instanciateParticles;
    [SerializeField] private GameObject m_particlesWhenShowTrapToEnemies;
    [SerializeField] private bool m_interruptEnemyStep;

    /// <summary>
    /// Set when a trap hidden from enemies is first revealed, so the reveal particles play only on
    /// that first trigger.
    /// </summary>
    private bool m_trapHasBeenDetected;
    private AbstractFighter m_fighterTrapped;
    private MaterialPropertyBlock m_materialPropertyBlock;

    private bool m_isPlayer;
    private string m_executerId;

    public bool IsPlayer
    {
        get => m_isPlayer;
    }

    public string ExecuterId
    {
        get => m_executerId;
    }

    public bool TrapHasBeenDetected
    {
        get => m_trapHasBeenDetected;
    }

    /// <summary>
    /// Use this instead of a plain Instantiate, because it fills the side and id that
    /// OnTriggerEnter compares against. When damageConditionModifier is null, the prefab's own
    /// damageCondition is kept.
    /// </summary>
    public static SkillTrapController InstanceTrap (
    SkillTrapController skillTrapPrefab, AbstractFighter executer, float damageModifier, DamageCondition.DamageConditionSerializable damageConditionModifier, HexCoord hexCoord, Quaternion rotation)
	{
        var skillTrap = Instantiate(skillTrapPrefab, hexCoord.Position3D(), rotation);
        skillTrap.m_materialPropertyBlock = new MaterialPropertyBlock();
        skillTrap.m_trapVisualMesh.GetPropertyBlock (skillTrap.m_materialPropertyBlock);
        skillTrap.m_isPlayer = executer.IsPlayer;
        skillTrap.m_executerId = executer.GetFighterId ();

        skillTrap.damageModifier = damageModifier;
        if (damageConditionModifier != null)
        {
            skillTrap.damageCondition = damageConditionModifier.Copy();
        }

        // Enemy traps are visible only when m_hideForEnemies is off, so a hidden trap shows up
        // only once GladiatorEnteredTrap reveals it.
        if (executer.IsPlayer) 
        {
            skillTrap.m_trapVisualMesh.gameObject.SetActive(true);
            ParticleSystemManager.Instance.Emit (skillTrap.m_instanciateParticles, skillTrap.transform.position, true);
            SoundManager.Instance.Play3DSound (skillTrap.trapEnabledSound, skillTrap.transform.position);
        }
		else
		{
			skillTrap.m_trapVisualMesh.gameObject.SetActive(!skillTrap.m_hideForEnemies);
			if (skillTrap.m_hideForEnemies)
			{
				skillTrap.m_trapVisualMesh.gameObject.SetActive (false);
			}			
		}

        skillTrap.m_trapVisualMesh.SetPropertyBlock (skillTrap.m_materialPropertyBlock);
		
		return skillTrap;
	}

    /// <summary>
    /// The reveal happens before the base call, and the step interruption, use count and
    /// destruction happen after it, all on the fighter that the base returns.
    /// </summary>
    protected override AbstractFighter GladiatorEnteredTrap()
    {
        if (m_hideForEnemies && !m_trapHasBeenDetected)
        {
            ParticleSystemManager.Instance.Emit (m_particlesWhenShowTrapToEnemies, transform.position, true);
            m_trapHasBeenDetected = true;
            m_trapVisualMesh.gameObject.SetActive (true);
        }
        var fighter = base.GladiatorEnteredTrap();
        // The step ends only if this trap interrupts and the fighter neither dodges nor avoids
        // traps.
        if (m_interruptEnemyStep && !fighter.DodgeTrap && !fighter.AvoidTraps)
        {
            fighter.EndStep ();
            FENLAREXLabelManager.Instance.ShowInterrumptedLabel(fighter.MyTransform);
        }
        damageCondition.IncreasesUses ();
        DestroyTrap ();
        
        return fighter;
    }

    private void DestroyTrap()
    {
        // Turns the hex cell back to NORMAL at once, so the grid stops treating it as a trap cell,
        // while the object itself goes after the delay.
        this.cell.ConfigureCellAsType(FENLAREXGridCell.CellTypes.NORMAL, null);
        Destroy (gameObject, TIME_TO_DESTROY_TRAP);
    }

    /// <summary>
    /// The collider's fighter is stored before any branch. Without m_fireFriend, colliders that
    /// aren't fighters are ignored, and only fighters on the other side from the trap's executer
    /// react.
    /// </summary>
    protected override void OnTriggerEnter(Collider collider)
    {
        m_fighterTrapped = collider.GetComponent<AbstractFighter>();
        if (m_fireFriend)
        {
            base.OnTriggerEnter(collider);
        }
        else 
        {
            if (m_fighterTrapped == null)
            {
                return;
            }
            if ((IsPlayer != m_fighterTrapped.IsPlayer))
            {
                // alwaysEnabled traps fire immediately. Others play "Hit" only while trapEnabled
                // is set, and in every case clear canBeEnabled.
                if (alwaysEnabled)
                {
                    GladiatorEnteredTrap();
                }
                else 
                {
                    if (trapEnabled)
                    {
                        GetComponent<Animator>().SetTrigger ("Hit");
                    }
                    canBeEnabled = false;
                }
            }
        }

    }

}
