/*
 * Heals city fighters as timed HEALING tasks. CanDoAction checks room at the current building
 * level and whether the fighter is free. DoAction charges the healing cost, or opens the hard-coin
 * window when resources fall short, and StartAction creates the task. Time and cost come from the
 * task property's requirement for the fighter's meta level and health. The time is scaled by the
 * level's time factor and bonuses, and running tasks are re-timed when bonuses change. Spending is
 * batched in static analytics data that Update sends once no spending has happened for four
 * seconds.
 */
using System.Collections.Generic;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.UI;

public class Infirmary : ActionBuilding 
{
	/// <summary>
	/// Indexed by building level minus one; the getters return 0 outside the array.
	/// </summary>
	[SerializeField] public int[] maxGladiatorsHealing;
	[SerializeField] public float[] timeFactor;
	[SerializeField] public ParticleSystem healParticles;

	/// <summary>
	/// Static, so every Infirmary shares one batch and one timer.
	/// </summary>
	private static float m_lastCollectionTime = float.MinValue;
	private const float TIME_DIFF_TO_SEND_ANALYTICS = 4f;
	/// <summary>
	/// Keyed by the resource type's name, summing quantities until the batch is sent.
	/// </summary>
	private static Dictionary<string, RecollectionAnalyticsData> m_mergedAnalyticsData = new Dictionary<string, RecollectionAnalyticsData>();	

	protected override void Update()
	{
		base.Update();
		CheckAndSendAnalytics();
	}

	public override int GetMaxGladiatorsHealing()
    {
		return GetMaxGladiatorsHealing(GetLevel() - 1);
	}

	public override int GetMaxGladiatorsHealing(int _level)
    {
		if (_level >= maxGladiatorsHealing.Length || _level < 0)
        {
			return 0;
        }
		return maxGladiatorsHealing[_level];
    }

	public float GetTimeFactor()
    {
		return GetTimeFactor(GetLevel() - 1);
	}

	public float GetTimeFactor(int _level)
    {
		if (_level >= timeFactor.Length || _level < 0)
        {
			return 0;
        }
		return timeFactor[_level];
	}

	public override ActionError CanDoAction(CityFighter _gladiator, string _context, bool _showErrors = true)
	{
		ActionError _actionError = new ActionError();
		// True while the count of active HEALING tasks is below this level's limit; a limit of 2
		// with 2 running gives false.
		bool maxCapacity = GetActiveActionsInThisBuilding(TaskTypes.HEALING) < GetMaxGladiatorsHealing();
		// A fighter that is already healing still counts as available.
		bool isAvailable = _gladiator.GetCurrentAction() == TaskTypes.NONE || _gladiator.GetCurrentAction() == TaskTypes.HEALING;
		_actionError.canDoAction = maxCapacity && isAvailable;

		//ERROR MESSAGES UPDATE
		if (!isAvailable)
		{
			_actionError.errorMsg = RebornLocalization.Get("GLADIATOR_BUSY");
		}
		else if (!maxCapacity)
		{
			_actionError.errorMsg = RebornLocalization.Get("_UPGRADE_INFIRMARY_TO_HEAL_MORE_GLADIATORS");
		}

		if (_showErrors)
			ErrorMessageManager.Instance.ShowError(_actionError.errorMsg);
		return _actionError;
	}

	public override void DoAction(CityFighter _gladiator, string _context, Slider _taskBar = null)
	{
		// Fighters that are already healed return without any message.
		if (_gladiator.IsHealed())
        {
			return;
        }

		if (_gladiator.IsIdle())
		{
			ActionError canDoAction = CanDoAction(_gladiator, _context);
			if (canDoAction.canDoAction)
			{
				float time = GetHealingTime(_gladiator);
				FENLAREXResourcesCollection cost = GetHealingCost(_gladiator);
				ResourcesCollection<ResourceTypes> diff = FENLAREXResourcesManager.Instance.GetResourcesDiff(cost);
				
				int hardCost = 0;


				// Every resource is covered, so the action starts at once with no hard coins.
				if (ResourcesCollection<ResourceTypes>.AllPositives(diff))
				{
					StartAction(_gladiator, time, cost, _taskBar, false, hardCost, _context);
				}
				else
				{
					string msg = RebornLocalization.GetAndReplace("NO_MONEY_TO_HEAL_MSG", "[VALUE]", _gladiator.GetGladiatorName());
					
					// The action starts only if the player pays, using the hard cost shown on the
					// window's button.
					FENLAREXBuyHardWindow.Instance.Open(msg, _paid => 
					{
						if (_paid)
						{
							StartAction(_gladiator, time, cost, _taskBar, true, FENLAREXBuyHardWindow.Instance.hardButton.TotalHardCost, _context);
						}
					}, null, new[] {diff});

					hardCost = FENLAREXBuyHardWindow.Instance.hardButton.TotalHardCost;
				}

			}
		}
		else
		{
			ErrorMessageManager.Instance.ShowError(RebornLocalization.Get("GLADIATOR_BUSY"));
		}
		
	}

	protected override void HandleOnTaskComplete(Task<TaskTypes> _task)
	{
		base.HandleOnTaskComplete(_task);
			
		if (_task.type == TaskTypes.HEALING)
		{
			ParticleSystemManager.Instance.Emit(healParticles.gameObject, transform.position, true);
		}
	}

	public override void StartAction (CityFighter _gladiator, float _time, FENLAREXResourcesCollection _cost, Slider _taskBar, bool _paidWithHardCoins, int _hardCoins, string _context, bool consumable = false)
	{
		// The cost is taken and batched for analytics before the task exists.
		FENLAREXResourcesManager.Instance.TrySubstract(_cost, transform);
		AddTransactionAnalyticsData(_cost.type, _cost.quantity);
		
		currentGladiator = _gladiator;
		Task<TaskTypes> task = TaskManager<TaskTypes>.Instance.CreateTask(_gladiator, _time, TaskTypes.HEALING, true, taskProperty as HealingTaskProperty, false, this);
		if (_taskBar != null)
			_taskBar.GetComponent<FENLAREXProgressBar>().InitBar(this, task);
		if (_paidWithHardCoins)
		{
			// The hard-coin amount is read from the window's button, not from _hardCoins.
			int hardCoinsUsed = FENLAREXBuyHardWindow.Instance.hardButton.TotalHardCost;
			AddTransactionAnalyticsData(ResourceTypes.HARD_COIN, hardCoinsUsed);
		}
	}

	public float GetHealingTime(CityFighter _fighter)
	{
		return GetHealingTime(_fighter.Data);
	}

	public float GetHealingTime(FighterData figterData, BuildingData buildingData)
	{
		// Fills in BuildingData only when it is unset, so the level lookup below has data to read.
		if (BuildingData == null)
		{
			BuildingData = buildingData;
		}
		return GetHealingTime(figterData);
	}
	
	public float GetHealingTime(FighterData figterData)
	{
		int gladiatorMetaLevel = figterData.GetMetaLevel();
		int buildingLevelIndex = GetLevel() - 1;
		
		float fighterHealth = figterData.normalizedHealth;

		// Missing health is treated as 0.2 here and in GetHealingCost, so time and cost agree.
		if (float.IsNaN(fighterHealth))
			fighterHealth = 0.2f;
		
		float timeToHeal = 0;

		if (figterData.type != FighterTypes.HERO)
		{
			// Heroes use a separate requirement table. timeFactor is indexed directly here, so a
			// building level outside the array throws.
			timeToHeal = ((HealingTaskProperty)taskProperty).requirements[gladiatorMetaLevel].GetTaskTime(fighterHealth, timeFactor[buildingLevelIndex]);
		}
		else
		{
			timeToHeal = ((HealingTaskProperty)taskProperty).heroRequirements[gladiatorMetaLevel].GetTaskTime(fighterHealth, timeFactor[buildingLevelIndex]);
		}
		float bonusReduction = GetTimeBonusReduction(BonusTypes.HEALING_TRAINING_TIME);

		// For example, 100 s with a 0.8 factor gives 80 s.
		return timeToHeal * bonusReduction;
	}

	public FENLAREXResourcesCollection GetHealingCost(CityFighter _gladiator)
	{
		float fighterHealth = _gladiator.Data.normalizedHealth;

		if (float.IsNaN(fighterHealth))
			fighterHealth = 0.2f;

		if (_gladiator.Data.type != FighterTypes.HERO)
		{
			return ((HealingTaskProperty)taskProperty).requirements[_gladiator.Data.GetMetaLevel()].GetTaskCost(fighterHealth);
		}
		else
		{
			return ((HealingTaskProperty)taskProperty).heroRequirements[_gladiator.Data.GetMetaLevel()].GetTaskCost(fighterHealth);
		}
	}
	
	public override void ClearBonus(SculptorStatue _statue)
	{
		base.ClearBonus(_statue);
		// Re-times running heals so a removed bonus takes effect at once.
		RefreshActions();
	}

	public override bool RegisterBonus(SculptorStatue _sculptorStatue)
	{
		bool bonusWasRegistered = base.RegisterBonus(_sculptorStatue);

		if (bonusWasRegistered)
			RefreshActions();

		return bonusWasRegistered;
	}

	public override void RefreshActions()
	{
		base.RefreshActions();
		List<Task<TaskTypes>> tasks = TaskManager<TaskTypes>.Instance.GetActiveTasksFromSource(this, TaskTypes.HEALING);
		for (int _t = 0; _t < tasks.Count; _t++)
		{
			Task<TaskTypes> task = tasks[_t];
			// Progress is saved before ChangeLength and restored after it, so half of a 100 s heal
			// becomes half of 80 s, leaving 40 s.
			float currentProgress = task.GetProgress();

			if (task.GetTarget() != null)
			{
				float newTaskLength = GetHealingTime(task.GetTarget() as CityFighter);
				task.ChangeLength(newTaskLength);
				task.SetProgress(currentProgress);
			}
		}
	}

	/// <summary>
	/// The talent factor from GetBonus and the VIP factor multiply, each defaulting to 1; for
	/// example, 0.9 × 0.8 = 0.72. The VIP lookup uses HEALING_TRAINING_TIME whatever _bonusType is.
	/// </summary>
	protected override float GetTimeBonusReduction(BonusTypes _bonusType)
	{
		float reductionTimeEffect = 1f;

		//Effect of workshopMetal talent
		GetBonus(_bonusType, true, false, out reductionTimeEffect);

		//Effect of VIP player
		GeneralBonusData vipGeneralBonus = GameFSM.gameData.GetGeneralBonus(GeneralBonusReason.VIPPLAYER, BonusTypes.HEALING_TRAINING_TIME);
		float vipPlayerTimeEffect = 1f;
		if (vipGeneralBonus != null)
		{
			vipPlayerTimeEffect = vipGeneralBonus.bonusValue;
		}

		return reductionTimeEffect * vipPlayerTimeEffect;

	}

	private void AddTransactionAnalyticsData(ResourceTypes resourceType, int quantity)
	{
		string resourceTypeName = resourceType.ToString();
		if (!m_mergedAnalyticsData.ContainsKey(resourceTypeName))
		{
			RecollectionAnalyticsData analyticsData = new RecollectionAnalyticsData();
			analyticsData.Type = resourceType;
			m_mergedAnalyticsData.Add(resourceTypeName, analyticsData);
		}

		m_mergedAnalyticsData[resourceTypeName].Quantity += quantity;
		// Each spend restarts the four-second quiet period.
		m_lastCollectionTime = Time.realtimeSinceStartup;
	}

	public void CheckAndSendAnalytics()
	{
		float sendTimeDifference = Time.realtimeSinceStartup - m_lastCollectionTime;
		if (sendTimeDifference > TIME_DIFF_TO_SEND_ANALYTICS && m_mergedAnalyticsData.Count > 0)
		{
			// The batch is sent as one event per resource type and then cleared; nothing more is
			// sent until new spending adds data and resets the timer.
			m_lastCollectionTime = 0f;

			foreach (KeyValuePair<string, RecollectionAnalyticsData> analyticsData in m_mergedAnalyticsData)
			{
				EventTracker.Instance.RemoveResource(analyticsData.Value.Type,analyticsData.Value.Quantity, EventTracker.ResourcesEventsTypes.Gladiator, "Heal");
			}

			m_mergedAnalyticsData.Clear();
		}
	}
}
