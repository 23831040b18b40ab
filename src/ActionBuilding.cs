/*
 * Runs timed actions on a gladiator through the shared TaskManager. Subclasses supply capacity,
 * start and validity logic, while this class listens for task completion and cancellation while
 * enabled, quick-completes a gladiator's current task, counts the active tasks it started and
 * reads its time bonus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Reborn.TaskManaging;

public abstract class ActionBuilding : Building
{
	protected CityFighter			currentGladiator;
	[FormerlySerializedAs("taskProperty")]
	[SerializeField]
	protected FENLAREXTaskProperty		taskPropertyDefault;
	[SerializeField]
	protected FENLAREXTaskProperty		taskPropertyTestB;

	/// <summary>
	/// Chosen on each read: with a remote settings controller, the helper picks between the default
	/// and the alternative asset from its live Ftue setting; without one, the default is used.
	/// </summary>
	public FENLAREXTaskProperty taskProperty
	{
		get
		{
			if(RemoteSettingsController.Instance != null)
			{
				
				return TaskPropertiesHelper.GetActionBuildingTaskProperty<TaskTypes>(RemoteSettingsController.Instance.LiveSettings.Ftue, taskPropertyDefault, taskPropertyTestB) as FENLAREXTaskProperty;
			}
			
			return taskPropertyDefault;
		}
	}

	/**
	 * Returns the number of gladiators that can be healed at once for current building level.
	 */
	public abstract int 			GetMaxGladiatorsHealing();

	/**
	 * Returns the number of gladiators that can be healed at once for passed building level.
	 */
	public abstract int 			GetMaxGladiatorsHealing(int _level);

	/**
	 * Set up and start an action for the given gladiator.
	 */
	public abstract void			StartAction(CityFighter _gladiator, float _time, FENLAREXResourcesCollection _cost, Slider _taskBar, bool _paidWithHardCoins, int _hardCoins, string _context, bool consumable = false);

	/**
	 * Checks if we can start an action with the given gladiator.
	 */
	public abstract ActionError		CanDoAction(CityFighter _gladiator, string _context, bool _showErrors = true);

	/**
	 * Start the action with the given gladiator.
	 */
	public abstract void			DoAction(CityFighter _gladiator, string _context, Slider _taskBar = null);

    public virtual void OnEnable()
    {
        // Subscribed on every enable and removed in OnDisable, so the handlers are attached only
        // while enabled and re-enabling adds no second copy.
        TaskManager<TaskTypes>.Instance.OnTaskComplete += HandleOnTaskComplete;
        TaskManager<TaskTypes>.Instance.OnTaskCancel += HandleOnTaskCancel;
    }

    public virtual void OnDisable()
    {
        // Unsubscribing events with the TaskManager
        if (TaskManager<TaskTypes>.Instance != null)
        {
            TaskManager<TaskTypes>.Instance.OnTaskComplete -= HandleOnTaskComplete;
            TaskManager<TaskTypes>.Instance.OnTaskCancel -= HandleOnTaskCancel;
        }
    }


    /// <summary>
    /// The base handlers only filter out production tasks, invalid tasks and tasks from other
    /// sources.
    /// </summary>
    protected virtual void HandleOnTaskCancel(Task<TaskTypes> _task)
    {
		if(_task.type == TaskTypes.PRODUCTION
		|| _task.type == TaskTypes.INVALID)
			return;

		if(_task.GetSource() != this)
			return;
	}

    protected virtual void HandleOnTaskComplete(Task<TaskTypes> _task)
    {
		if(_task.type == TaskTypes.PRODUCTION
		|| _task.type == TaskTypes.INVALID)
			return;

		if(_task.GetSource() != this)
			return;
	}

	public void	QuickCompleteAction(CityFighter _gladiator)
	{
		if(TaskManager<TaskTypes>.Instance == null)
			return;

		if(_gladiator == null)
			return;

		if(_gladiator.GetCurrentTask() == null)
			return;		
		
		// The task is fetched from the manager by the gladiator's task id, so the status change is
		// made on the manager's own task.
		TaskManager<TaskTypes>.Instance.GetTask(_gladiator.GetCurrentTask().GetId()).ChangeStatus(Status.QUICK_COMPLETED, true);	
	}

	public int GetActiveActionsInThisBuilding(TaskTypes _taskType)
	{
		return TaskManager<TaskTypes>.Instance.CountActiveTasksFromSource(this, _taskType);
	}

	public float GetTotalBonus(BonusTypes _bonusType)
	{
		return GetTimeBonusReduction(_bonusType);
	}

	/// <summary>
	/// Starts at 1 and takes the total from GetBonus only when it reports success; for example, a
	/// reported 0.8 gives 0.8, and a failed lookup gives 1.
	/// </summary>
	protected virtual float GetTimeBonusReduction(BonusTypes _bonusType)
	{
		float 						_result = 1f;
		float 						_totalBonus = 1f;

		if(GetBonus(_bonusType, true, false, out _totalBonus) == true )
			_result = _totalBonus;

		return _result;
	}
    /// <summary>
    /// Result of CanDoAction: whether the action may start, plus an error message and key.
    /// </summary>
    public class ActionError
	{
		public bool canDoAction;
		public string errorMsg;
		public string errorKey;
	}
}
