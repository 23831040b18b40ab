/*
 * Drives the merchant features through the running game: the season event merchant's two chests,
 * the merchant building's locked and unlocked looks, the free VIP chest and its cooldown, the
 * event-offer button and window, and reward generation for a chest's full content. Each test calls
 * Boot, which registers GSServer handlers for device authentication and collection requests,
 * creates the GameFSM and steps the engine loop until the city HUD and the current live event
 * exist. The JSON constants answer those collection requests. Their PREVIEW, START and END tokens
 * become Unix-millisecond times relative to GSServer.Now, so the event and offers are running at
 * boot. Tests press buttons through onClick and compare resource balances before and after to see
 * what was paid and given.
 */
using System;
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The merchant as a player meets it in the city: its building and free VIP chest, the season event's
/// merchant, the event offers and their reward rows; the start loads the event and the offers from
/// the server stand-in's collections.
/// </summary>
public class MerchantTests : EngineTest
{
    /// <summary>
    /// Live event served for the "liveEvents" collection. PREVIEW, START and END are bare tokens
    /// that Boot replaces with numbers, so the text is valid JSON only after that substitution. Its
    /// m_rouletteId equals Carnival's id, which ties the event to that merchant.
    /// </summary>
    const string Halloween = """
        {"id":"halloween","m_liveMatchesType":"RANDOM","m_liveMatchesId":"halloween-matches","m_rouletteId":"halloween-carnival",
         "m_titleKey":"HALLOWEEN_TITLE","m_descKey":"HALLOWEEN_DESC","m_imageUrl":"https://images.example/halloween.png","m_lifeAttempts":0,
         "m_extraFixedRewardsAllMatches":[],"previewDate":PREVIEW,"startDate":START,"endDate":END}
        """;

    /// <summary>
    /// With 4 regular keys and a cost of 3, the small chest test leaves 1 key, and its content
    /// gives 5 hard coins and 10 forge stones. The special chest costs 2 special keys, and the buy
    /// flow sells exactly 2. The last segments of the two theme weapon paths are the names the
    /// weapons test expects, in this order.
    /// </summary>
    const string Carnival = """
        {"id":"halloween-carnival","m_spinCost":{"type":"HALLOWEEN_SPECIAL_TICKET","quantity":1},
         "m_smallChestOpenCost":[{"type":"HALLOWEEN_REGULAR_KEY","quantity":3}],"m_smallChestResourcesToBuy":[{"type":"HALLOWEEN_REGULAR_KEY","quantity":1}],
         "m_smallChestPath":"Seasons/Halloween/SmallChest","m_smallChestContent":{"hardCoinsContent":5,"guaranteeForgeStone":[{"quantityOrRolls":10}]},
         "m_specialChestOpenCost":[{"type":"HALLOWEEN_SPECIAL_KEY","quantity":2}],"m_specialChestResourcesToBuy":[{"type":"HALLOWEEN_SPECIAL_KEY","quantity":2}],
         "m_specialChestPath":"Seasons/Halloween/SpecialChest",
         "m_specialChestContent":{"ramdomContent":[{"itemOrPath":"Seasons/Halloween/SpecialChestLoot","quantityOrRolls":2,"rarity":"NONE"}]},
         "m_themeWeaponsPaths":["Seasons/Halloween/Weapons/Scythe","Seasons/Halloween/Weapons/PumpkinMace"],"m_windowItemsName":"HALLOWEEN_WEAPONS"}
        """;

    /// <summary>
    /// Three tiers, each with its own inAppId. The cheap tier fills all three reward groups. The
    /// normal tier has only a featured group, so its highlight section stays hidden. The premium
    /// tier has one featured statue and two highlight entries. OfferRunning replaces START and END.
    /// </summary>
    const string EventOffer = """
        {"id":"halloween-offer","startDate":START,"endDate":END,
         "cheapOffer":{"inAppId":"com.game.eventoffercheap","featuredRewards":{"hardCoinsContent":50},
           "highlightRewards":{"guaranteeConsumables":[{"itemOrPath":"Consumables/HealingPotion","quantityOrRolls":2,"rarity":"NONE"}]},
           "randomRewards":{"hardCoinsContent":30,"guaranteeEquipable":[{"itemOrPath":"Merchant/VIPChestLoot","quantityOrRolls":3,"rarity":"R2"}]}},
         "normalOffer":{"inAppId":"com.game.eventoffernormal","featuredRewards":{"guaranteeConsumables":[{"itemOrPath":"Consumables/XpBooster","quantityOrRolls":1,"rarity":"NONE"}]}},
         "premiumOffer":{"inAppId":"com.game.eventofferpremium","featuredRewards":{"guaranteeStatues":[{"itemOrPath":"Statues/Inventory/Gold","quantityOrRolls":1,"rarity":"R5"}]},
           "highlightRewards":{"guaranteeTransmutable":[{"quantityOrRolls":5,"rarity":"R4"}],"guaranteeForgeStone":[{"quantityOrRolls":40}]}}}
        """;

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one. Setting the two
    /// private static ShopManager fields to null through reflection makes the next boot initialise
    /// the store afresh. If either field is renamed, GetField returns null and SetValue throws,
    /// which fails every test here.
    /// </summary>
    public MerchantTests()
    {
        // Unity IAP keeps its store for the whole process; each test starts a new game.
        foreach (string field in new[] { "unityStoreController", "unityStoreExtensionProvider" })
            typeof(ShopManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Turns an offset in hours from the server clock into Unix milliseconds, the form the
    /// collections' date fields take. For example, Ms(24) is a day after GSServer.Now, and Ms(-1)
    /// is an hour before it.
    /// </summary>
    static long Ms(double hours)
    {
        return new DateTimeOffset(GSServer.Now.AddHours(hours)).ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// Serves the collections (a season event running for a day, and the event offers) and starts the
    /// game until the city is reached.
    /// </summary>
    static CityHud Boot(string eventOffers = "")
    {
        // The field is static, so each boot sets it to the current time instead of keeping the
        // value an earlier test left.
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow;
        // Preview is 2 hours ago, start is 1 hour ago and end is 24 hours ahead. The event is
        // therefore running at boot with just under a day left, which is why the countdown test
        // expects "23h 59m".
        string halloween = Halloween.Replace("PREVIEW", Ms(-2).ToString()).Replace("START", Ms(-1).ToString()).Replace("END", Ms(24).ToString());
        GSServer.On("DeviceAuthenticationRequest", _ => """{"userId":"p1"}""");
        GSServer.On("GET_COLLECTION", request =>
        {
            // The collection name picks the entries. Any collection other than the three named
            // ones, including the event offers, gets eventOffers. Because eventOffers defaults to
            // "", those requests receive an empty entries array.
            string collection = request.GetString("collection");
            string entries = collection == "liveEvents" ? halloween : collection == "liveMatches" ? LiveEventTests.HalloweenMatches
                : collection == "carnivals" ? Carnival : eventOffers;
            return "{\"scriptData\":{\"entries\":[" + entries + "]}}";
        });
        // Creating GameFSM starts the game. RunUntil steps the loop, with 300 as its limit, until
        // both the city HUD and the current event exist, and the Assert fails the test if they
        // don't. The two extra steps let the city finish updating before tests read it.
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null && LiveEventManager.Instance.currentEvent != null, 300));
        EngineLoop.Run(2);
        return CityHud.Instance;
    }

    static void Click(Button button) { button.onClick.Invoke(); }

    static int Owned(ResourceTypes type) { return FENLAREXResourcesManager.Instance.GetResource(type); }

    [Fact]
    public void TheSeasonMerchantOpensASmallChestForEventKeysAndGivesItsReward()
    {
        CityHud hud = Boot();
        SeasonEventMerchantWindow window = hud.seasonEventMerchantWindow;
        // Gives 4 keys, one more than the small chest's cost of 3. That is why the chest shows "4"
        // and why 1 key is left after opening.
        FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HALLOWEEN_REGULAR_KEY, 4);
        int coins = Owned(ResourceTypes.HARD_COIN), stones = Owned(ResourceTypes.FORGESTONE);

        Click(hud.seasonMerchantButton);
        Assert.True(window.IsOpened);
        EngineLoop.Run(2);
        SeasonEventMerchantWindowChest small = window.chests[0];
        Assert.Equal("4", small.userResources.quantityText.text);
        Assert.Equal("SmallChest(Clone)", small.thumbnail.SnapshotName);

        // Opening spends the keys, closes the merchant window and fills the merchant rewards
        // window's registry. The coin and stone balances are compared with the earlier baseline
        // only after collect.
        Click(small.openButton.button);
        Assert.False(window.IsOpened);
        Assert.Equal(1, Owned(ResourceTypes.HALLOWEEN_REGULAR_KEY));
        RewardsRegistry reward = hud.merchantRewardsWindow.rewardsRegistry;
        // Coins and forge stones come from m_smallChestContent. The model path is
        // m_smallChestPath.
        Assert.Equal((5, 10, "Seasons/Halloween/SmallChest"), (reward.hardCoins, reward.resources["FORGESTONE"], reward.chestModelPath));

        Click(hud.merchantRewardsWindow.collectButton);
        Assert.Equal((coins + 5, stones + 10), (Owned(ResourceTypes.HARD_COIN), Owned(ResourceTypes.FORGESTONE)));
    }

    [Fact]
    public void WithTooFewKeysTheSeasonMerchantOffersToBuyThemWithHardCoins()
    {
        CityHud hud = Boot();
        SeasonEventMerchantWindow window = hud.seasonEventMerchantWindow;
        // Adds the difference to 200, so the balance is exactly 200 whatever the boot left. The
        // 120 coin price then leaves 80.
        FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, 200 - Owned(ResourceTypes.HARD_COIN));
        window.Open();
        EngineLoop.Run(2);
        SeasonEventMerchantWindowChest special = window.chests[1];

        // The player holds no special keys, so opening fails. The window stays open and the error
        // panel shows the not-enough-resources key.
        Click(special.openButton.button);
        Assert.True(window.IsOpened);
        Assert.Equal("SEASON_MERCHANT_CHEST_NOT_RESOURCES_ERROR_KEY", hud.errorMessageManager.messageText.text);
        Assert.True(hud.errorMessageManager.messagePanel.activeSelf);

        // The buy button swaps the merchant window for the buy-hard window, priced at 120 hard
        // coins for the 2 keys. Paying gives the keys, takes 200 - 120 = 80 coins off, and reopens
        // the merchant.
        Click(special.buyButton);
        Assert.False(window.IsOpened);
        Assert.True(hud.buyHardWindow.IsOpened);
        Assert.Equal(120, hud.buyHardWindow.hardButton.TotalHardCost);
        Click(hud.buyHardWindow.hardButton.button);
        Assert.Equal((2, 80), (Owned(ResourceTypes.HALLOWEEN_SPECIAL_KEY), Owned(ResourceTypes.HARD_COIN)));
        Assert.True(window.IsOpened);

        // The 2 bought keys pay the special chest's cost of 2, leaving 0.
        Click(special.openButton.button);
        RewardsRegistry reward = hud.merchantRewardsWindow.rewardsRegistry;
        Assert.Equal(0, Owned(ResourceTypes.HALLOWEEN_SPECIAL_KEY));
        // The special chest rolls its loot table twice. The sum counts each equipable as one roll
        // and every two resource units as one, so it equals 2 for any mix of the two that the
        // rolls pick.
        Assert.Equal(2, reward.equipables.Count + reward.resources.Values.Sum() / 2);
    }

    [Fact]
    public void TheSeasonMerchantShowsItsThemedWeaponsAndItsCountdown()
    {
        CityHud hud = Boot();
        SeasonEventMerchantWindow window = hud.seasonEventMerchantWindow;

        window.Open();
        EngineLoop.Run(1);
        // Weapons lists the thumbnails' snapshot names, which are the last path segments of
        // m_themeWeaponsPaths in order. The template used to build them stays inactive.
        Assert.Equal(new[] { "Scythe", "PumpkinMace" }, Weapons(window));
        Assert.False(window.weaponTemplate.gameObject.activeSelf);
        Assert.StartsWith("23h 59m", window.time.text);

        // Closing and reopening must not add entries: the list is still exactly the two weapons.
        window.Close();
        EngineLoop.Run(1);
        window.Open();
        Assert.Equal(new[] { "Scythe", "PumpkinMace" }, Weapons(window));

        // Initialising the template by hand and waiting a frame must leave no root object named
        // Scythe. The weapon model loaded for the thumbnail must not stay in the scene root.
        window.weaponTemplate.Initialize("Seasons/Halloween/Weapons/Scythe");
        EngineLoop.Run(1);
        Assert.Null(GameObject.Find("/Scythe"));
    }

    static string[] Weapons(SeasonEventMerchantWindow window)
    {
        // Without the includeInactive flag, GetComponentsInChildren skips inactive objects, so the
        // hidden weapon template is not listed.
        return window.GetComponentsInChildren<SeasonEventMerchantWindowWeapons>().Select(w => w.GetComponent<Thumbnail>().SnapshotName).ToArray();
    }

    static Merchant TheMerchant()
    {
        // The cast throws if the "Merchant" building is not a Merchant.
        return (Merchant)CityManager.Instance.GetBuilding("Merchant");
    }

    static bool Shown(Merchant merchant, string part)
    {
        // Find returns null for a missing child, so an unknown part name throws rather than
        // returning false.
        return merchant.meshTransform.Find(part).gameObject.activeSelf;
    }

    [Fact]
    public void TheMerchantShowsItsLockedLookUntilTheHeadquartersUnlocksItThenPlaysItsUnlock()
    {
        Boot();
        Merchant merchant = TheMerchant();
        // Below the required headquarters level, the merchant shows scaffolding and Tordo and
        // hides the stall and the merchant. Five steps later, Tordo's animation still isn't
        // playing.
        Assert.True(Shown(merchant, "Scaffolding") && Shown(merchant, "Tordo"));
        Assert.False(Shown(merchant, "Stall") || Shown(merchant, "Merchant"));
        EngineLoop.Run(5);
        Assert.Null(merchant.meshTransform.Find("Tordo").GetComponent<Animation>().playing);

        // Raises the headquarters level in gameData straight to requiredHqLevel. One step later
        // the building swaps to its unlocked look, plays TordoOpen and puts unlockBuildingSound on
        // SoundManager's AudioSource.
        GameFSM.gameData.buildings.Find(b => b.id == CityManager.HQ_ID).level = merchant.requiredHqLevel;
        EngineLoop.Run(1);
        Assert.False(Shown(merchant, "Scaffolding"));
        Assert.True(Shown(merchant, "Stall") && Shown(merchant, "Merchant") && Shown(merchant, "Tordo"));
        Assert.Equal("TordoOpen", merchant.meshTransform.Find("Tordo").GetComponent<Animation>().playing);
        Assert.Same(merchant.unlockBuildingSound, SoundManager.Instance.GetComponentInChildren<AudioSource>().clip);
    }

    [Fact]
    public void AVipPlayerOpensTheFreeChestGetsItsRewardAndWaitsItsCooldown()
    {
        CityHud hud = Boot();
        // A subscription that expires a month after server time makes the player VIP.
        GameFSM.gameData.UpdateSubscriptionExpirationDate(GSServer.Now.AddMonths(1));
        ChestController chest = TheMerchant().GetComponentInChildren<ChestController>();
        int coins = Owned(ResourceTypes.HARD_COIN);

        // SendMessage calls OnMouseUpAsButton as a mouse click would.
        chest.SendMessage("OnMouseUpAsButton");
        Assert.True(chest.IsOpened);
        // Thirty steps let the chest finish opening before the rewards window is read.
        EngineLoop.Run(30);
        RewardsRegistry reward = hud.merchantRewardsWindow.rewardsRegistry;
        Assert.True(hud.merchantRewardsWindow.gameObject.activeSelf);
        // The VIP chest gives 20 hard coins, 2 R2 transmutation stones and one equipable.
        Assert.Equal((20, 2, 1), (reward.hardCoins, reward.resources["FORGE_TRANSMUTATION_STONE_R2"], reward.equipables.Count));
        Click(hud.merchantRewardsWindow.collectButton);
        Assert.Equal(coins + 20, Owned(ResourceTypes.HARD_COIN));
        // Collecting credits the coins, adds the same registry object to pendingRewards and closes
        // the chest.
        Assert.Contains(reward, GameFSM.gameData.pendingRewards);
        Assert.False(chest.IsOpened);

        // A second click inside the cooldown is refused with VIP_CHEST_TIME_OPEN_ERROR. Moving the
        // server clock 24 hours ahead and stepping 40 times makes the chest open again.
        chest.SendMessage("OnMouseUpAsButton");
        Assert.False(chest.IsOpened);
        Assert.Equal("VIP_CHEST_TIME_OPEN_ERROR", hud.errorMessageManager.messageText.text);
        GSServer.AdvanceClock(TimeSpan.FromHours(24));
        EngineLoop.Run(40);
        chest.SendMessage("OnMouseUpAsButton");
        Assert.True(chest.IsOpened);
    }

    [Fact]
    public void APlayerWithoutVipIsOfferedVipAndTheShopOpensInItsVipMode()
    {
        CityHud hud = Boot();
        ChestController chest = TheMerchant().GetComponentInChildren<ChestController>();
        EngineLoop.Run(1);
        // Without a subscription, the chest is muted after one step.
        Assert.True(chest.IsMuted);

        // For a non-VIP player the click opens the VIP advert instead of the chest. "Yes" opens
        // the shop on its subscription info with the normal shop group hidden, and no reward is
        // queued.
        chest.SendMessage("OnMouseUpAsButton");
        Assert.False(chest.IsOpened);
        Assert.True(hud.freeChestForVIPAdvertWindow.IsOpened);
        Click(hud.freeChestForVIPAdvertWindow.yesButton);
        Assert.False(hud.freeChestForVIPAdvertWindow.IsOpened);
        Assert.True(GladiatorShopWindows.Instance.subscriptionInfoWindow.gameObject.activeSelf);
        Assert.False(GladiatorShopWindows.Instance.shopGrp.gameObject.activeSelf);
        Assert.Empty(GameFSM.gameData.pendingRewards);
    }

    static string OfferRunning(double hours)
    {
        // The offer starts an hour ago and ends the given number of hours from now. A negative
        // value gives an offer that has already ended.
        return EventOffer.Replace("START", Ms(-1).ToString()).Replace("END", Ms(hours).ToString());
    }

    static T[] Rows<T>(Transform content) where T : Component
    {
        // Only active children are returned, so hidden row templates or sections are not counted.
        return content.GetComponentsInChildren<T>();
    }

    [Fact]
    public void TheEventOfferButtonCountsDownAndOpensTheOfferWindowWithItsThreeTiers()
    {
        // With 47.5 hours left, the button shows "1d 23h", the 30 minutes dropped. The window adds
        // minutes and shows "1d 23h 29m" because a little time has passed since boot.
        CityHud hud = Boot(OfferRunning(47.5));
        EventOffersWindow window = hud.eventOffersWindow;
        EventOffersCityButton button = hud.eventOffersCityButton;
        Assert.True(button.gameObject.activeSelf);
        EngineLoop.Run(1);
        Assert.Equal("1d 23h", button.currentTimer.text);

        Click(button.button);
        Assert.True(window.IsOpened);
        // The offer window hides the resources HUD while open, and closing it shows the HUD again.
        Assert.False(hud.resourcesHud.activeSelf);
        EngineLoop.Run(1);
        Assert.StartsWith("1d 23h 29m", window.TimeText.text);
        Assert.False(window.eventBackground.gameObject.activeSelf);
        // Each tier has one featured row. The normal tier has no highlightRewards, so its
        // highlight section is hidden. The premium tier shows two highlight rows, the transmutable
        // and the forge stone entries.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { window.cheapColum, window.normalColum, window.premiumColum }.Select(c => Rows<FeaturedItemInfo>(c.featuredContent).Length));
        Assert.False(window.normalColum.highlightSection.activeSelf);
        Assert.Equal(2, Rows<HighlightItemInfo>(window.premiumColum.highlightContent).Length);
        window.Close();
        Assert.True(hud.resourcesHud.activeSelf);

        // Forty-eight hours passes the 47.5 hour end, and one step later there is no current event
        // offer.
        GSServer.AdvanceClock(TimeSpan.FromHours(48));
        EngineLoop.Run(1);
        Assert.Null(ShopOffersManager.Instance.CurrentEventOffer);
    }

    [Fact]
    public void WithoutARunningOfferTheEventOfferButtonHides()
    {
        // The offer ended half an hour ago, so the city button is hidden from the start.
        CityHud hud = Boot(OfferRunning(-0.5));
        Assert.False(hud.eventOffersCityButton.gameObject.activeSelf);
    }

    [Fact]
    public void ATiersBuyGoesToTheStoreWhichAnswersUnpaidAndNothingIsGiven()
    {
        CityHud hud = Boot(OfferRunning(47.5));
        EventOffersWindow window = hud.eventOffersWindow;
        Click(hud.eventOffersCityButton.button);
        int coins = Owned(ResourceTypes.HARD_COIN);
        RewardsRegistry shown = hud.merchantRewardsWindow.rewardsRegistry;

        // Buying the cheap tier opens a store transaction. The store answers within 5 steps
        // without payment, and the pending flag clears.
        Click(window.cheapColum.buyButton);
        Assert.True(ShopManager.Instance.PendingTransactions);
        Assert.True(EngineLoop.RunUntil(() => !ShopManager.Instance.PendingTransactions, 5));

        // Even with the premium product marked paid, the buy leaves the window open, the rewards
        // registry the same object and the coins unchanged, with nothing pending.
        UnityEngine.Purchasing.UnityPurchasing.MarkPaid("com.game.eventofferpremium");
        Click(window.premiumColum.buyButton);
        EngineLoop.Run(30);
        Assert.True(window.IsOpened);
        Assert.Same(shown, hud.merchantRewardsWindow.rewardsRegistry);
        Assert.Equal(coins, Owned(ResourceTypes.HARD_COIN));
        Assert.Empty(GameFSM.gameData.pendingRewards);
    }

    [Fact]
    public void ATierBoughtBehindTheCheckGivesItsThreeRewardGroupsInOneRewardWindow()
    {
        CityHud hud = Boot(OfferRunning(47.5));
        EventOffersWindow window = hud.eventOffersWindow;
        Click(hud.eventOffersCityButton.button);
        // The premium shop item is found by its inGameItemName. Calling OnPurchaseFinish directly
        // bypasses the store.
        BravoShopItem premium = ShopManager.Instance.ShopItems.Find(i => i.inGameItemName == "eventOffer_premium");

        // The cheap column receives the premium item and keeps the window open, so a column
        // ignores a purchase for another tier's item. The premium column closes the window and
        // shows the rewards.
        window.cheapColum.OnPurchaseFinish(premium, true, "", "", "T1", InAppValidator.ValidationResponses.Success);
        Assert.True(window.IsOpened);
        window.premiumColum.OnPurchaseFinish(premium, true, "", "", "T1", InAppValidator.ValidationResponses.Success);
        Assert.False(window.IsOpened);
        RewardsRegistry reward = hud.merchantRewardsWindow.rewardsRegistry;
        // The premium tier's featured statue and its highlighted 5 R4 transmutation stones and 40
        // forge stones all land in the one registry.
        Assert.Equal(("Statues/Inventory/Gold", 5, 40), (reward.statues.Single().itemOrPath, reward.resources["FORGE_TRANSMUTATION_STONE_R4"], reward.resources["FORGESTONE"]));
    }

    [Fact]
    public void TheRewardRowsShowTheFeaturedHighlightedAndRandomRewards()
    {
        CityHud hud = Boot(OfferRunning(47.5));
        EventOffersWindow window = hud.eventOffersWindow;
        Click(hud.eventOffersCityButton.button);
        EngineLoop.Run(2);
        // The hard coin icon is compared by sprite against the featured coin row's overrideSprite.
        Sprite coinIcon = FENLAREXResourcesManager.Instance.GetResourceIcon(ResourceTypes.HARD_COIN).sprite;

        FeaturedItemInfo coins = Rows<FeaturedItemInfo>(window.cheapColum.featuredContent).Single();
        Assert.Equal(("x50", coinIcon), (coins.quantityText.text, coins.itemSprite.overrideSprite));
        HighlightItemInfo potion = Rows<HighlightItemInfo>(window.cheapColum.highlightContent).Single();
        Assert.Equal("x2", potion.quantityText.text);
        Assert.Equal(FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R2), potion.rarityImage.color);
        // Consumable thumbnails use the item path with an "_Inventory" suffix.
        Assert.Equal("Consumables/HealingPotion_Inventory", potion.itemThumbnail.SnapshotName);
        RandomItemInfo[] random = Rows<RandomItemInfo>(window.cheapColum.RandomContent);
        // The random rows follow randomRewards: 30 hard coins labelled _HARD_COINS, then 3
        // equipables labelled _ITEMS, with the second row tinted in the R2 colour.
        Assert.Equal(new[] { ("x30", "_HARD_COINS"), ("x3", "_ITEMS") }, random.Select(r => (r.quantityText.text, r.itemText.text)));
        Assert.Equal(FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R2), random[1].typeSprite.color);

        FeaturedItemInfo booster = Rows<FeaturedItemInfo>(window.normalColum.featuredContent).Single();
        // The XpBooster row shows the consumable's time "24h", its amount "50" and four stars in
        // starColor.
        Assert.Equal(("24h", "50", 4), (booster.consumableTimeText.text, booster.consumableAmountText.text, booster.rarityStars.Count(star => star.color == booster.starColor)));
        FeaturedItemInfo statue = Rows<FeaturedItemInfo>(window.premiumColum.featuredContent).Single();
        // The statue row is identified by the "GOLD" snapshot and tinted with the R5 colour.
        Assert.Equal(("GOLD", FENLAREXEquipableItemManager.Instance.GetColorForRarity(Rarity.R5)), (statue.itemThumbnail.SnapshotName, statue.rarityImage.color));
        // Premium highlight rows keep the data's order: transmutable x5, then forge stone x40.
        Assert.Equal(new[] { "x5", "x40" }, Rows<HighlightItemInfo>(window.premiumColum.highlightContent).Select(r => r.quantityText.text));
    }

    /// <summary>
    /// Chest content that fills every content list at once, so one generation exercises them all.
    /// </summary>
    const string FullChest = """
        {"hardCoinsContent":10,"guaranteeStatues":[{"itemOrPath":"Statues/Inventory/Gold","quantityOrRolls":1,"rarity":"R5"}],
         "guaranteeConsumables":[{"itemOrPath":"Consumables/HealingPotion","quantityOrRolls":2}],
         "guaranteeTransmutable":[{"quantityOrRolls":4,"rarity":"R3"}],"guaranteeForgeStone":[{"quantityOrRolls":7}],
         "fixedItems":[{"itemOrPath":"City/Items/Sword","quantityOrRolls":2,"rarity":"R2"}],
         "guaranteeEquipable":[{"itemOrPath":"Merchant/VIPChestLoot","quantityOrRolls":1,"rarity":"R2"}],
         "ramdomContent":[{"itemOrPath":"Seasons/Halloween/SpecialChestLoot","quantityOrRolls":3}]}
        """;

    [Fact]
    public void AChestGivesEveryContentAtThePlayersLevelOrOnTheLootCurveAndRollsItsTables()
    {
        Boot();
        ChestReward.ChestRewardInfo chest = JsonUtility.FromJson<ChestReward.ChestRewardInfo>(FullChest);

        // The store's chests: items at the level, each table entry given once while one is left.
        RewardsRegistry reward = ShopManager.Instance.rewardGenerator.GenerateReward(chest, 12, "Chest");
        // Generated at level 12, coins, the statue, the potion and the forge stones come through
        // as listed in the content.
        Assert.Equal((10, "Statues/Inventory/Gold", "Consumables/HealingPotion", 7), (reward.hardCoins, reward.statues.Single().itemOrPath, reward.consumables.Single().itemOrPath, reward.resources["FORGESTONE"]));
        Assert.Equal(4 + 2, reward.resources["FORGE_TRANSMUTATION_STONE_R3"]);
        // The two swords from fixedItems come first, and the third equipable is a sword or a
        // dagger. The last two are the theme weapons, sorted before the comparison so the roll
        // order doesn't matter.
        Assert.Equal(new[] { "City/Items/Sword", "City/Items/Sword" }, reward.equipables.Take(2).Select(i => i.path));
        Assert.Contains(reward.equipables[2].path, new[] { "City/Items/Sword", "City/Items/Dagger" });
        Assert.Equal(new[] { "Seasons/Halloween/Weapons/PumpkinMace", "Seasons/Halloween/Weapons/Scythe" }, reward.equipables.Skip(3).Select(i => i.path).OrderBy(p => p));
        // The store's generator puts every equipable at exactly the requested level 12.
        Assert.All(reward.equipables, i => Assert.Equal(12, i.level));

        // The merchant's chests spread the items over the loot curve, 4 levels below to 4 above.
        RewardsRegistry curve = CityHud.Instance.seasonEventMerchantWindow.rewardGenerator.GenerateReward(chest, 12, "Chest", true, true);
        // 12 - 4 = 8 and 12 + 4 = 16. The next assertion fails only if every item landed on 12, so
        // the spread is really applied.
        Assert.All(curve.equipables, i => Assert.InRange(i.level, 8, 16));
        Assert.Contains(curve.equipables, i => i.level != 12);
    }
}
