/*
 * Shows one offer reward row: a count text, a colour for the rarity, and a description key built
 * from a prefix plus the key for that rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class MerchantOfferRewards : MonoBehaviour
{
    //------------------------------------------------------------
    // members    
    public Text numberOfItems;
    public CustomLocalization description;
    public Image rewardImage;
    public string r5Key;
    public string r4Key;
    public string r3Key;
    public string r2Key;
    public string r1Key;

    /// <summary>
    /// Example: the prefix "_ITEMS" with R3 gives "_ITEMS" followed by r3Key. A rarity outside R1
    /// to R5 leaves only the prefix, and statue rows pass an empty prefix, so their key is the
    /// rarity key alone.
    /// </summary>
    public virtual void Initialize(OfferItems _item, string _description)
    {
        numberOfItems.text = string.Format("x {0}", _item.numberOfItems);
        rewardImage.color = FENLAREXEquipableItemManager.Instance.GetColorForRarity(_item.rarity);
        switch (_item.rarity)
        {
            case Rarity.R1:
                _description = string.Format("{0}{1}", _description, r1Key);
                break;
            case Rarity.R2:
                _description = string.Format("{0}{1}", _description, r2Key);
                break;
            case Rarity.R3:
                _description = string.Format("{0}{1}", _description, r3Key);
                break;
            case Rarity.R4:
                _description = string.Format("{0}{1}", _description, r4Key);
                break;
            case Rarity.R5:
                _description = string.Format("{0}{1}", _description, r5Key);
                break;
        }
        description.SetKey(_description);
    }
}
