using System.Collections.Generic;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gladiator in the city: its saved data, the task it is busy with (one at a time) and its bar, and
/// the healing that a tap on it starts at the infirmary and that ends when its healing task completes.
/// </summary>
public class CityFighter : AbstractEntity
{
	public FighterData Data;
	public GameObject levelUpEffect;
	public FENLAREXProgressBar taskBar;

	/// <summary>
	/// The clan donations' boosts of its stats, by stat name.
	/// </summary>
	public Dictionary<string, float> statBonuses = new Dictionary<string, float>();

	public override string GetId()
	{
		return Data != null ? Data.id : null;
	}

	public override int GetMaxActivesTasks()
	{
		return 1;
	}

	private void OnEnable()
	{
		if (TaskManager<TaskTypes>.Instance != null)
			TaskManager<TaskTypes>.Instance.OnTaskComplete += HandleOnTaskComplete;
	}

	private void OnDisable()
	{
		if (TaskManager<TaskTypes>.Instance != null)
			TaskManager<TaskTypes>.Instance.OnTaskComplete -= HandleOnTaskComplete;
	}

	private void HandleOnTaskComplete(Task<TaskTypes> _task)
	{
		if (_task.type == TaskTypes.HEALING && _task.GetTarget() == this)
		{
			Data.normalizedHealth = 1f;
			GameFSM.gameData.SetIsModified(true);
		}
	}

	public Task<TaskTypes> GetCurrentTask()
	{
		return TaskManager<TaskTypes>.Instance.GetFirstActiveTaskOnTarget(this);
	}

	public TaskTypes GetCurrentAction()
	{
		Task<TaskTypes> task = GetCurrentTask();
		return task != null ? task.type : TaskTypes.NONE;
	}

	public string GetGladiatorName()
	{
		return Data.name;
	}

	public bool IsHealed()
	{
		return Data.normalizedHealth >= 1f;
	}

	public bool IsIdle()
	{
		return GetCurrentAction() == TaskTypes.NONE;
	}

	public void RefreshStats()
	{
		statBonuses.Clear();
		foreach (BonusData bonus in GameFSM.gameData.clanDonationsBonuses)
		{
			if (bonus.bonusType == BonusTypes.FIGHTER_STATS && bonus.randomProperty != null && bonus.expirationDate > TimeManager.Instance.GetServerTime())
				statBonuses[bonus.randomProperty] = bonus.cachedValue;
		}
	}

	/// <summary>
	/// Unity's message for a tap on the gladiator: the city's infirmary heals it if it is hurt.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		CityManager.Instance.GetEntitiesOfType<Infirmary>()[0].DoAction(this, "City", taskBar.GetComponent<Slider>());
	}

	public void LevelUpAnimation()
	{
		levelUpEffect.SetActive(true);
	}
}
