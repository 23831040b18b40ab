/*
 * Base for passive skill actions. It holds the passive skill asset, a refreshed flag and the UI
 * feedback slot that subclasses update in their Refresh overrides. By default it allows the action
 * both in combat and in the city.
 */
using GameSparks.Core;
using UnityEngine;

public class PassiveActionController : ActionController
{
	public PassiveSkillSO PassiveSkillSO
	{
		get;
		set;
	}

	protected static bool SHOW_STAT_TEXT;

	protected bool refreshed;

	protected SkillUiFeedback m_assignedUIFeedback;

	public override void InitializeAction( ActionController.SerializableAction _action, int level, AbstractFighter _executer, AbstractFighter _target, Vector3 _targetPosition = default(Vector3) )
	{
		base.InitializeAction( _action, level, _executer, _target, _targetPosition );
	}

	public override void StartExecutingAction(System.Action _callback )
	{
		base.StartExecutingAction( _callback );
	}

	protected override void EndAction()
	{
		base.EndAction();
	}

	public virtual bool CanApplyActionForCombat(AbstractFighter _fighter)
	{
		return true;
	}

	public virtual bool CanApplyActionForCity(FighterData _fighter)
	{
	    return true;
	}

	/// <summary>
	/// StatModifyWithHealthAction reads this flag to skip its first stat update.
	/// </summary>
	public void SetAsRefreshed()
	{
		refreshed = true;
	}

	public virtual void SetUIFeedback( SkillUiFeedback uiFeedback )
	{
		m_assignedUIFeedback = uiFeedback;
	}
}
