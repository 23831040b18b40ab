using UnityEngine;
using UnityEngine.UI;

public class SeasonEventMerchantWindowWeapons : MonoBehaviour
{
    private const string THUMBNAIL_NAME = "DEFAULT_PORTRAIT";

    public void Initialize(string _path)
    {
        var itemData = new EquipableItemData(_path);
        FENLAREXEquipableItemManager.Instance.CreateItemAsync(itemData, (EquipableItem obj) =>
        {
            if (this == null)
            {
                if (obj != null)
                    Destroy(obj.gameObject);
                return;
            }

            // A null item has nothing to snapshot or destroy.
            if (obj == null)
            {
                return;
            }

            // Items created for a hidden entry are destroyed instead of being left in the scene.
            if (!gameObject.activeSelf)
            {
                Destroy(obj.gameObject);
                return;
            }

            GetComponent<Thumbnail>().TakeSnapshot(obj.name, obj.gameObject, THUMBNAIL_NAME);
        });
    }

    public void OnDestroy()
    {
        StopAllCoroutines();
    }
}
