using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the forge's lists: an item and its forge level.
/// </summary>
public class FENLAREXForgeItemSlot : MonoBehaviour
{
	public EquipableItemData item;
	public Text levelText;

	public virtual void Initialize(EquipableItemData _item)
	{
		item = _item;
		levelText.text = _item.GetForgeLevel().ToString();
	}
}
