using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The forge's list to pick the item to forge: a row an item, made from the template each time the
/// list opens (so each row is initialised once).
/// </summary>
public class FENLAREXForgeMainItemWindow : FENLAREXWindow
{
	public FENLAREXForgeWindow forgeWindow;
	public FENLAREXForgedMainItem template;
	private FENLAREXForgedMainItem selected;
	private List<GameObject> rows = new List<GameObject>();

	public void Open(List<EquipableItemData> _items)
	{
		base.Open();
		foreach (GameObject row in rows)
			Destroy(row);
		rows.Clear();
		selected = null;
		template.gameObject.SetActive(true);
		foreach (EquipableItemData item in _items)
		{
			FENLAREXForgedMainItem row = Instantiate(template);
			row.transform.SetParent(template.transform.parent, false);
			row.Initialize(item, this);
			rows.Add(row.gameObject);
		}
		template.gameObject.SetActive(false);
	}

	public void OnSelectedItemClick(FENLAREXForgedMainItem _item, EquipableItemData _itemData)
	{
		if (selected != null)
			selected.DeselecItem();
		selected = _item;
		_item.SelectItem();
		forgeWindow.SetMainItem(_itemData);
	}
}
