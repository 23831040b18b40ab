/*
 * Applies a passive skill to fighters within a hex radius of the executer. Created as a component
 * on the executer, it reads the skill's area for the level and checks at once if combat is
 * initialized. It rechecks whenever a fighter is added and otherwise checks every frame. Per-frame
 * checks follow the fighter taking the current turn step and act only after that fighter changes
 * hex.
 */
using UnityEngine;
using Settworks.Hexagons;

public class PassiveAreaActionHelper : MonoBehaviour
{
	int level;
	bool skillApplyToAllies;

	float skillArea = -1f;

	SkillsManager skillsManager;

	AbstractFighter Executer;
	PassiveSkillSO Skill;

	AreaBoostAction Action;

	HexCoord cachedPosition = new HexCoord(999, 999);

	private int m_skillLevel;

	public static void CreatePassiveAreaActionHelper(AbstractFighter _executer, PassiveSkillSO _skill)
	{
		// Without fighter data the skill level defaults to 0.
		int skillLevel = ( _executer.HasData() ) ? _executer.Data.GetSkillLevel( _skill.ID(), true ) : 0;
		CreatePassiveAreaActionHelper( _executer, _skill, skillLevel );
	}

	public static void CreatePassiveAreaActionHelper(AbstractFighter _executer, PassiveSkillSO _skill,int skillLevel )
	{
	    PassiveAreaActionHelper passiveAreaActionHelper = _executer.gameObject.AddComponent<PassiveAreaActionHelper>();
	    passiveAreaActionHelper.Executer = _executer;
		passiveAreaActionHelper.Skill = _skill;
		passiveAreaActionHelper.Initialize( skillLevel );
	}

	private void Initialize( int level )
	{
		SkillTarget skillTarget = Skill.skillTarget;
		if (skillTarget == SkillTarget.ALL_ALLIES || skillTarget == SkillTarget.SOME_ALLY)
		{
			skillApplyToAllies = true;
		}

		this.m_skillLevel = level;
		skillArea = Skill.GetArea(m_skillLevel);

		skillsManager = CombatManager.Instance.SkillsManager;

		if (CombatManager.Instance.Initialized)
		{
			Check(true);
		}

		CombatManager.Instance.OnFighterAdded += CombatManager_Instance_OnFighterAdded;
	}

	void OnDestroy()
	{
		if (CombatManager.Instance != null)
		{
			CombatManager.Instance.OnFighterAdded -= CombatManager_Instance_OnFighterAdded;
		}
	}

	void CombatManager_Instance_OnFighterAdded(AbstractFighter _fighter, bool _isPlayer)
	{
		Check(true);
	}

	void Update()
	{
		Check(false);
	}

	private void Check(bool _force)
	{
		AbstractFighter stepTarget = (AbstractFighter)CombatManager.Instance.TurnsManager.StepTarget;

		if (stepTarget == null)
		{
			stepTarget = Executer;
		}

		if (stepTarget != null)
		{

			// Unforced checks skip frames where the watched fighter has not moved.
			if (_force == false && stepTarget.GetPoint() == cachedPosition) return;
			cachedPosition = stepTarget.GetPoint();

			//Check area for executer or stepTarget
			if (_force || stepTarget == Executer)
			{
				// Looks at the executer's own side when the skill targets allies; otherwise the
				// opposing side.
				bool isPlayer = Executer.IsPlayer == skillApplyToAllies;
				var fighters = CombatManager.Instance.GetFighters(isPlayer);

				// When forced, or when the executer itself moved, every fighter on the chosen side
				// within range gets the skill. Distance is counted in hexes, so an area of 2
				// covers fighters up to two hexes away.
				foreach (AbstractFighter fighter in fighters)
				{
					int distance = HexCoord.Distance(Executer.GetPoint(), fighter.GetPoint());
					if (distance <= skillArea)
					{
						skillsManager.ApplyPassiveSkill(Skill, Executer, this.m_skillLevel, fighter, true, false);
					}
				}
			}
			else
			{
				// When another fighter moved, only that fighter is checked against the executer's
				// position.
				int distance = HexCoord.Distance(Executer.GetPoint(), stepTarget.GetPoint());

				if (distance <= skillArea)
				{
					skillsManager.ApplyPassiveSkill(Skill, Executer, this.m_skillLevel, stepTarget, true, false);
				}
			}
		}


	}
}
