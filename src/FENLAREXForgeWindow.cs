using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The forge: the item to forge (picked in the main-item list), the items picked to melt into it (up
/// to four, in the pick window) and the button that forges when the cost is covered.
/// </summary>
public class FENLAREXForgeWindow : FENLAREXWindow
{
	public Forge forge;
	public RebornButton mainItemButton;
	public RebornButton pickItemsButton;
	public RebornButton forgeButton;

	public EquipableItemData mainItem;
	public List<EquipableItemData> forgedItems = new List<EquipableItemData>();

	public void Open(Forge _forge)
	{
		base.Open();
		forge = _forge;
		mainItem = null;
		forgedItems.Clear();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		mainItemButton.OnClickEvent += HandleOnPickMainItem;
		pickItemsButton.OnClickEvent += HandleOnPickItems;
		forgeButton.OnClickEvent += HandleOnForge;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		mainItemButton.OnClickEvent -= HandleOnPickMainItem;
		pickItemsButton.OnClickEvent -= HandleOnPickItems;
		forgeButton.OnClickEvent -= HandleOnForge;
	}

	public void SetMainItem(EquipableItemData _item)
	{
		mainItem = _item;
		forgedItems.Clear();
	}

	/// <summary>
	/// The items that the pick window hands back.
	/// </summary>
	public void SetForgedItems(List<EquipableItemData> _items)
	{
		forgedItems = new List<EquipableItemData>(_items);
	}

	private void HandleOnPickMainItem(GameObject _source)
	{
		CityHud.Instance.forgeMainItemWindow.Open(forge.GetItemListForForgeItems(true));
	}

	private void HandleOnPickItems(GameObject _source)
	{
		CityHud.Instance.forgeSecondaryItemWindow.CleanGrid();
		CityHud.Instance.forgeSecondaryItemWindow.Open(forge.GetItemListForForgeItems(false), this, mainItem);
	}

	private void HandleOnForge(GameObject _source)
	{
		if (mainItem == null || forgedItems.Count == 0)
			return;
		FENLAREXResourcesCollection[] cost = forge.GetCostToForgeWeapon(mainItem, forgedItems);
		if (!ResourcesCollection<ResourceTypes>.AllPositives(FENLAREXResourcesManager.Instance.GetResourcesDiff(cost)))
		{
			ErrorMessageManager.Instance.ShowError(RebornLocalization.Get("NOT_ENOUGH_RESOURCES"));
			return;
		}
		forge.ForgeWeapon(mainItem, forgedItems);
		forgedItems.Clear();
	}
}
