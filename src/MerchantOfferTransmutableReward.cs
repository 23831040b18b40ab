/*
 * Offer reward row that also changes its image sprite according to the reward's rarity.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MerchantOfferTransmutableReward : MerchantOfferRewards
{
    public List<Sprite> transmutationStoneImage = new List<Sprite>();

    public override void Initialize(OfferItems _item, string _description)
    {
        base.Initialize(_item, _description);
        // R2 to R5 map to transmutationStoneImage indices 0 to 3; R1 keeps the sprite already on
        // the image.
        switch (_item.rarity)
        {
            case Rarity.R2:
                rewardImage.sprite = transmutationStoneImage[0];
                break;
            case Rarity.R3:
                rewardImage.sprite = transmutationStoneImage[1];
                break;
            case Rarity.R4:
                rewardImage.sprite = transmutationStoneImage[2];
                break;
            case Rarity.R5:
                rewardImage.sprite = transmutationStoneImage[3];
                break;
        }
    }
}
