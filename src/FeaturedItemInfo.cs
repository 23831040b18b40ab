/*
 * Extends the highlight reward card with rarity stars and a consumable detail panel, which are
 * filled when the item is a consumable. Init hides the feature image first, so it becomes visible
 * only through ConsumableTemplateConfiguration. The statue, equipable and hard-coin overrides add
 * nothing to the base behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeaturedItemInfo : HighlightItemInfo
{
    public Image[] rarityStars;
    public Color starColor;

    [Header("CONSUMABLE SECTION")]
    public Image ConsumableFeatureImage;
    public Sprite boosterSprite;
    public Sprite consumableSprite;
    public Image consumableTypeImage;
    public Text consumableAmountText;

    public GameObject TypeSection;

    public Text consumableTimeText;
    public GameObject TimeSection;

    public override void Init(OnlineChestRewardItemInfo _itemInfo)
    {
        // Stored before base.Init so that the configuration overrides can read the item.
        currentItemInfo = _itemInfo;
        ConsumableFeatureImage.gameObject.SetActive(false);
        base.Init(_itemInfo);
    }

    public override void ConsumableTemplateConfiguration()
    {
        base.ConsumableTemplateConfiguration();
        ConsumableItemPrefab consumableItem = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableItemPrefab>(currentItemInfo.item.itemOrPath);
        // Rarity falls back to the consumable prefab's own rarity when the reward item leaves it
        // as NONE.
        if (currentItemInfo.item.rarity == Rarity.NONE)
        {
            SetRarityStars(consumableItem.GetRarity());
        } else
        {
            SetRarityStars(currentItemInfo.item.rarity);
        }

        ConsumableFeatureImage.gameObject.SetActive(true);

        // Boosters also show their duration with an h suffix along with the type section; other
        // consumables hide both the time and type sections.
        if(consumableItem.GetConsumableItemDefinition().type == ConsumableType.BOOSTER)
        {
            ConsumableBoosterPrefab boosterItem = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableBoosterPrefab>(currentItemInfo.item.itemOrPath);
            TimeSection.SetActive(true);
            TypeSection.SetActive(true);
            consumableTimeText.text = boosterItem.GetBoosterItemDefinition().GetFormmatedDuration() + "h";
            ConsumableFeatureImage.overrideSprite = boosterSprite;
        } else {
            ConsumableFeatureImage.overrideSprite = consumableSprite;
            TimeSection.SetActive(false);
            TypeSection.SetActive(false);
        }
        consumableAmountText.text = consumableItem.GetConsumableItemDefinition().GetFormattedValue();
        consumableTypeImage.overrideSprite = consumableItem.consumableIcon;
    }

    public override void StatueTemplateConfiguration()
    {
        base.StatueTemplateConfiguration();
    }

    public override void EquipableTemplateConfiguration()
    {
        base.EquipableTemplateConfiguration();
    }

    public override void HardCoinsTemplateConfiguration()
    {
        base.HardCoinsTemplateConfiguration();

    }

    public void SetRarityStars(Rarity _rarity)
    {
        // Colors the first (int)rarity + 1 stars, so the enum's first value lights one star and a
        // value of 3 lights four; rarityStars needs at least that many entries or the indexing
        // throws.
        int amountOfStars = (int)_rarity + 1;

        for (int a = 0; a < amountOfStars; a ++)
        {
            rarityStars[a].color = starColor;
        }
    }
}
