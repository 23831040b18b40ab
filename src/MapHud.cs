using UnityEngine;

/// <summary>
/// The world map's HUD, which shows the rewards that arrive while the player is on the map.
/// </summary>
public class MapHud : MonoBehaviour
{
	public static MapHud Instance { get; private set; }

	public PendingRewardsWindow worldMapRewardsWindow;

	// The map's HUD and its resources bar, of which a window may show only some resources.
	public GameObject hud;
	public GameObject resources;
	public MerchantResourcesBarUpdate[] resourceBars;

	public void EnableSpecificResources(params ResourceTypes[] _types)
	{
		MerchantResourcesBarUpdate.ShowOnly(resourceBars, _types);
	}

	public void RestoreResources()
	{
		MerchantResourcesBarUpdate.ShowOnly(resourceBars, null);
	}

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
