/*
 * A scroller entry that shows one offer item's thumbnail. When the scroller gives it a new index,
 * it asks its optional manager to render the item at that index into itemThumbnail. SetManager
 * must be called for that to happen.
 */
using JetBrains.Annotations;
using Reborn;
using UnityEngine;
using UnityEngine.UI;

public class FeaturedSpecialItemInfo : UIScrollerItem {

    public Thumbnail itemThumbnail;

    [CanBeNull] public GameOfferItemsScroll manager;
    
    public void SetManager(GameOfferItemsScroll _manager) {
        manager = _manager;
    }

    public override void Setup() {
        base.Setup();
        ConfigureTemplate();
    }

    protected override void OnIndexChanged(int index) {
        base.OnIndexChanged(index);
        
        // The request is skipped when no manager is set or when the manager's GameObject is
        // inactive in the hierarchy, so a hidden scroll never asks for snapshots.
        if (manager != null && manager.gameObject.activeInHierarchy) {
            manager.TakeSnaptshot(manager.GetItemDataByIndex(index), itemThumbnail);
        }
    }

    public virtual void ConfigureTemplate() {
        
    }
    
    private void TakeSnaptshot(EquipableItemData _item, Thumbnail _thumbail) {
        SmartCoroutine co = FENLAREXEquipableItemManager.Instance.CreateItemAsync(_item,
            (item) => {
                if(item == null) {
                    return;
                }

                if(ThumbnailManager.Instance.hudCamera == null) {
                    ThumbnailManager.Instance.Initialize();
                }
                // The snapshot size is the thumbnail RectTransform's size in pixels as seen by the
                // HUD camera, which is initialised on demand just before this.
                Vector2 iconSize = ObjectRenderer.GetRectTransformSizeInPixels(ThumbnailManager.Instance.hudCamera, _thumbail.GetComponent<RectTransform>());

                _thumbail.TakeSnapshot(_item.objPath + "_Inventory", item.gameObject, "DEFAULT", false, iconSize);
            }, 
            true);
    }
}
