using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar that shows how much the player has of one resource, with its icon.
/// </summary>
public class MerchantResourcesBarUpdate : MonoBehaviour
{
	public ResourceTypes type;
	public Image icon;
	public Text quantityText;

	/// <summary>
	/// Shows the bars of the given resources only (all of them without any given), up to date.
	/// </summary>
	public static void ShowOnly(MerchantResourcesBarUpdate[] _bars, ResourceTypes[] _types)
	{
		foreach (MerchantResourcesBarUpdate bar in _bars)
		{
			bar.gameObject.SetActive(_types == null || System.Array.IndexOf(_types, bar.type) >= 0);
			bar.UpdateResourceValues();
		}
	}

	public void UpdateResourceValues()
	{
		icon.sprite = FENLAREXResourcesManager.Instance.GetResourceIcon(type).sprite;
		quantityText.text = FENLAREXResourcesManager.Instance.GetResource(type).ToString();
	}
}
