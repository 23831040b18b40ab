/*
 * Shows one weapon preview: builds the item from its path asynchronously and snapshots it into the
 * Thumbnail component on the same object. The callback destroys the item when this card was
 * destroyed or is inactive, and ignores a failed creation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonEventMerchantWindowWeapons : MonoBehaviour
{
    private const string THUMBNAIL_NAME = "DEFAULT_PORTRAIT";

    public void Initialize(string _path)
    {
        var itemData = new EquipableItemData(_path);
        FENLAREXEquipableItemManager.Instance.CreateItemAsync(itemData, (EquipableItem _item) =>
        {
            if (this == null)
            {
                if (_item != null)
                    Destroy(_item.gameObject);
                return;
            }

            if (_item == null)
            {
                return;
            }

            if (!gameObject.activeSelf)
            {
                Destroy(_item.gameObject);
                return;
            }

            GetComponent<Thumbnail>().TakeSnapshot(_item.name, _item.gameObject, THUMBNAIL_NAME);
        });
    }

    public void OnDestroy()
    {
        StopAllCoroutines();
    }
}
