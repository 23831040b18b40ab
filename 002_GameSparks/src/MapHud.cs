using UnityEngine;

/// <summary>
/// The world map's HUD, which shows the rewards that arrive while the player is on the map.
/// </summary>
public class MapHud : MonoBehaviour
{
	public static MapHud Instance { get; private set; }

	public PendingRewardsWindow worldMapRewardsWindow;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
