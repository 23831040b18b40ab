using System;
using System.Collections.Generic;

/// <summary>
/// A store of items in slots; an empty slot holds null.
/// </summary>
[Serializable]
public class ItemInventory
{
	public List<EquipableItemData> standardInventory = new List<EquipableItemData>();

	/// <summary>
	/// The items held, in a list of their own.
	/// </summary>
	public List<EquipableItemData> GetAllItems()
	{
		return standardInventory.FindAll(_item => _item != null);
	}

	/// <summary>
	/// Empties the item's slot, or with _removeSlot takes the slot away too.
	/// </summary>
	public void RemoveItem(EquipableItemData _item, bool _removeSlot)
	{
		int slot = standardInventory.IndexOf(_item);
		if (slot < 0)
			return;
		if (_removeSlot)
			standardInventory.RemoveAt(slot);
		else
			standardInventory[slot] = null;
	}
}
