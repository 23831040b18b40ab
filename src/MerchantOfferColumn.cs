/*
 * Fills one merchant offer column from a ShopOffer: the rewards registry, the chest thumbnail, the
 * reward rows, the buy button's shop item and an expiry countdown updated once per second.
 * Initialize subscribes to the shop's purchase-success event and Close unsubscribes, so the two
 * calls must be paired. When the purchase of this column's shop item succeeds, OnPurchaseFinish
 * disables the offer, closes the merchant window and opens the rewards window with the registry
 * that CreateReward built. When the countdown runs out, the listed objects are hidden and the
 * offers are rechecked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Base.Loot.System.NS_LootSystem.NS_Components;


public class MerchantOfferColumn : MonoBehaviour
{
    public delegate void PurchaseOffer();
    //------------------------------------------------------------
    // Events
    public event PurchaseOffer OnOfferPurchase;

    //------------------------------------------------------------
    // members
    public string chestModelPath;
    /// <summary>
    /// Candidates for the buy button; SetInAppShopItem picks the first one whose inGameItemName
    /// matches the offer's in-app id.
    /// </summary>
    public List<BravoShopItem> shopItems = new List<BravoShopItem>();
    public Thumbnail chestThumbnail;
    /// <summary>
    /// Row prefabs cloned into scrollcontent, one clone for each reward entry of that kind.
    /// </summary>
    public MerchantOfferRewards statueReward;
    public MerchantOfferRewards itemReward;
    public MerchantOfferRewards forgeStoneReward;
    public MerchantOfferTransmutableReward transmutableReward;
    public Text hardCoinsQuantity;
    public GameObject scrollcontent;
    public Text timer;
    public BravoShopItemButton buyButton;
    public Text price;
    public MerchantRewardGenerator rewardGenerator;
    public string statueLootTablePath;
    public string itemsLootTablePath;
    public string forgeStoneLootTablePath;
    public string transmutableLootTablePath;

    public ResourceReward hardCoinsResourcesReward;
    /// <summary>
    /// Indexed by statue rarity, from R2 at index 0 through R5 at index 3.
    /// </summary>
    public List<StatueSO> statueRewardSo = new List<StatueSO>();
    public ResourceReward forgeStoneCoinsResourcesReward;
    /// <summary>
    /// Indexed by transmutable rarity, from R1 at index 0 through R5 at index 4.
    /// </summary>
    public List<ResourceReward> transmutableStoneCoinsResourcesReward = new List<ResourceReward>();



    /// <summary>
    /// Rows this column created; Close destroys them.
    /// </summary>
    List<GameObject> instantiateRows = new List<GameObject>();
    /// <summary>
    /// Hidden by DisabledOfferColumn when the offer expires.
    /// </summary>
    public List<GameObject> objectsToDisabledColumn = new List<GameObject>();
    //------------------------------------------------------------
    // Members RewardRegistry
    public RewardsRegistry reward;

    //------------------------------------------------------------
    // methods

    public void Initialize(ShopOffer _offer)
    {
        // Every column subscribes to the same shop-wide success event, so OnPurchaseFinish keeps
        // only purchases of this column's item.
        BravoShop.Instance.onPurchaseSuccesfull += OnPurchaseFinish;        
        CreateReward(_offer);
        // The chest loads asynchronously. If the column was destroyed or deactivated in the
        // meantime, the loaded model is destroyed instead of being snapshotted.
        StartCoroutine(CityHud.Instance.merchantWindow.CreateChestAsync(chestModelPath, chestModel =>
        {
            if (this == null)
            {
                Destroy(chestModel);
                return;
            }
            if (!this.gameObject.activeSelf)
            {
                Destroy(chestModel);
                return;
            }
            chestThumbnail.TakeSnapshot(chestModel.name, chestModel);
        }));
        
        // When no shop item matches, buyButton.shopItem keeps its previous value.
        SetInAppShopItem(_offer.inAppId);

        this.buyButton.gameObject.SetActive(true);

        hardCoinsQuantity.text = string.Format("x {0}", _offer.hardCoins);
        
        for (int i = 0; i < _offer.statues.Count; i++)
        {
            InstantiateReward(statueReward, _offer.statues[i]);
        }       

        for(int i = 0; i < _offer.items.Count; i++)
        {
            // Item rows get the "_ITEMS" prefix, which MerchantOfferRewards.Initialize joins with
            // the key for the item's rarity.
            InstantiateReward(itemReward, _offer.items[i], "_ITEMS");
        }

        InstantiateForgeStoneReward(_offer.forgeStones);

        for (int i = 0; i < _offer.transmutables.Count; i++)
        {
            InstantiateReward(transmutableReward, _offer.transmutables[i], "_FORGE_TRANSMUTATION_STONE");
        }

        // Runs SetTimer immediately and then once per second until the offer expires.
        InvokeRepeating("SetTimer",0f,1f);
    }

    public void InstantiateReward(MerchantOfferRewards _rewardRow, OfferItems _reward, string description = "")
    {
        MerchantOfferRewards instance = Instantiate<MerchantOfferRewards>(_rewardRow);
        instance.transform.SetParent(scrollcontent.transform, false);
        instance.Initialize(_reward, description);
        instantiateRows.Add(instance.gameObject);
    }

    public void InstantiateForgeStoneReward(int _quantity)
    {
        // A zero or negative quantity creates no row. The row only gets its count text, without a
        // rarity colour or description key.
        if (_quantity > 0)
        {
            MerchantOfferRewards instance = Instantiate(forgeStoneReward);
            instance.transform.SetParent(scrollcontent.transform, false);
            instance.numberOfItems.text = string.Format("x {0}", _quantity.ToString());
            instantiateRows.Add(instance.gameObject);
        }
    }

    public void SetTimer()
    {
        // Example: with 90 seconds left, the timer shows GetFormatedDate(90). Once the difference
        // is negative, the column is disabled, the offers are rechecked and the repeat stops.
        TimeSpan calc = GameFSM.gameData.offerExpireDate.Subtract(TimeManager.Instance.GetServerTime());
        if (calc.TotalSeconds < 0)
        {
            DisabledOfferColumn();
            GameFSM.gameData.CheckOffers(TimeManager.Instance.GetServerTime());
            CancelInvoke("SetTimer");
        }
        else
        {
            timer.text = Reborn.TaskManaging.Task<ResourceTypes>.GetFormatedDate((float)calc.TotalSeconds);
        }
    }

    public void SetInAppShopItem(string _id)
    {
        for (int i = 0; i < shopItems.Count; i++)
        {
            if (shopItems[i].inGameItemName == _id)
            {
                this.buyButton.shopItem = shopItems[i];
                break;
            }
        }
    }

    /// <summary>
    /// Unsubscribes from the shop, then destroys the thumbnail and every created row.
    /// </summary>
    public void Close()
    {
        BravoShop.Instance.onPurchaseSuccesfull -= OnPurchaseFinish;
        chestThumbnail.DestroyThumbnail();
        for (int i = 0; i < instantiateRows.Count; i++)
        {
            Destroy(instantiateRows[i].gameObject);
        }
    }

    public void CreateReward(ShopOffer _offer)
    {
        RewardsRegistry tmpReward = new RewardsRegistry();
        tmpReward.chestPath = chestModelPath;

        // Used only for the item loot rolls below.
        int fighterMetaLevel = GameFSM.gameData.GetFightersTweakedMetalevel();

        RewardCollection hardCoineReward = new RewardCollection();
        hardCoineReward.rewardType = hardCoinsResourcesReward;
        // Hard coins and forge stones are always registered at R5, even when their quantity is
        // zero.
        hardCoineReward.rarity = Rarity.R5;
        hardCoineReward.quantity = _offer.hardCoins;
        tmpReward.RegisterReward(hardCoineReward);

        RewardCollection forgeStonesReward = new RewardCollection();
        forgeStonesReward.rewardType = forgeStoneCoinsResourcesReward;
        forgeStonesReward.rarity = Rarity.R5;
        forgeStonesReward.quantity = _offer.forgeStones;
        tmpReward.RegisterReward(forgeStonesReward);

        for (int i = 0; i < _offer.statues.Count; i++)
        {
            RewardCollection statueReward = new RewardCollection();
            // Example: an R4 statue uses statueRewardSo[2]; a rarity outside R2 to R5 leaves
            // rewardType unset.
            switch (_offer.statues[i].rarity)
            {
                case Rarity.R2:
                    statueReward.rewardType = statueRewardSo[0];
                    break;
                case Rarity.R3:
                    statueReward.rewardType = statueRewardSo[1];
                    break;
                case Rarity.R4:
                    statueReward.rewardType = statueRewardSo[2];
                    break;
                case Rarity.R5:
                    statueReward.rewardType = statueRewardSo[3];
                    break;
            }
            statueReward.rarity = _offer.statues[i].rarity;            
            statueReward.quantity = _offer.statues[i].numberOfItems;
            tmpReward.RegisterReward(statueReward);
        }
        
        for(int i = 0; i < _offer.items.Count; i++)
        {
            // Items are rolled from the loot table at the fighters' tweaked meta level and go into
            // the same registry.
            rewardGenerator.RegisterLootRewards(
                itemsLootTablePath, 
                _offer.items[i].numberOfItems, 
                true, 
                fighterMetaLevel, 
                _offer.items[i].rarity, 
                tmpReward);
        }

        for (int i = 0; i < _offer.transmutables.Count; i++)
        {
            RewardCollection transmutableReward = new RewardCollection();
            switch (_offer.transmutables[i].rarity)
            {
                case Rarity.R1:
                    transmutableReward.rewardType = transmutableStoneCoinsResourcesReward[0];
                    break;
                case Rarity.R2:
                    transmutableReward.rewardType = transmutableStoneCoinsResourcesReward[1];
                    break;
                case Rarity.R3:
                    transmutableReward.rewardType = transmutableStoneCoinsResourcesReward[2];
                    break;
                case Rarity.R4:
                    transmutableReward.rewardType = transmutableStoneCoinsResourcesReward[3];
                    break;
                case Rarity.R5:
                    transmutableReward.rewardType = transmutableStoneCoinsResourcesReward[4];
                    break;
            }
            transmutableReward.rarity = _offer.transmutables[i].rarity;
            transmutableReward.quantity = _offer.transmutables[i].numberOfItems;
            tmpReward.RegisterReward(transmutableReward);

        }
        // Assigned only after the whole registry is built; OnPurchaseFinish hands it to the
        // rewards window.
        reward = tmpReward;
    }

    public void OnPurchaseFinish(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId)
    {
        // Ignores invalid purchases and purchases of another column's shop item.
        if (!_isValid || _item == null || this.buyButton.shopItem == null
            || _item.inGameItemName != this.buyButton.shopItem.inGameItemName)
        {
            return;
        }
        // Order: close the thank-you popup, notify listeners, disable the offer, then replace the
        // merchant window with the rewards window.
        BravoShop.Instance.CloseMessagePopUp(BravoShop.Instance.thankYouMessageKey);
        if (OnOfferPurchase != null)
        {
            OnOfferPurchase();
        }
        GameFSM.gameData.DisableActualOffer();
        CityHud.Instance.merchantWindow.Close(true);        
        CityHud.Instance.merchantRewardsWindow.Open(reward, chestModelPath);
    }

    public void DisabledOfferColumn()
    {
        for (int i = 0; i < objectsToDisabledColumn.Count; i++)
        {
            objectsToDisabledColumn[i].SetActive(false);
        }
        // Also stops horizontal scrolling in the merchant window.
        CityHud.Instance.merchantWindow.scroll.horizontal = false;
    }
}
