using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The combat scene's HUD. In AR the overlay's back button is the surrender button, so the HUD's
/// own is hidden.
/// </summary>
public class NewCombatHud : MonoBehaviour
{
	public SurrenderButton surrenderButton;

	public void StartCombat(bool _arMode)
	{
		surrenderButton.gameObject.SetActive(!_arMode);
		CombatManager.Instance.StartCombat();
	}

	// The player's hard coins, refreshed when a purchase credits them during the combat.
	public Text hardCoinsText;

	public void UpdateHardCoins()
	{
		hardCoinsText.text = FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.HARD_COIN).ToString();
	}
}
