using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A resource's icon and a quantity of it, in red when the player does not have that much.
/// </summary>
public class FENLAREXResourceIconPair : MonoBehaviour
{
	public Image icon;
	public Text quantityText;

	public void Set(int _quantity, Sprite _sprite)
	{
		icon.sprite = _sprite;
		quantityText.text = _quantity.ToString();
	}

	public void SetWithQuantityCheck(FENLAREXResourcesCollection _collection, Sprite _sprite)
	{
		icon.sprite = _sprite;
		quantityText.text = _collection.quantity.ToString();
		quantityText.color = FENLAREXResourcesManager.Instance.GetResourcesDiff(_collection).quantity < 0 ? Color.red : Color.white;
	}
}
