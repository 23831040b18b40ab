/*
 * Fills one reward preview from a reward entry. It loads the consumable's prefab through the item
 * manager, starts an asynchronous build whose result is snapshotted into the thumbnail, then sets
 * the quantity, rarity stars, type icons and value text. Boosters and plain consumables take
 * separate branches: boosters show the time section with a duration, and plain consumables hide
 * it. The thumbnail can appear after Initialize returns, because the snapshot runs in a callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Preview of a single consumable reward: thumbnail, quantity, rarity stars and effect value.
/// </summary>
public class GameOfferColumnFeaturedItem : MonoBehaviour {
    
    [SerializeField]
    private Thumbnail itemThumbnail;

    [SerializeField]
    public Image[] rarityStars;

    [SerializeField]
    public Color starColorOn;

    [SerializeField]
    private Color starColorOff;

    [SerializeField]
    public Color healthColor;

    [SerializeField]
    public Color xpColor;

    [SerializeField]
    private Sprite boosterSprite;

    [SerializeField]
    private Sprite consumableSprite;

    [SerializeField]
    private Sprite healingSprite;

    [SerializeField]
    private Sprite xpSprite;

    [SerializeField]
    private Sprite trainingSprite;

    [SerializeField]
    private Image itemTypeImage;

    [SerializeField]
    private Image consumableTypeImage;

    [SerializeField]
    private Text itemQuantityText;

    [SerializeField]
    private Text boosterDuration;

    [SerializeField]
    private Text itemValueText;

    [SerializeField]
    private GameObject TimeSection;

    /// <summary>
    /// Each branch sets only some of the view's fields. For example, the TRAINING cases hide the
    /// value text without changing its color, so a reused component keeps values from its previous
    /// reward wherever a case leaves them unset.
    /// </summary>
    public void Initialize(ChestReward.ItemOrLootTable _item) {
        ConsumableItemData consumableData = new ConsumableItemData(_item.itemOrPath);
        // The prefab found here supplies the rarity and the booster check; each branch then
        // fetches the prefab again through the typed getter.
        ConsumableItemPrefab consumableItemPrefab = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(consumableData.objPath);

        Rarity rarity = consumableItemPrefab.GetConsumableItemDefinition().rarity;
        // The snapshot starts before the rest of the display is filled in, and it completes later
        // inside the build callback.
        this.TakeSnaptshot(consumableData, itemThumbnail);
        // A quantity of 3 is shown as "x3".
        this.itemQuantityText.text = string.Format("x{0}",_item.quantityOrRolls.ToString()) ;
        // First sets every star off, then sets the first rarity+1 stars on; with rarity value 2,
        // stars 0 to 2 end up on.
        for(int i=0; i < rarityStars.Length; i++) {
            this.rarityStars[i].color = this.starColorOff;
        }
        // GetHashCode of an enum gives its underlying value; a value at or above the star count
        // throws an index error.
        for(int i = 0; i < rarity.GetHashCode() + 1; i++) {
            this.rarityStars[i].color = this.starColorOn;
        }
        if(consumableItemPrefab.GetConsumableItemDefinition().IsBooster()) {
            // The typed booster prefab is needed for duration, boosterType and GetFormattedValue,
            // which the plain definition used above does not expose here.
            ConsumableBoosterPrefab consumableItemPrefabBooster = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableBoosterPrefab>(consumableData.objPath);
            this.itemTypeImage.sprite = this.boosterSprite;
            TimeSection.SetActive(true);
            // A duration of 2 is shown as "2H".
            this.boosterDuration.text = string.Format("{0}H", consumableItemPrefabBooster.consumableDef.duration.ToString());
            // A boosterType outside these three cases leaves the type sprite, text color and text
            // visibility as they were.
            switch(consumableItemPrefabBooster.consumableDef.boosterType) {
                case BoosterType.HEALING:
                    this.consumableTypeImage.sprite = healingSprite;
                    this.itemValueText.color = this.healthColor;
                    this.itemValueText.gameObject.SetActive(true);
                    break;
                case BoosterType.TRAINING:
                    this.consumableTypeImage.sprite = trainingSprite;
                    this.itemValueText.gameObject.SetActive(false);
                    break;
                case BoosterType.XP:
                    this.consumableTypeImage.sprite = xpSprite;
                    this.itemValueText.color = this.xpColor;
                    this.itemValueText.gameObject.SetActive(true);

                    break;
            }
            // This runs after the switch, so the text is also set for TRAINING, where it stays
            // hidden.
            this.itemValueText.text = consumableItemPrefabBooster.consumableDef.GetFormattedValue();
        } else {
            ConsumableItemPrefab consumableItemPrefabConsumable = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableItemPrefab>(consumableData.objPath);
            // A type outside these three cases changes neither the type sprite nor the value text,
            // so both keep earlier contents.
            switch(consumableItemPrefabConsumable.GetConsumableItemDefinition().type) {
                case ConsumableType.HEALING:
                    this.consumableTypeImage.sprite = healingSprite;
                    this.itemValueText.color = this.healthColor;
                    this.itemValueText.gameObject.SetActive(true);
                    // Healing values are fractions; 0.25 is shown as "25 %".
                    this.itemValueText.text = string.Format("{0} %", (consumableItemPrefabConsumable.GetConsumableItemDefinition().value * 100f).ToString()) ;
                    break;
                case ConsumableType.TRAINING:
                    this.consumableTypeImage.sprite = trainingSprite;
                    this.itemValueText.gameObject.SetActive(false);
                    break;
                case ConsumableType.XP:
                    this.consumableTypeImage.sprite = xpSprite;
                    this.itemValueText.color = this.xpColor;
                    this.itemValueText.gameObject.SetActive(true);
                    // XP uses the same ×100 scaling but shows no percent sign.
                    this.itemValueText.text = string.Format("{0}", (consumableItemPrefabConsumable.GetConsumableItemDefinition().value * 100f).ToString()) ;

                    break;
            }
            // Both plain-consumable paths share this icon, and it is set after the switch whatever
            // the type.
            this.itemTypeImage.sprite = consumableSprite;
            TimeSection.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the item asynchronously and snapshots it into the thumbnail; nothing happens if the
    /// build yields null.
    /// </summary>
    private void TakeSnaptshot(ConsumableItemData _item, Thumbnail _thumbail) {
        SmartCoroutine co = FENLAREXConsumableItemManager.Instance.CreateItemAsync(_item,
            (item) => {
                // A null build result leaves the thumbnail untouched, with no error raised.
                if(item == null) {
                    return;
                }
                // The thumbnail manager is set up lazily, because the pixel-size conversion below
                // needs its HUD camera.
                if(ThumbnailManager.Instance.hudCamera == null) {
                    ThumbnailManager.Instance.Initialize();
                }
                // Converting the thumbnail's rect to pixels lets the snapshot match the on-screen
                // icon size.
                Vector2 iconSize = ObjectRenderer.GetRectTransformSizeInPixels(ThumbnailManager.Instance.hudCamera, _thumbail.GetComponent<RectTransform>());

                // The snapshot is keyed by the item path plus "_Inventory", so equal items share
                // one key.
                _thumbail.TakeSnapshot(_item.objPath + "_Inventory", item.gameObject, "DEFAULT", false, iconSize);
            },
            true
        );
    }
}
