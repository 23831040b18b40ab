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
}
