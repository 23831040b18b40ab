/*
 * Grants and records store purchases: each Do...PurchaseActions override picks how to deliver the
 * purchase from the scene's game state, and most paths end in SaveAndRegisterPurchase, which
 * registers the item and uploads a save. Coin packs are sized by GetQuantityByID. In the City or
 * World Map they go through SaveInGamePurchase and CreateReward, which store a pending gift reward
 * and open a rewards window. Bundles come from newOffersSO and, where no window can show them, go
 * through AddHardCoinsAndStoreTheReward. Special offers and subscriptions only update saved game
 * data before registering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FENLAREXShopManager : ShopManager
{
    /// <summary>
    /// Localization key that CreateReward looks up for the message attached to every paid gift
    /// reward.
    /// </summary>
    private const string PURCHASE_THANKS_MESSAGE = "PURCHASE_THANKS_MESSAGE";

    /// <summary>
    /// Supplies the reward and the hard-coins-only flag for each bundle item in
    /// DoNewOffersPurchaseActions.
    /// </summary>
    [SerializeField]
    private GladiatorNewOffersSO newOffersSO;

    /// <summary>
    /// Premium coin pack purchase. The amount comes from GetQuantityByID.
    /// </summary>
    public override void DoInGamePurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
        // The game state is read once up front, so the branch below follows the scene at the time
        // of purchase.
        GameFSM.GameStates actualGameState = GameFSM.Instance.ActualGameStateBasedOnCurrentScene();

        // The resource event is logged with the pack quantity before any branch, so it is sent in
        // every game state; an unknown item name logs 0.
        EventTracker.Instance.AddResource(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), EventTracker.ResourcesEventsTypes.Purchase, _item.inGameItemName);
        ShopManager.Instance.CloseShopWindows();

        if (actualGameState == GameFSM.GameStates.City)
        {
            // In a minigame, or with the gladiator presentation window open, no rewards window is
            // opened and the coins go straight to the resource manager instead.
            if (CityManager.Instance.Fsm.GetCurrentState() == CityManager.Instance.minigameState || CityHud.Instance.gladiatorPresentationWindow.IsOpened)
            {
                EventTracker.Instance.InAppReceived(_item.inGameItemName);
                FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName));
            }
            else
            {
                // Wraps the coin amount as a chest reward so SaveInGamePurchase can turn it into a
                // pending gift; for example, "hardCoinPack3" gives hardCoinsContent 6500.
                ShopOffer shopOffer = new ShopOffer();
                shopOffer.m_chestReward.hardCoinsContent = GetQuantityByID(_item.inGameItemName);

                SaveInGamePurchase(shopOffer, GameFSM.GameStates.City, _item, true);
            }
        }
        else if (actualGameState == GameFSM.GameStates.WorldMap)
        {
            ShopOffer shopOffer = new ShopOffer();
            shopOffer.m_chestReward.hardCoinsContent = GetQuantityByID(_item.inGameItemName);

            SaveInGamePurchase(shopOffer, GameFSM.GameStates.WorldMap, _item, true);
        }
        else if (actualGameState == GameFSM.GameStates.Combat)
        {
            EventTracker.Instance.InAppReceived(_item.inGameItemName);
            // Outside City and World Map the coins are added at once, and the combat HUD's coin
            // display is refreshed only if one exists in the scene.
            FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), null, false);

            NewCombatHud combatHud = FindObjectOfType<NewCombatHud>();

            if (combatHud != null)
            {
                combatHud.UpdateHardCoins();
            }
        }
        else
        {
            EventTracker.Instance.InAppReceived(_item.inGameItemName);
            FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), null, false);
        }

        SaveAndRegisterPurchase(_item, _verificationMsg);
    }

    /// <summary>
    /// Special offers record and save the purchase, and mark the offer bought (the starter pack, or
    /// the special offer's campaign) consumed before the purchase is announced, so its buttons hide.
    /// No reward is granted here.
    /// </summary>
    public override void DoSpecialOfferPurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
        // The starter pack is marked consumed only when one exists and its id equals the bought
        // offer id. Any other purchase adds the id from GetConsumeOfferId, which the shop window's
        // CheckOffersStatus later looks up to hide a single-purchase offer.
        if (ShopOffersManager.ThereIsAStarterPack() && ShopOffersManager.Instance.GetStarterPack().properties.id == ShopOffersManager.Instance.GetBoughtOfferId())
        {
            GameFSM.gameData.isStarterPackConsumed = true;
        }
        else
        {
            GameFSM.gameData.specialOffersCampaingsIdConsumed.Add(ShopOffersManager.Instance.GetConsumeOfferId());
        }
        SaveAndRegisterPurchase(_item, _verificationMsg);
    }

    /// <summary>
    /// Bundle purchase. In the City with the presentation window or minigame active, it returns
    /// early and skips SaveAndRegisterPurchase.
    /// </summary>
    public override void DoNewOffersPurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
        RewardsRegistry reward = newOffersSO.GetReward(_item);
        bool isHardCoinsOnly = newOffersSO.isHardCoinsOnly(_item);
        GameFSM.GameStates actualGameState = GameFSM.Instance.ActualGameStateBasedOnCurrentScene();

        if (actualGameState == GameFSM.GameStates.City)
        {
            // The presentation-window and minigame checks only run when at least one window is
            // open; with none open, the City path always closes the shop and opens the pending
            // rewards window.
            if (FENLAREXWindow.GetOpenedWindows() > 0)
            {
                // Only the topmost opened window is checked for a GladiatorPresentationWindow
                // component.
                bool isGladiatorPresentationWindow = FENLAREXWindow.GetCurrentOpenedWindow().GetComponent<GladiatorPresentationWindow>() != null;
                bool isMinigameState = CityManager.Instance.Fsm.GetCurrentState() == CityManager.Instance.minigameState;

                if (isGladiatorPresentationWindow || isMinigameState)
                {
                    // Coins are granted and the rest of the reward is stored without opening a
                    // window, and the method returns before the purchase is registered and saved.
                    AddHardCoinsAndStoreTheReward(reward, isHardCoinsOnly);

                    return;
                }
            }

            GladiatorOffersShopWindows.Instance.Close();
            CityHud.Instance.OpenPendingRewardsWindow(reward);
        }
        else if (actualGameState == GameFSM.GameStates.WorldMap)
        {
            GladiatorOffersShopWindows.Instance.Close();
            MapHud.Instance.worldMapRewardsWindow.Open(reward);
        }
        else
        {
            // Outside City and World Map no rewards window is opened, so the coins and the rest of
            // the reward are applied directly.
            AddHardCoinsAndStoreTheReward(reward, isHardCoinsOnly);
        }

        SaveAndRegisterPurchase(_item, _verificationMsg);
    }

    /// <summary>
    /// The purchase is registered and saved only when UpdateSubscriptionExpirationDate reports a
    /// new expiry; the same update runs whether or not the purchase is restored, and the shop
    /// windows close in every case.
    /// </summary>
    public override void DoSuscriptionPurchaseActions(BravoShopItem _item, string _verificationMsg, DateTime _expirationDate, bool isRestored)
    {
        bool isNewExpiretionDate = false;

        if (!isRestored)
        {
            isNewExpiretionDate = GameFSM.gameData.UpdateSubscriptionExpirationDate(_expirationDate);
        }
        else
        {
            isNewExpiretionDate = GameFSM.gameData.UpdateSubscriptionExpirationDate(_expirationDate);
        }

        if (isNewExpiretionDate)
        {
            SaveAndRegisterPurchase(_item, _verificationMsg);
        }

        CloseShopWindows();
    }

    /// <summary>
    /// A null item is ignored, so nothing is registered and no save is made; otherwise the save is
    /// tagged "purchase_complete".
    /// </summary>
    protected void SaveAndRegisterPurchase(BravoShopItem _item, string _verificationMsg)
    {
        if (_item != null)
        {
            //in-game items
            GameFSM.gameData.RegisterPurchase(_item.inGameItemName);
            SaveGameManager.Instance.SaveGameSoftWithUpload("purchase_complete");
        }
    }

    /// <summary>
    /// Maps a coin pack id to its coin amount, from "hardCoinPack0" with 500 up to "hardCoinPack5"
    /// with 25000; "vipSubscription" and any unknown id give 0.
    /// </summary>
    public override int GetQuantityByID(string id)
    {
        int result = 0;

        switch (id)
        {
            case "hardCoinPack0": result = 500; break;
            case "hardCoinPack1": result = 1200; break;
            case "hardCoinPack2": result = 2500; break;
            case "hardCoinPack3": result = 6500; break;
            case "hardCoinPack4": result = 14000; break;
            case "hardCoinPack5": result = 25000; break;
            case "vipSubscription": result = 0; break;
            default: break;
        }

        return result;
    }

    /// <summary>
    /// Does nothing when _offer is null. When _sendAnalitycs is true, _item must be non-null
    /// because its name is read.
    /// </summary>
    public void SaveInGamePurchase(ShopOffer _offer, GameFSM.GameStates _state, BravoShopItem _item = null, bool _sendAnalitycs = false)
    {
        if (_offer != null)
        {
            // CreateReward already stores the reward in pending rewards, so it is stored in every
            // state, including the last branch where the coins are also added directly.
            RewardsRegistry reward = CreateReward(_offer.m_chestReward, "Gift_Chest");

            if (_sendAnalitycs)
            {
                reward.sendAnalitycs = true;
                reward.analitycsId = _item.inGameItemName;
            }

            if (_state == GameFSM.GameStates.City)
            {
                CityHud.Instance.OpenPendingGiftsRewardsWindow(reward);
            }
            else if (_state == GameFSM.GameStates.WorldMap)
            {
                MapHud.Instance.worldMapRewardsWindow.Open(reward);
            }
            else
            {
                // For states other than City and World Map, the coins are added immediately and
                // InAppReceived is sent here instead of only flagging the reward.
                FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, _offer.m_chestReward.hardCoinsContent, null, false);

                if (_sendAnalitycs)
                {
                    EventTracker.Instance.InAppReceived(_item.inGameItemName);
                }
            }
        }
    }

    /// <summary>
    /// Builds a paid gift reward scaled to the fighters' tweaked meta level and stores it in
    /// pending rewards before returning it, so callers don't store it again.
    /// </summary>
    public RewardsRegistry CreateReward(ChestReward.ChestRewardInfo _chestReward, string _chestModelPath)
    {
        // Replaced at once by the generator's result below.
        RewardsRegistry reward = new RewardsRegistry();

        //get fighters tweaked metalevel
        int tweakedMetaLevel = GameFSM.gameData.GetFightersTweakedMetalevel();

        //Generate reward
        reward = rewardGenerator.GenerateReward(_chestReward, tweakedMetaLevel, _chestModelPath);

        reward.isAGift = true;
        reward.isPayment = true;
        reward.msg = RebornLocalization.Get(PURCHASE_THANKS_MESSAGE);
        reward.StoreInPendingRewards();

        return reward;
    }

    /// <summary>
    /// Pulls the hard coins out of the reward and grants them. The rest is kept as a pending reward
    /// only for bundles with more than hard coins, and the offers window is closed either way.
    /// </summary>
    private void AddHardCoinsAndStoreTheReward(RewardsRegistry reward, bool isHardCoinsOnly)
    {
        int numberOfHardCoins = reward.GetNumberOfHardCoinsAndRemoveFromReward();
        FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, numberOfHardCoins);

        if (!isHardCoinsOnly)
        {
            GameFSM.gameData.StorePendingReward(reward);
        }

        GladiatorOffersShopWindows.Instance.Close();
    }
}
