using Reborn.TaskManaging;
using UnityEngine;

public class GladiatorResidence : Building
{
    [SerializeField]
    public int[] maxGladiatorsAllowed;
    public static int AVAILABLE_GLADIATORS_TO_HIRE = 3;

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Out of range levels return 0 rather than throwing, so a missing level means no gladiators
	/// allowed.
	/// </summary>
	public int GetMaxGladiatorsAllowed(int _level)
    {
		if (_level >= maxGladiatorsAllowed.Length || _level < 0)
        {
			return 0;
        }
		return maxGladiatorsAllowed[_level];
    }

	public int GetMaxGladiatorsAllowed()
    {
		// Building levels start at 1; the array index is zero-based.
		return GetMaxGladiatorsAllowed(GetLevel() -1);
	}

	public int GetMaxCapacity()
    {
		return GetMaxGladiatorsAllowed(maxGladiatorsAllowed.Length-1);
	}

	/// <summary>
	/// New gladiators on offer for hire; the countdown to the next free renewal starts again.
	/// </summary>
	public void ForceRenovateFightersRoster()
	{
		Task<TaskTypes> running = TaskManager<TaskTypes>.Instance.GetFirstActiveTask(this, TaskTypes.HIRING);
		if (running != null)
			running.ChangeStatus(Status.CANCELLED, true);
		GameFSM.gameData.fightersToHire = CityManager.Instance.CreateFightersToHire(AVAILABLE_GLADIATORS_TO_HIRE);
		TaskManager<TaskTypes>.Instance.CreateTask(GetComponent<HiringGladiatorsEntity>(), GameFSM.Instance.GameVars.secondsToRefreshHireWindow, TaskTypes.HIRING, true, null, true, this);
	}

	/// <summary>
	/// Unity's message for a tap on the residence: it opens its hire window.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		CityHud.Instance.OpenGladiatorHireWindow(this);
	}
}
