/// <summary>
/// The forge's list to pick the item to forge.
/// </summary>
public class FENLAREXForgeMainItemWindow : FENLAREXWindow
{
	public FENLAREXForgeWindow forgeWindow;
	private FENLAREXForgedMainItem selected;

	public void OnSelectedItemClick(FENLAREXForgedMainItem _item, EquipableItemData _itemData)
	{
		if (selected != null)
			selected.DeselecItem();
		selected = _item;
		_item.SelectItem();
		forgeWindow.SetMainItem(_itemData);
	}
}
