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

	public void UpdateResourceValues()
	{
		icon.sprite = FENLAREXResourcesManager.Instance.GetResourceIcon(type).sprite;
		quantityText.text = FENLAREXResourcesManager.Instance.GetResource(type).ToString();
	}
}
