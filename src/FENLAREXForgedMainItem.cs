/*
 * A cell for choosing the main forge item. Initialize fills the slot and routes button clicks to
 * the owning window with this cell and its item. SelectItem and DeselecItem toggle the highlight
 * effect, and OnDrestroy removes the click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXForgedMainItem : FENLAREXForgeItemSlot
{
    public GameObject selectedEffect;
    public RebornButton btn;
    FENLAREXForgeMainItemWindow window;

    public void Initialize(EquipableItemData _item, FENLAREXForgeMainItemWindow _window)
    {
        base.Initialize(_item);
        btn.OnClickEvent += OnClickItem;
        window = _window;
    }

    public void OnClickItem(GameObject _source)
    {
        window.OnSelectedItemClick(this, item);
    }

    public void SelectItem()
    {
        selectedEffect.SetActive(true);
    }

    public void DeselecItem()
    {
        selectedEffect.SetActive(false);
    }

    public void OnDrestroy()
    {
        btn.OnClickEvent -= OnClickItem;
    }
    
}
