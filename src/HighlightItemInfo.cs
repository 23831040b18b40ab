/*
 * Shows one chest reward as a highlighted tile. Init stores the reward, writes its quantity and
 * dispatches on the reward type to a template method, which fills either the 3D thumbnail or the
 * flat icon image. The consumable and equipable templates build the item through their managers
 * asynchronously and snapshot it into the thumbnail when the callback fires. The statue template
 * snapshots a model at once. Those three also tint the rarity image and frame, using the reward's
 * own rarity or, when it is NONE, one derived from the item itself, while the resource templates
 * hide the thumbnail and swap in a resource icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightItemInfo : MonoBehaviour
{
    public Thumbnail itemThumbnail;
    public Image itemSprite;
    public Text quantityText;
    public Image rarityImage;
    public Image rarityFrameImage;

    /// <summary>
    /// Set by Init and read by every template method, so a template method called before Init meets
    /// a null reward.
    /// </summary>
    protected OnlineChestRewardItemInfo currentItemInfo;

    public virtual void Init(OnlineChestRewardItemInfo _itemInfo)
    {
        currentItemInfo = _itemInfo;

        // The quantity label is optional; without it only the visuals are configured. Example: a
        // quantityOrRolls of 3 shows x3.
        if (quantityText != null)
        {
            quantityText.text = "x" + currentItemInfo.item.quantityOrRolls;
        }

        this.ConfigureTemplate(currentItemInfo.Type);
    }

    /// <summary>
    /// Only CONSUMABLE, STATUE, FIXEDEQUIPABLE and HARDCOIN have a branch here; any other type
    /// leaves the tile as the prefab set it, apart from the quantity text.
    /// </summary>
    public virtual void ConfigureTemplate(OnlineRewardType _type)
    {
        switch (_type)
        {
            case OnlineRewardType.CONSUMABLE:
                this.ConsumableTemplateConfiguration();
                break;
            case OnlineRewardType.STATUE:
                this.StatueTemplateConfiguration();
                break;
            case OnlineRewardType.FIXEDEQUIPABLE:
                this.EquipableTemplateConfiguration();
                break;
            case OnlineRewardType.HARDCOIN:
                this.HardCoinsTemplateConfiguration();
                break;
        }
    }

    public virtual void ConsumableTemplateConfiguration()
    {
        // The item path is wrapped in a data object that the manager uses to build the item; the
        // same object's objPath later names the 3D snapshot.
        ConsumableItemData _consumableData = new ConsumableItemData(currentItemInfo.item.itemOrPath);
        this.itemSprite.gameObject.SetActive(false);

        Rarity rarity = Rarity.NONE;

        // NONE on the reward means no rarity was given, so the rarity is read from the
        // consumable's prefab; otherwise the reward's own value wins.
        if (currentItemInfo.item.rarity == Rarity.NONE)
        {
            rarity = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableItemPrefab>(currentItemInfo.item.itemOrPath).GetRarity();
        }
        else
        {
            rarity = currentItemInfo.item.rarity;
        }

        // The rarity image and the frame are both optional and get the same colour from the
        // equipable manager's rarity palette, which also serves consumables here.
        if (rarityImage != null)
        {
            rarityImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }

        if (rarityFrameImage != null)
        {
            rarityFrameImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }

        // The item is built asynchronously, so the thumbnail fills in after this method returns; a
        // null result leaves the thumbnail as it was.
        FENLAREXConsumableItemManager.Instance.CreateItemAsync(
        _consumableData,
        (consumableObj) =>
           {
               if (consumableObj == null)
                   return;

               // A 2D item is reduced to its sprite's texture and the spawned object is destroyed,
               // since only the image is kept; a 3D item is handed to the thumbnail as a live
               // object and snapshotted under its path plus _Inventory.
               if (consumableObj.itemPrefab.GetConsumableItemDefinition().is2D)
               {
                   itemThumbnail.TakeSnapshot(consumableObj.GetComponent<SpriteRenderer>().sprite.texture, 1);
                   Destroy(consumableObj.gameObject);
               }
               else
               {
                   itemThumbnail.TakeSnapshot(_consumableData.objPath + "_Inventory", consumableObj.gameObject, "DEFAULT", false,
                                              default(Vector2), false);
               }
           }, true, string.Empty);
    }

    public virtual void StatueTemplateConfiguration()
    {
        // The statue asset is loaded from Resources by the reward's path and its model is
        // snapshotted right away, so unlike the other 3D templates this one completes
        // synchronously.
        StatueSO statueData = Resources.Load<StatueSO>(currentItemInfo.item.itemOrPath);
        this.itemSprite.gameObject.SetActive(false);

        itemThumbnail.TakeSnapshot(statueData.id, statueData.InstantiateModel(), "STATUE", false, default(Vector2), false);
        Rarity rarity = Rarity.NONE;

        // With no given rarity, the tier is taken from substrings of the statue id, checked in the
        // order Gold, Silver, Marble, Wood. An id containing Silver gives R4, and an id matching
        // none stays NONE. The first match wins, so an id holding both Gold and Wood gives R5.
        if (currentItemInfo.item.rarity == Rarity.NONE)
        {
            if (statueData.id.Contains("Gold"))
            {
                rarity = Rarity.R5;
            }
            else if (statueData.id.Contains("Silver"))
            {
                rarity = Rarity.R4;
            }
            else if (statueData.id.Contains("Marble"))
            {
                rarity = Rarity.R3;
            }
            else if (statueData.id.Contains("Wood"))
            {
                rarity = Rarity.R2;
            }
        }
        else
        {
            rarity = currentItemInfo.item.rarity;
        }

        if (rarityImage != null)
        {
            rarityImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }

        if (rarityFrameImage != null)
        {
            rarityFrameImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }
    }

    public virtual void EquipableTemplateConfiguration()
    {
        EquipableItemData equipableItem = new EquipableItemData(currentItemInfo.item.itemOrPath);
        this.itemSprite.gameObject.SetActive(false);

        // Snapshotting starts here, but the rarity below is worked out without waiting for the
        // callback, so the tint is applied independently of the thumbnail.
        FENLAREXEquipableItemManager.Instance.CreateItemAsync(
        equipableItem,
        (equipableObj) =>
           {
               if (equipableObj == null)
                   return;

               if (equipableObj.itemPrefab.equipmentInfo.is2D)
               {
                   itemThumbnail.TakeSnapshot(equipableObj.GetComponent<SpriteRenderer>().sprite.texture, 1);
                   Destroy(equipableObj.gameObject);
               }
               else
               {
                   itemThumbnail.TakeSnapshot(equipableItem.objPath + "_Inventory", equipableObj.gameObject, "DEFAULT", false,
                                              default(Vector2), false);
               }
           }, true, string.Empty);

        Rarity rarity = Rarity.NONE;

        if (currentItemInfo.item.rarity == Rarity.NONE)
        {
            // Without a given rarity, the tier comes from the prefab data looked up by the item's
            // path.
            rarity = FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(equipableItem.objPath).GetRarity();
        }
        else
        {
            rarity = currentItemInfo.item.rarity;
        }

        if (rarityImage != null)
        {
            rarityImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }

        if (rarityFrameImage != null)
        {
            rarityFrameImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(rarity);
        }
    }

    /// <summary>
    /// Maps the reward rarity to the transmutation stone of the same tier; R1, NONE or any other
    /// value falls through to the R1 stone. Example: rarity R3 gives FORGE_TRANSMUTATION_STONE_R3.
    /// </summary>
    public virtual void TransmutableTemplateConfiguration()
    {
        ResourceTypes forgeResourceType = ResourceTypes.FORGE_TRANSMUTATION_STONE_R1;

        if (currentItemInfo.item.rarity == Rarity.R2)
        {
            forgeResourceType = ResourceTypes.FORGE_TRANSMUTATION_STONE_R2;
        }
        else if (currentItemInfo.item.rarity == Rarity.R3)
        {
            forgeResourceType = ResourceTypes.FORGE_TRANSMUTATION_STONE_R3;
        }
        else if (currentItemInfo.item.rarity == Rarity.R4)
        {
            forgeResourceType = ResourceTypes.FORGE_TRANSMUTATION_STONE_R4;
        }
        else if (currentItemInfo.item.rarity == Rarity.R5)
        {
            forgeResourceType = ResourceTypes.FORGE_TRANSMUTATION_STONE_R5;
        }

        // Resource templates show a flat icon, so the 3D thumbnail is hidden and the icon goes on
        // overrideSprite, leaving the Image's own sprite unchanged.
        this.itemThumbnail.gameObject.SetActive(false);
        this.itemSprite.overrideSprite = FENLAREXResourcesManager.Instance.GetResourceIcon(forgeResourceType).sprite;
    }

    public virtual void ForgeStoneTemplateConfiguration()
    {
        this.itemThumbnail.gameObject.SetActive(false);
        this.itemSprite.overrideSprite = FENLAREXResourcesManager.Instance.GetResourceIcon(ResourceTypes.FORGESTONE).sprite;
    }

    public virtual void HardCoinsTemplateConfiguration()
    {
        this.itemThumbnail.gameObject.SetActive(false);
        this.itemSprite.overrideSprite = FENLAREXResourcesManager.Instance.GetResourceIcon(ResourceTypes.HARD_COIN).sprite;
    }
}
/// <summary>
/// Serializable pair of a chest reward entry and the reward type that selects its template in
/// HighlightItemInfo.
/// </summary>
[System.Serializable]
public class OnlineChestRewardItemInfo
{
    public ChestReward.ItemOrLootTable item;
    public OnlineRewardType Type;
}
