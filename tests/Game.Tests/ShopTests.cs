/*
 * Drives the shop through a full game boot and checks purchases, grants, shop windows, weekly
 * offers, remote settings and the attribution gift. Each test calls Boot, which creates GameFSM
 * and waits until the store has registered its products. With online set, Boot first registers
 * server answers for login and collection lookups. Purchases started from buttons or Buy fail in
 * these tests, so the grant paths are reached by GrantBehindTheCheck calling ShopManager's private
 * ApplyPurchase directly. SetServerTime must run before Boot so that the weekly offer is picked
 * for that day and hour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DeltaDNA;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The store as the start creates it, against the billing stand-in: a purchase is answered unpaid, or
/// paid and then refused by the receipt check; the grants are reached by calling behind the check.
/// Then the shop windows, the weekly offer and its buttons, the remote settings and the gift.
/// </summary>
public class ShopTests : EngineTest
{
    /// <summary>
    /// Collection entry returned for weekly offers and for the gift: layout 4 with three tiers of
    /// 500, 1500 and 4000 hard coins, the first also guaranteeing one statue. The loading test
    /// reads layout 4 here as THREEOFFERS, and the special offer and gift tests read 1500 and 500
    /// from it.
    /// </summary>
    const string OfferEntry = """
        {"scriptData":{"entry":{"windowLayout":4,"percentageOfSavings":40,
         "offer1":{"hardCoinsContent":500,"guaranteeStatues":[{"itemOrPath":"Statues/Fighter_Statue_SS_Male","quantityOrRolls":1,"rarity":5}]},
         "offer2":{"hardCoinsContent":1500},"offer3":{"hardCoinsContent":4000}}}}
        """;

    /// <summary>
    /// Set by Boot, and every helper below reads it, so Boot must run before any of them.
    /// </summary>
    ShopManager shop;

    /// <summary>
    /// Sets both private static store fields to null through reflection, so the next Boot builds a
    /// fresh store instead of reusing the previous test's controller.
    /// </summary>
    public ShopTests()
    {
        // Unity IAP keeps its store for the whole process; each test starts a new game.
        foreach (string field in new[] { "unityStoreController", "unityStoreExtensionProvider" })
            typeof(ShopManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    void Boot(bool online = false)
    {
        // Handlers are registered before GameFSM is created, so they are in place when boot sends
        // its login and lookup requests.
        if (online)
        {
            GSServer.On("DeviceAuthenticationRequest", r => """{"userId":"p1"}""");
            // Answers ids starting with weeklyOffer, and the id gift1, with OfferEntry, and any
            // other id with an error body; for example weeklyOffer9 loads and other fails in the
            // loading test.
            GSServer.On("GET_COLLECTION_ENTRY", r => r.GetString("id").StartsWith("weeklyOffer") || r.GetString("id") == "gift1" ? OfferEntry : """{"error":"unknown"}""");
        }
        new GameObject("GameFSM").AddComponent<GameFSM>();
        // Waits, within the limit of 300, until the FSM reports done and the store knows
        // hardcoinpack0, which shows that product registration has finished; if the limit passes
        // first, the assert fails the test.
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone && ShopManager.Instance.GetShopInfoProductById("com.game.hardcoinpack0") != null, 300));
        shop = ShopManager.Instance;
    }

    static void SetServerTime(DayOfWeek day, int hour)
    {
        // Moves the server clock to the next given weekday at the given hour. Example: on a
        // Wednesday, Friday gives (5 - 3 + 7) % 7 = 2 days, so the target is Friday at midnight
        // plus hour; on the same weekday the offset is 0 and the target is today.
        DateTime now = GSServer.Now;
        GSServer.AdvanceClock(now.Date.AddDays(((int)day - (int)now.DayOfWeek + 7) % 7).AddHours(hour) - now);
    }

    BravoShopItem Item(string name)
    {
        // Returns null when no item has that name, so the callers that dereference the result
        // would throw.
        return shop.ShopItems.Find(i => i.inGameItemName == name);
    }

    string BuyAndAwaitFailure(string name)
    {
        string failure = null;
        // The handler stays attached for the rest of the test and keeps the error text of the last
        // failure it receives.
        shop.OnGHPurchaseFailed += (product, error) => failure = error;
        Item(name).Buy();
        // Buy only starts the purchase; it stays pending until the store answers while the loop
        // runs.
        Assert.True(shop.PendingTransactions);
        Assert.True(EngineLoop.RunUntil(() => failure != null, 5));
        return failure;
    }

    /// <summary>
    /// What the store's answer reaches once the receipt checks have passed (ShopManager.ApplyPurchase).
    /// </summary>
    void GrantBehindTheCheck(string name)
    {
        BravoShopItem item = Item(name);
        // Looks the product up by its Android id, matching the platform the restore test switches
        // back to.
        Product product = shop.GetShopInfoProductById(item.premiumAndroidProductId);
        // PurchaseEventArgs has no public constructor, so it is built around the product through
        // its non-public one.
        object args = Activator.CreateInstance(typeof(PurchaseEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { product }, null);
        // Arguments follow ApplyPurchase's order: the event, the item, two empty strings, "T1",
        // the Success response and null.
        typeof(ShopManager).GetMethod("ApplyPurchase", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(shop, new object[] { args, item, "", "", "T1", InAppValidator.ValidationResponses.Success, null });
    }

    void EnterCombat()
    {
        // In combat, grants go straight into resources, whereas in the city a coin pack waits as a
        // pending gift, as the city test shows.
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.combatState);
        EngineLoop.Run();
    }

    static int HardCoins()
    {
        // Current hard coin balance, which is zero after a fresh boot.
        return FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.HARD_COIN);
    }

    [Fact]
    public void TheStoreInitialisesWithTheGamesProducts()
    {
        Boot();

        Assert.Equal(28, shop.ShopItems.Count);
        // Each registered item must map to an available product whose type follows its
        // subscription flag, and must be purchasable.
        foreach (BravoShopItem item in shop.ShopItems)
        {
            Product product = shop.GetShopInfoProductById(item.GetProductId(shop.GetStorePlatform()));
            Assert.True(product.availableToPurchase);
            Assert.Equal(item.isSubcription ? ProductType.Subscription : ProductType.Consumable, product.definition.type);
            Assert.True(item.CanBePurchased());
        }
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndGivesNothing()
    {
        Boot();

        // Without MarkPaid the store answers unpaid, and nothing is recorded, queued or credited.
        Assert.Equal("Payment Declined", BuyAndAwaitFailure("hardCoinPack5"));
        Assert.False(shop.PendingTransactions);
        Assert.Empty(GameFSM.gameData.purchases);
        Assert.Empty(GameFSM.gameData.pendingRewards);
        Assert.Equal(0, HardCoins());
    }

    [Fact]
    public void APaidPurchaseIsRefusedByTheReceiptCheckAndGivesNothing()
    {
        Boot();
        // MarkPaid makes the store answer this product as paid, so the purchase goes on to the
        // receipt check.
        UnityPurchasing.MarkPaid("com.game.hardcoinpack5");

        Assert.Equal("Payment Declined", BuyAndAwaitFailure("hardCoinPack5"));
        // The transaction is still confirmed with the store even though the receipt is refused and
        // nothing is granted.
        Assert.Contains("com.game.hardcoinpack5", UnityPurchasing.confirmed);
        Assert.Empty(GameFSM.gameData.purchases);
        Assert.Empty(GameFSM.gameData.pendingRewards);
        Assert.Equal(0, HardCoins());
    }

    [Fact]
    public void HardCoinPacksGiveTheirCoinsBehindTheCheck()
    {
        Boot();
        EnterCombat();

        GrantBehindTheCheck("hardCoinPack4");
        GrantBehindTheCheck("hardCoinPack5");

        // Packs 4 and 5 give 14000 and 25000, the fifth and sixth labels in the buttons test's
        // coin list; both are credited at once because the player is in combat, and purchases
        // keeps them in grant order.
        Assert.Equal(14000 + 25000, HardCoins());
        Assert.Equal(new[] { "hardCoinPack4", "hardCoinPack5" }, GameFSM.gameData.purchases);
    }

    [Fact]
    public void InTheCityACoinPackWaitsAsAPaidGiftUnlessAFighterIsBeingPresented()
    {
        Boot();

        // In the city the pack is queued as a paid gift with analytics on, and it credits nothing
        // until it is collected.
        GrantBehindTheCheck("hardCoinPack2");
        RewardsRegistry gift = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.True(gift.isPayment && gift.sendAnalitycs);
        Assert.Equal(0, HardCoins());
        CityHud.Instance.pendingGiftRewardsWindow.Collect();
        // hardCoinPack2 gives 2500, the third coin label.
        Assert.Equal(2500, HardCoins());
        Assert.Empty(GameFSM.gameData.pendingRewards);

        // With the fighter presentation open, the same pack credits at once instead: 2500 + 2500 =
        // 5000, and nothing is queued.
        CityHud.Instance.gladiatorPresentationWindow.Open();
        GrantBehindTheCheck("hardCoinPack2");
        Assert.Equal(5000, HardCoins());
        Assert.Empty(GameFSM.gameData.pendingRewards);
    }

    [Fact]
    public void ASpecialOfferGivesTheTierBoughtBehindTheCheckAndItsCityButtonHides()
    {
        // Friday at 10:00 selects weeklyOffer2, as the weekly offer test checks.
        SetServerTime(DayOfWeek.Friday, 10);
        Boot(online: true);
        Assert.True(EngineLoop.RunUntil(() => GameFSM.gameData.isSpecialOfferSet, 10));
        GameOffersButton button = CityHud.Instance.specialOfferButton;
        EngineLoop.Run();
        button.GetComponentInChildren<RebornButton>().onClick.Invoke();
        GameOfferWindow window = GladiatorShopWindows.Instance.offerWindow;

        // Tier 2 fails through the store like any button purchase, so once it is no longer
        // pending, no reward has been queued.
        window.tier2Button.onClick.Invoke();
        Assert.True(EngineLoop.RunUntil(() => !shop.PendingTransactions, 5));
        Assert.Empty(GameFSM.gameData.pendingRewards);
        GrantBehindTheCheck("specialOffer2");

        // The grant queues tier 2's 1500 coins from OfferEntry as a paid reward, consumes
        // weekly_offer_2 (Offer2Name's default) and hides both the offer window and the city
        // button.
        RewardsRegistry reward = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.Equal(1500, reward.hardCoins);
        Assert.True(reward.isPayment);
        Assert.Equal(new[] { "weekly_offer_2" }, GameFSM.gameData.specialOffersCampaingsIdConsumed);
        Assert.False(window.gameObject.activeSelf);
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void ANewOfferBundleGivesItsRewardBehindTheCheck()
    {
        Boot();
        EnterCombat();

        // The bundle's 2000 coins are credited at once in combat, while its statue stays in a
        // single pending reward that carries no coins.
        GrantBehindTheCheck("booster_glad_dual_high");

        Assert.Equal(2000, HardCoins());
        RewardsRegistry rest = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.Equal(0, rest.hardCoins);
        Assert.Equal("Statues/Fighter_Statue_DW_Male", Assert.Single(rest.statues).itemOrPath);
    }

    [Fact]
    public void AVipSubscriptionMakesThePlayerVipForAMonthBehindTheCheck()
    {
        Boot();
        Assert.False(GameFSM.gameData.GetImVIP());

        // The subscription is dated from server time, so its expiry falls on the same date one
        // month later.
        GrantBehindTheCheck("vipSubscription");

        Assert.True(GameFSM.gameData.GetImVIP());
        Assert.Equal(GSServer.Now.AddMonths(1).Date, GameFSM.gameData.subscriptionExpirationDate.Date);
        Assert.Equal(new[] { "vipSubscription" }, GameFSM.gameData.purchases);
    }

    [Fact]
    public void RestoreRunsOnApplePlatformsOnly()
    {
        Boot();
        // Off Apple platforms RestorePurchases changes nothing: the restore button stays and no
        // restoring message appears.
        GameObject restoreButton = GladiatorShopWindows.Instance.restoreButton.gameObject;
        shop.RestorePurchases();
        EngineLoop.Run();
        Assert.True(restoreButton.activeSelf);
        Assert.False(shop.purchaseInfoPanel.message.text == "RESTORING_PURCHASES");

        // On iPhone it hides the button and shows RESTORING_PURCHASES until the restore completes,
        // then brings the button back and hides the panel.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            shop.RestorePurchases();
            Assert.False(restoreButton.activeSelf);
            Assert.Equal("RESTORING_PURCHASES", shop.purchaseInfoPanel.message.text);
            Assert.True(EngineLoop.RunUntil(() => restoreButton.activeSelf, 5));
            Assert.False(shop.purchaseInfoPanel.gameObject.activeSelf);
        }
        finally
        {
            // Puts the platform back to Android so that later tests keep using Android product ids
            // and behaviour.
            Application.platform = RuntimePlatform.Android;
        }
    }

    [Fact]
    public void TheCityButtonsOpenTheStoreThatTheRemoteSettingsPickWhichSwitchesTabsAndCloses()
    {
        Boot();
        GladiatorShopWindows old = GladiatorShopWindows.Instance;
        // With NewShopOption still off, the city buttons open the old window, and the VIP button
        // swaps the shop group for the subscription info.
        CityHud.Instance.shopButton.onClick.Invoke();
        Assert.True(old.gameObject.activeSelf && old.shopGrp.gameObject.activeSelf);
        CityHud.Instance.vipButton.onClick.Invoke();
        Assert.True(old.subscriptionInfoWindow.gameObject.activeSelf);
        Assert.False(old.shopGrp.gameObject.activeSelf);
        old.closeBtn.onClick.Invoke();
        Assert.False(shop.ShopWindowIsOpened());

        // Once NewShopOption arrives, the gems button opens the tabbed store and leaves the old
        // window closed; ChangeState swaps the visible tab content, and CloseShopWindows hides it.
        RemoteSettings.Deliver(new Dictionary<string, object> { { "NewShopOption", true } });
        EngineLoop.Run();
        CityHud.Instance.gemsButton.onClick.Invoke();
        GladiatorOffersShopWindows tabbed = GladiatorOffersShopWindows.Instance;
        Assert.False(old.gameObject.activeSelf);
        Assert.True(tabbed.GetComponentInChildren<HardCoinsContent>(true).gameObject.activeSelf);
        tabbed.ChangeState(GladiatorOffersShopWindows.WindowStates.VIP);
        Assert.False(tabbed.GetComponentInChildren<HardCoinsContent>(true).gameObject.activeSelf);
        Assert.True(tabbed.GetComponentInChildren<VipContent>(true).gameObject.activeSelf);
        shop.CloseShopWindows();
        Assert.False(shop.ShopWindowIsOpened());
        Assert.False(tabbed.GetComponentInChildren<VipContent>(true).gameObject.activeSelf);
    }

    [Fact]
    public void BothStoresListTheCoinPacksWhoseButtonsBuyThemAndTheVipPageAsksBeforeSubscribing()
    {
        Boot();
        // Coin labels in button order, which the tabbed store must also list.
        string[] coins = { "500", "1200", "2500", "6500", "14000", "25000" };
        string failed = null;
        // Records which product failed, so that each button can be matched to the product it
        // bought.
        shop.OnGHPurchaseFailed += (product, error) => failed = product.definition.id;
        CityHud.Instance.shopButton.onClick.Invoke();
        GladiatorShopWindows old = GladiatorShopWindows.Instance;
        Assert.Equal(coins, old.shopItemsBtn.Select(button => button.rewardText.text));
        // Button 4 buys hardcoinpack4, which fails because it is not marked paid.
        old.shopItemsBtn[4].buyButton.onClick.Invoke();
        Assert.True(EngineLoop.RunUntil(() => failed == "com.game.hardcoinpack4", 5));
        old.closeBtn.onClick.Invoke();

        CityHud.Instance.vipButton.onClick.Invoke();
        // Subscribe opens a yes/no confirmation instead of buying; only yes starts the
        // vipsubscription purchase, which fails and leaves the player non-VIP.
        old.subscriptionInfoWindow.subscribeButton.onClick.Invoke();
        YesNoWindow confirm = old.subscriptionConfirmationWindow;
        Assert.True(confirm.IsOpened);
        Assert.Equal(("_SUBSCRIBE", "_CANCEL"), (confirm.yesButton.GetComponentInChildren<CustomLocalization>().key, confirm.noButton.GetComponentInChildren<CustomLocalization>().key));
        confirm.yesButton.onClick.Invoke();
        Assert.True(EngineLoop.RunUntil(() => failed == "com.game.vipsubscription", 5));
        Assert.False(GameFSM.gameData.GetImVIP());
        old.closeBtn.onClick.Invoke();

        RemoteSettings.Deliver(new Dictionary<string, object> { { "NewShopOption", true } });
        EngineLoop.Run();
        CityHud.Instance.gemsButton.onClick.Invoke();
        HardCoinsContent tab = GladiatorOffersShopWindows.Instance.GetComponentInChildren<HardCoinsContent>();
        Assert.Equal(coins, tab.itemButtons.Select(button => button.rewardText.text));
        // Every purchase in this test failed, so the balance stays zero.
        Assert.Equal(0, HardCoins());
    }

    [Fact]
    public void TheBoostTabShowsAClassesThreeBundles()
    {
        Boot();
        // The boost tab opens on the all-class bundles, in low, normal and high order.
        GladiatorOffersShopWindows.Instance.Open(GladiatorOffersShopWindows.WindowStates.BOOSTGLADIATOR);
        BoostFighterContent boost = GladiatorOffersShopWindows.Instance.GetComponentInChildren<BoostFighterContent>();
        Func<NewOffers[]> shown = () => Array.ConvertAll(boost.GetComponentsInChildren<BoostFighterContentOffer>(), o => o.offer.offer);
        Assert.Equal(new[] { NewOffers.BOOSTER_GLAD_ALL_LOW, NewOffers.BOOSTER_GLAD_ALL_NORMAL, NewOffers.BOOSTER_GLAD_ALL_HIGH }, shown());

        // The dual button switches to the dual bundles, fills the item scroll with 2000 coins and
        // three dual statues, and moves the glow from sword and shield to dual.
        boost.transform.Find("m_dualButton").GetComponent<RebornButton>().onClick.Invoke();

        Assert.Equal(new[] { NewOffers.BOOSTER_GLAD_DUAL_LOW, NewOffers.BOOSTER_GLAD_DUAL_NORMAL, NewOffers.BOOSTER_GLAD_DUAL_HIGH }, shown());
        Assert.Equal(new[] { "HARD_COIN x2000", "Statues/Fighter_Statue_DW_Male x3" }, boost.GetComponentInChildren<GameOfferItemsScroll>().items);
        Assert.True(boost.transform.Find("m_dualGlow").gameObject.activeSelf);
        Assert.False(boost.transform.Find("m_swordAndShieldGlow").gameObject.activeSelf);
    }

    [Fact]
    public void TheWeeklyOfferIsPickedFromTheRemoteSettingsAndTheServerTimeAndExpires()
    {
        SetServerTime(DayOfWeek.Friday, 10);
        Boot(online: true);

        // Friday at 10:00 selects weeklyOffer2, which expires on the date two days later plus 23
        // hours, that is Sunday at 23:00.
        Assert.True(EngineLoop.RunUntil(() => GameFSM.gameData.isSpecialOfferSet, 10));
        GameOffer offer = ShopOffersManager.Instance.GetSpecialOffer();
        Assert.Equal("weeklyOffer2", offer.properties.id);
        Assert.Equal(GSServer.Now.Date.AddDays(2).AddHours(23), offer.properties.expireDate);
        Assert.Equal("com.game.specialoffer2", offer.properties.inApp2Id);

        // Moves the clock to 30 minutes past expiry and runs Initialize again, which must drop the
        // offer and clear the stored properties.
        GSServer.AdvanceClock(offer.properties.expireDate - GSServer.Now + TimeSpan.FromMinutes(30));
        ShopOffersManager.Instance.Initialize();

        Assert.False(ShopOffersManager.ThereIsASpecialOffer());
        Assert.Null(GameFSM.gameData.specialOfferProperties);
    }

    [Fact]
    public void TheOffersButtonAndTheShopColumnCountDownOpenTheirOfferAndHideAtExpiry()
    {
        SetServerTime(DayOfWeek.Friday, 10);
        Boot(online: true);
        Assert.True(EngineLoop.RunUntil(() => GameFSM.gameData.isSpecialOfferSet, 10));
        CityHud hud = CityHud.Instance;
        GameOffersButton button = hud.specialOfferButton;
        EngineLoop.Run();
        Assert.False(hud.starterPackButton.gameObject.activeSelf);
        // Friday 10:00 to Sunday 23:00 is 61 hours, shown as 2d 13h on the city button and as
        // 61:00:00 in the shop column.
        Assert.Equal("2d 13h", button.transform.Find("timer").GetComponent<UnityEngine.UI.Text>().text);

        button.GetComponentInChildren<RebornButton>().onClick.Invoke();
        Assert.True(GladiatorShopWindows.Instance.offerWindow.gameObject.activeSelf);
        shop.CloseShopWindows();

        hud.shopButton.onClick.Invoke();
        GameOfferInsideShopColumn column = GladiatorShopWindows.Instance.specialOfferColumn;
        EngineLoop.Run();
        Assert.Equal("61:00:00", column.transform.Find("timer").GetComponent<UnityEngine.UI.Text>().text);
        // The column's button opens the offer window and hides the shop group.
        column.transform.Find("button").GetComponent<RebornButton>().onClick.Invoke();
        Assert.True(GladiatorShopWindows.Instance.offerWindow.gameObject.activeSelf);
        Assert.False(GladiatorShopWindows.Instance.shopGrp.gameObject.activeSelf);

        // 62 hours passes expiry by one hour, and the 31 frames give the countdowns time to hide
        // both the column and the button.
        GSServer.AdvanceClock(TimeSpan.FromHours(62));
        EngineLoop.Run(31);
        Assert.False(column.gameObject.activeSelf);
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void TheUnlockClassOfferPageShowsItsClass()
    {
        Boot();
        // Builds an unlock-class offer whose single guaranteed statue decides the class that the
        // page shows.
        Func<string, GameOffer> offer = statue =>
        {
            var o = new GameOffer();
            o.content.windowLayout = GameOfferContent.GameOffersWindowLayout.UNLOCKCLASS;
            o.content.offer1.guaranteeStatues.Add(new ChestReward.ItemOrLootTable { itemOrPath = statue, quantityOrRolls = 1, rarity = Rarity.R5 });
            return o;
        };
        GameOfferWindowUnlockClassOfferLayout page = GladiatorShopWindows.Instance.offerWindow.unlockClassLayout;
        Func<string, bool> shown = image => page.transform.Find(image).gameObject.activeSelf;

        // Fighter_Statue_DW_Male shows DW_MALE with the dual male image; reopening with SS_Female
        // must switch both the name and the image and hide the previous image.
        shop.OpenShopWindows(ShopOpenModes.OFFER, "test", offer("Statues/Fighter_Statue_DW_Male"), "UNLOCK");
        Assert.Equal("DW_MALE", page.transform.Find("className").GetComponent<RebornText>().text);
        Assert.True(shown("dualMaleImage"));
        shop.CloseShopWindows();

        shop.OpenShopWindows(ShopOpenModes.OFFER, "test", offer("Statues/Fighter_Statue_SS_Female"), "UNLOCK");
        Assert.Equal("SS_FEMALE", page.transform.Find("className").GetComponent<RebornText>().text);
        Assert.True(shown("ssFemaleImage"));
        Assert.False(shown("dualMaleImage"));
    }

    [Fact]
    public void TheVipBannerShowsItsText()
    {
        Boot();
        // A player who is not VIP sees BECOME_VIP.
        shop.OpenShopWindows(ShopOpenModes.VIP, "test");
        VipShopAdButton banner = GladiatorShopWindows.Instance.subscriptionInfoWindow.vipBanner;
        Assert.Equal("BECOME_VIP", banner.transform.Find("m_titleText").GetComponent<RebornText>().text);
        shop.CloseShopWindows();

        // An expiry three days ahead makes the player VIP, so the banner reads ALREDY_VIP and
        // hides the price.
        GameFSM.gameData.UpdateSubscriptionExpirationDate(GSServer.Now.AddDays(3));
        shop.OpenShopWindows(ShopOpenModes.VIP, "test");

        Assert.Equal("ALREDY_VIP", banner.transform.Find("m_titleText").GetComponent<RebornText>().text);
        Assert.False(banner.transform.Find("m_priceText").gameObject.activeSelf);
    }

    [Fact]
    public void GameOfferLoadsItsContentFromTheServersOffersCollection()
    {
        Boot(online: true);
        // Two offers load at once: one id that the server handler knows, and one that it answers
        // with an error.
        var (found, missing) = (new GameOffer(), new GameOffer());
        found.properties.id = "weeklyOffer9";
        missing.properties.id = "other";
        bool? foundOk = null, missingOk = null;

        found.Initialize(ok => foundOk = ok);
        missing.Initialize(ok => missingOk = ok);
        Assert.True(EngineLoop.RunUntil(() => foundOk != null && missingOk != null, 5));

        Assert.True(foundOk);
        Assert.False(missingOk);
        // The content comes from OfferEntry: layout THREEOFFERS and tiers of 500, 1500 and 4000.
        Assert.Equal(GameOfferContent.GameOffersWindowLayout.THREEOFFERS, found.content.windowLayout);
        Assert.Equal(new[] { 500, 1500, 4000 }, new[] { found.content.offer1.hardCoinsContent, found.content.offer2.hardCoinsContent, found.content.offer3.hardCoinsContent });
    }

    [Fact]
    public void RemoteSettingsFallBackToTheDefaultsAndTakeTheRemoteValuesWhenTheyCome()
    {
        Boot();
        // Defaults before any delivery are weekly_offer_1 and the old store.
        GameSettingsSO live = RemoteSettingsController.Instance.LiveSettings;
        Assert.Equal("weekly_offer_1", live.Offer1Name);
        Assert.False(live.NewStore);

        // Delivers NewShopOption, a new Offer1Name, and FTUE values whose start date is one day
        // after the account was created.
        RemoteSettings.Deliver(new Dictionary<string, object>
        {
            { "NewShopOption", true }, { "Offer1Name", "spring_sale" },
            { "FTUEStartDate", GameFSM.gameData.m_createUserDate.AddDays(1).ToString("o") }, { "FTUEOption", "B" },
        });
        EngineLoop.Run();

        // Delivered keys replace their defaults and absent ones such as Offer2Name keep theirs,
        // but the FTUE values are not taken: the segment stays A and the start date stays empty.
        Assert.True(live.NewStore);
        Assert.Equal("spring_sale", live.Offer1Name);
        Assert.Equal("weekly_offer_2", live.Offer2Name);
        Assert.Equal(SegmentTypes.A, live.Ftue);
        Assert.Equal(string.Empty, live.FtueStartDate);
    }

    [Fact]
    public void TheAttributionGiftIsStoredOnce()
    {
        Boot(online: true);
        // The engagement names gift1, which the online handler answers with OfferEntry.
        DDNA.Instance.engagements["Pridenor"] = new Dictionary<string, object>
        {
            { "parameters", new Dictionary<string, object> { { "offerInfoId", "gift1" } } },
            { "eventParams", new Dictionary<string, object> { { "campaign", "install" } } },
        };

        ShopOffersManager.Instance.DownloadAtributionGift(null);
        Assert.True(EngineLoop.RunUntil(() => GameFSM.gameData.isClaimedAttributionGift, 10));
        // A second download after the gift has been claimed must not queue another one.
        ShopOffersManager.Instance.DownloadAtributionGift(null);
        EngineLoop.Run(10);

        // The gift is queued once, marked as a gift, with offer1's 500 coins.
        RewardsRegistry gift = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.True(gift.isAGift);
        Assert.Equal(500, gift.hardCoins);
    }
}
