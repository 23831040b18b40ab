using UnityEngine;

/// <summary>
/// The city's HUD, which opens the city's windows.
/// </summary>
public class CityHud : MonoBehaviour
{
	public static CityHud Instance { get; private set; }

	public PendingRewardsWindow pendingRewardsWindow;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void OpenPendingRewardsWindow(RewardsRegistry _rewardsRegistry)
	{
		pendingRewardsWindow.Open(_rewardsRegistry);
	}

	// The live event screen (issue 13): its modules show the current event, and a season event (random
	// daily combats) its combat frame.
	public SinglePlayerEventTitleModule liveEventTitle;
	public SinglePlayerEventExperienceMultiplierModule liveEventXp;
	public SinglePlayerEventLivesModule liveEventLives;
	public SinglePlayerEventRewardsScrollModule liveEventRewards;

	public void OpenLiveEventScreen()
	{
		SerializableLiveEvent liveEvent = LiveEventManager.Instance.currentEvent;
		liveEventTitle.Initialize(liveEvent);
		liveEventXp.Initialize(liveEvent);
		liveEventLives.Initialize(liveEvent);
		liveEventRewards.Initialize(liveEvent);
	}
}
