/*
 * Shows a summary line for a randomly rolled reward: a type icon, a localized name and a quantity.
 * Init writes the count, then ConfigureItem chooses the icon and text from the reward type and,
 * for stones, items and statues, from the rarity. All icons come from sprites assigned on the
 * component and are swapped in through overrideSprite. Each branch writes only when its condition
 * matches, so an unmatched type or rarity leaves the Image and Text holding their earlier values.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomItemInfo : MonoBehaviour
{
    /// <summary>
    /// The single Image that every branch writes through overrideSprite; only the EQUIPABLE branch
    /// also tints it.
    /// </summary>
    public Image  typeSprite;
    public Text   quantityText;
    public Text   itemText;
    /// <summary>
    /// Sprites assigned on the component, one per reward kind or tier; ConfigureItem only picks
    /// among them and never loads any itself.
    /// </summary>
    public Sprite comsumableSprite;
    public Sprite hardCoinsSprite;
    public Sprite forgeStoneSprite;
    public Sprite r1TransmutableSprite;
    public Sprite r2TransmutableSprite;
    public Sprite r3TransmutableSprite;
    public Sprite r4TransmutableSprite;
    public Sprite r5TransmutableSprite;
    public Sprite itemRaritySprite;
    public Sprite woodStatueSprite;
    public Sprite marbleStatueSprite;
    public Sprite silverStatueSprite;
    public Sprite goldStatueSprite;

    public void Init(int amount, OnlineRewardType _type, Rarity _rarity)
    {
        // Example: an amount of 5 shows x5. quantityText must be assigned, as it is not
        // null-checked.
        this.quantityText.text = "x" + amount;

        this.ConfigureItem(_type, _rarity);
    }

    public void ConfigureItem(OnlineRewardType _type, Rarity _rarity)
    {
        // Types without a case here, such as FIXEDEQUIPABLE, change neither the icon nor the text.
        switch (_type)
        {
            case OnlineRewardType.CONSUMABLE:
                this.typeSprite.overrideSprite = this.comsumableSprite;
                this.itemText.text             = RebornLocalization.Get("_CONSUMABLE_NAME");
                break;
            case OnlineRewardType.TRANSMUTABLE:
                // The name is the same for every tier and only the icon depends on rarity, so a
                // rarity of NONE sets the name but keeps whatever icon was already shown.
                this.itemText.text = RebornLocalization.Get("_FORGE_TRANSMUTATION_STONE");

                if (_rarity == Rarity.R1)
                {
                    this.typeSprite.overrideSprite = this.r1TransmutableSprite;
                }

                if (_rarity == Rarity.R2)
                {
                    this.typeSprite.overrideSprite = this.r2TransmutableSprite;
                }

                if (_rarity == Rarity.R3)
                {
                    this.typeSprite.overrideSprite = this.r3TransmutableSprite;
                }

                if (_rarity == Rarity.R4)
                {
                    this.typeSprite.overrideSprite = this.r4TransmutableSprite;
                }

                if (_rarity == Rarity.R5)
                {
                    this.typeSprite.overrideSprite = this.r5TransmutableSprite;
                }

                break;
            case OnlineRewardType.FORGESTONE:
                this.typeSprite.overrideSprite = this.forgeStoneSprite;
                this.itemText.text             = RebornLocalization.Get("_FORGESTONE");
                break;
            case OnlineRewardType.HARDCOIN:
                this.typeSprite.overrideSprite = this.hardCoinsSprite;
                // Rotate is relative to the current rotation, so the icon turns another -15
                // degrees about z each time this branch runs on the same instance.
                this.typeSprite.rectTransform.Rotate(new Vector3(0, 0, -15));
                this.itemText.text = RebornLocalization.Get("_HARD_COINS");
                break;
            case OnlineRewardType.EQUIPABLE:
                // Every tier uses one shared rarity sprite and tells tiers apart by a colour from
                // the equipable manager. The colour is set only in this branch, so other branches
                // keep any tint already on the Image.
                if (_rarity == Rarity.R1)
                {
                    this.typeSprite.overrideSprite = this.itemRaritySprite;
                    this.typeSprite.color          = FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R1);
                    this.itemText.text             = RebornLocalization.Get("_ITEMS");
                }

                if (_rarity == Rarity.R2)
                {
                    this.typeSprite.overrideSprite = this.itemRaritySprite;
                    this.typeSprite.color          = FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R2);
                    this.itemText.text             = RebornLocalization.Get("_ITEMS");
                }

                if (_rarity == Rarity.R3)
                {
                    this.typeSprite.overrideSprite = this.itemRaritySprite;
                    this.typeSprite.color          = FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R3);
                    this.itemText.text             = RebornLocalization.Get("_ITEMS");
                }

                if (_rarity == Rarity.R4)
                {
                    this.typeSprite.overrideSprite = this.itemRaritySprite;
                    this.typeSprite.color          = FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R4);
                    this.itemText.text             = RebornLocalization.Get("_ITEMS");
                }

                if (_rarity == Rarity.R5)
                {
                    this.typeSprite.overrideSprite = this.itemRaritySprite;
                    this.typeSprite.color          = FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R5);
                    this.itemText.text             = RebornLocalization.Get("_ITEMS");
                }

                break;
            case OnlineRewardType.STATUE:
                // Statue tiers run from R2 wood to R5 gold, matching the rarities
                // HighlightItemInfo derives from statue ids; R1 or NONE leaves the icon and text
                // unchanged.
                if (_rarity == Rarity.R2)
                {
                    this.typeSprite.overrideSprite = this.woodStatueSprite;
                    this.itemText.text             = RebornLocalization.Get("_WOOD_STATUE");
                }

                if (_rarity == Rarity.R3)
                {
                    this.typeSprite.overrideSprite = this.marbleStatueSprite;
                    this.itemText.text             = RebornLocalization.Get("_MARBLE_STATUE");
                }

                if (_rarity == Rarity.R4)
                {
                    this.typeSprite.overrideSprite = this.silverStatueSprite;
                    this.itemText.text             = RebornLocalization.Get("_SILVER_STATUE");
                }

                if (_rarity == Rarity.R5)
                {
                    this.typeSprite.overrideSprite = this.goldStatueSprite;
                    this.itemText.text             = RebornLocalization.Get("_GOLD_STATUE");
                }

                break;
        }
    }
}
