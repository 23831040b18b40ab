/*
 * A stat-boost skill that, while active, flags the executer to dodge traps and shows the skill's
 * icon with a localized dodge label over the target on each dodge. StartExecutingAction sets the
 * flag and handler, and EndAction clears them. Its AI weight counts hazards in hex rings around
 * the executer and rules the skill out when the target already has a DodgeTrapAction with turns
 * remaining.
 */
using Settworks.Hexagons;
using UnityEngine;

public class DodgeTrapAction : StatsBoostAction
{
  private const string DODGE_KEY = "_DODGE";

  /// <summary>
  /// Number of hex rings scanned by the AI; 2 means rings 1 and 2 around the executer.
  /// </summary>
  [SerializeField]
  private int m_aiRadiusCheck = 2;

  public override void StartExecutingAction(System.Action _callback = null)
  {
    base.StartExecutingAction(_callback);
    Executer.DodgeTrap = true;
    Executer.TrapDodged += OnTrapDodged;
  }

  protected override void EndAction()
  {
    base.EndAction();
    Executer.DodgeTrap = false;
    Executer.TrapDodged -= OnTrapDodged;
  }

  private void OnTrapDodged()
  {
    // The skill data comes from the action's context entry "Skill" and supplies the icon.
    var skillSO = GetContextEntry<ActiveSkillSO>("Skill");
    var dodgeText = RebornLocalization.Get(DODGE_KEY);
    FENLAREXLabelManager.Instance.ShowIcon(Target.transform, skillSO.spriteIcon, dodgeText);
  }

  public override int EvaluateWeightForAI(
    AbstractFighter _executer,
    AbstractFighter _target,
    AbstractFighter _triggerTarget,
    Vector3 _position,
    ActiveSkillSO _activeSkill,
    SkillAIEvaluationTrigger _trigger)
  {
    // int.MinValue is the default and survives when no hazard is found, which excludes the skill.
    int weight = int.MinValue;

    bool hasLockedTarget = false;
    var dodgeActions = CombatManager.Instance.SkillsManager.GetAllActiveSkills(_target, _activeSkill);
    if (dodgeActions != null && dodgeActions.Count > 0)
    {
      foreach (var action in dodgeActions)
      {
        // An existing dodge with turns left blocks the skill and skips the hazard scan.
        if (action is DodgeTrapAction dodgeAction && dodgeAction.turnsCounter > 0)
        {
          weight = int.MinValue;
          hasLockedTarget = true;
          break;
        }
      }
    }

    if (!hasLockedTarget)
    {
      int trapAmount = 0;
      for (int i=1; i <= m_aiRadiusCheck; ++i)
      {
        var ringCoords = _executer.GetPoint().Ring(i);
        foreach (var ring in ringCoords)
        {
          // Ring cells outside the grid are skipped.
          if (!CombatManager.Instance.Grid.IsInsideGrid(ring))
          {
            continue;
          }

          var cell = CombatManager.Instance.Grid.GetCell(ring);
          // Traps and walls always count; a hiding trap counts only once detected.
          if (cell.IsATrap() || cell.celltype == FENLAREXGridCell.CellTypes.WALL)
          {
            ++trapAmount;
          }
          else if (cell.IsAHidingTrap)
          {
            var trap = cell.AssignedTrap as SkillTrapController;
            if (trap && trap.TrapHasBeenDetected)
            {
              ++trapAmount;
            }
          }
        }
      }

      // Mapping: three or more hazards give 2, one or two give 1, zero leaves int.MinValue.
      if (trapAmount >= 3)
      {
        weight = 2;
      }
      else if(trapAmount == 2)
      {
        weight = 1;
      }
      else if(trapAmount == 1)
      {
        weight = 1;
      }
    }

    return weight;
  }
}
