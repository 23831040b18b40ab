/*
 * A selectable cell in the forge item grid. Initialize fills the slot, sends button clicks to the
 * owning window with this cell and its item, and greys the cell out when it may not be picked.
 * OnDestroy removes the click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXForgeItemForged : FENLAREXForgeItemSlot {

    public RebornButton btn;
    public GameObject selected; 
    public Text selectedText;
    public GameObject notSelectable;
    public FENLAREXForgeItemForgedWindow window;

	public void Initialize(EquipableItemData _item, FENLAREXForgeItemForgedWindow _window, bool _isSelectable)
    {
        base.Initialize(_item);

        item = _item;
        btn.OnClickEvent += OnClickItem;

        window = _window;

        // Selectable cells keep their prefab state, since nothing here turns notSelectable on or
        // the button back on.
        if (!_isSelectable)
        {
            notSelectable.SetActive(true);
            btn.interactable = false;
        }
    }

    public void OnClickItem(GameObject _source)
    {
        window.OnSelectedItemClick(this, item);
    }

    public void OnDestroy()
    {
        btn.OnClickEvent -= OnClickItem;
    }


}
