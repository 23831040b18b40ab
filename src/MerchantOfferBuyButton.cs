/*
 * Shop item button that hides its own object on Awake, until other code reactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class MerchantOfferBuyButton : BravoShopItemButton
{
    public void Awake()
    {
        this.gameObject.SetActive(false);
    }
}
