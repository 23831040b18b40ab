using UnityEngine;

/// <summary>
/// The city's HUD, which opens the city's windows.
/// </summary>
public class CityHud : MonoBehaviour
{
	public static CityHud Instance { get; private set; }

	public PendingRewardsWindow pendingRewardsWindow;

	// The buildings' windows: a residence's hire window, the forge with its pick lists, covering
	// missing resources with hard coins, and the error messages.
	public FENLAREXGladiatorHireWindow gladiatorHireWindow;
	public FENLAREXForgeWindow forgeWindow;
	public FENLAREXForgeMainItemWindow forgeMainItemWindow;
	public FENLAREXForgeItemForgedWindow forgeSecondaryItemWindow;
	public FENLAREXBuyHardWindow buyHardWindow;
	public ErrorMessageManager errorMessageManager;

	private void Awake()
	{
		Instance = this;
		forgeMainItemWindow.forgeWindow = forgeWindow;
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

	public void OpenGladiatorHireWindow(GladiatorResidence _residence)
	{
		gladiatorHireWindow.myBuilding = _residence;
		gladiatorHireWindow.Open();
	}

	public void OpenForgeWindow(Forge _forge)
	{
		forgeWindow.Open(_forge);
	}
}
