/*
 * Each test boots a GameFSM until the city HUD exists, optionally sets the HQ level, then drives
 * windows by invoking their buttons' onClick handlers and checks the static GameFSM.gameData, UI
 * texts and the save file. StartCity must run first, since it fills the hud field and the helpers
 * read singletons that only exist after boot. Purchases and gladiator names are checked again by
 * reloading the save after a loop run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Statues as the city's HUD opens them: the inventory, the redeem window, the gladiator a statue gives
/// and statue rewards, in the windows of the HUD that the city builds.
/// </summary>
public class StatueTests : EngineTest
{
    /// <summary>
    /// The HUD captured by StartCity; after a return to the city it is compared against to find the
    /// newly built HUD.
    /// </summary>
    CityHud hud;

    /// <summary>
    /// The HQ level is written into game data only after the HUD exists, so the boot sequence is
    /// left untouched; the loop then runs briefly before the test starts.
    /// </summary>
    void StartCity(int hqLevel = 1)
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null, 300));
        // List.Find returns null when no building has the HQ id, so setting level would throw and
        // the test fails during setup.
        GameFSM.gameData.buildings.Find(building => building.id == CityManager.HQ_ID).level = hqLevel;
        hud = CityHud.Instance;
        EngineLoop.Run(2);
    }

    static StatueSO Statue(string id)
    {
        // Returns null for an id that no available statue type has.
        return FighterManager.Instance.statueTypesAvailables.Find(statue => statue.id == id);
    }

    static int Resource(ResourceTypes type)
    {
        return FENLAREXResourcesManager.Instance.GetResource(type);
    }

    static RewardsRegistry StatueReward(string path)
    {
        // One statue entry given by resource path and rolled once, stored as pending before it is
        // returned, so it appears in gameData.pendingRewards.
        RewardsRegistry reward = new RewardsRegistry();
        reward.statues.Add(new ChestReward.ItemOrLootTable { itemOrPath = path, quantityOrRolls = 1 });
        reward.StoreInPendingRewards();
        return reward;
    }

    [Fact]
    public void AnUnlockGroupStatueRewardGivesAGladiatorOfItsClassInTheCityAndWaitsElsewhere()
    {
        StartCity();
        int gladiators = GameFSM.gameData.fighters.Count;
        RewardsRegistry reward = StatueReward("Statues/Fighter_Statue_DW_Male");

        // On the world map, collecting is expected to leave the reward pending: the same single
        // reward stays listed with its statue and no gladiator is added.
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.mapState);
        PendingRewardsWindow mapRewards = AddInactive<PendingRewardsWindow>("MapRewards", out _);
        mapRewards.Open(reward);
        mapRewards.Collect();
        Assert.Same(reward, Assert.Single(GameFSM.gameData.pendingRewards));
        Assert.Single(reward.statues);
        Assert.Equal(gladiators, GameFSM.gameData.fighters.Count);

        GameFSM.Instance.GoToCityScene();
        // The check against the old hud is needed because that reference is not null and would
        // satisfy the wait at once.
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null && CityHud.Instance != hud, 30));
        CityHud.Instance.OpenPendingRewardsWindow(reward);
        CityHud.Instance.pendingRewardsWindow.Collect();

        Assert.Empty(GameFSM.gameData.pendingRewards);
        FighterData fighter = GameFSM.gameData.fighters.Last();
        Assert.Equal(gladiators + 1, GameFSM.gameData.fighters.Count);
        // The statue path is expected to give a dual-weapon gladiator with the DW_Male_01 look and
        // a rarity from R2 to R3.
        Assert.Equal((FighterTypes.DUAL_WEAPON, "DW_Male_01"), (fighter.type, fighter.visualPrefab));
        Assert.InRange(fighter.rarity, Rarity.R2, Rarity.R3);
        Assert.Contains(CityManager.Instance.fighterEntities, entity => entity.Data == fighter);
        // Unlike opening a statue from the redeem window, this reward shows the presentation
        // window without the name window.
        Assert.True(CityHud.Instance.gladiatorPresentationWindow.IsOpened);
        Assert.False(CityHud.Instance.writeTextWindow.IsOpened);
    }

    [Fact]
    public void TheInventoryShowsTheStatuesWithTheOwnedCountsAndACardOpensTheRedeemWindow()
    {
        StartCity();
        StatueInventoryWindow inventory = hud.statueInventoryWindow;
        GameFSM.gameData.AddStatue(Statue("BRONZE"));
        GameFSM.gameData.AddStatue(Statue("BRONZE"));

        hud.statuesButton.onClick.Invoke();
        // The grid holds one child for each available statue type, owned or not.
        Assert.Equal(FighterManager.Instance.statueTypesAvailables.Count, inventory.grid.childCount);
        StatueInfoGroup bronze = inventory.FindGroup("BRONZE"), gold = inventory.FindGroup("GOLD");
        // Two AddStatue calls give the owned count "2"; the name and description show the keys
        // built from the statue id.
        Assert.Equal(("STATUE_BRONZE", "STATUE_BRONZE_DESCRIPTION", "2"), (bronze.statueName.text, bronze.statueDescription.text, bronze.statuesOwned.text));
        // The owned-count badge is shown for the default group and for BRONZE, which is owned, and
        // hidden for GOLD, which is not; guaranteed items show only for GOLD.
        Assert.True(inventory.defaultStatueGroup.statuesOwned.transform.parent.gameObject.activeSelf);
        Assert.Equal((true, false), (bronze.statuesOwned.transform.parent.gameObject.activeSelf, gold.statuesOwned.transform.parent.gameObject.activeSelf));
        Assert.Equal((false, true), (bronze.guaranteeItemsContent.activeSelf, gold.guaranteeItemsContent.activeSelf));
        Assert.Equal(gold.bgColourSpecialUp, gold.frameGradient.vertex1);

        bronze.button.onClick.Invoke();
        Assert.True(hud.statueRedeemWindow.IsOpened);
        Assert.Equal("2", hud.statueRedeemWindow.infoState.availableStatues.text);

        // Closing and reopening must rebuild the grid without duplicating cards, so the child
        // count stays one per statue type.
        inventory.Close(false);
        EngineLoop.Run();
        inventory.Open();
        EngineLoop.Run();
        Assert.Equal(FighterManager.Instance.statueTypesAvailables.Count, inventory.grid.childCount);
    }

    [Fact]
    public void TheRedeemWindowShowsTheStatRangesForTheHqLevelAndGreysTheClassesItDoesNotAllow()
    {
        StartCity(3);
        StatueRedeemWindow redeem = hud.statueRedeemWindow;
        StatueSO silver = Statue("SILVER");
        redeem.Open(silver);

        StatMinMaxUIText[] stats = { redeem.attackStat, redeem.defenseStat, redeem.healthStat, redeem.armorStat, redeem.movementStat, redeem.damageStat };
        // At HQ level 3 the per-level bonus is added twice; for example min 10, max 14 and
        // perLevel 3 give "16 - 20". Ordering ranges by stat has to match the order of the six
        // text fields.
        Assert.Equal(silver.statRanges.OrderBy(range => range.stat).Select(range => (range.min + 2 * range.perLevel) + " - " + (range.max + 2 * range.perLevel)), stats.Select(stat => stat.statText.text));
        var groups = redeem.fighterTypesUnlocks.GetUnlocksGroups();
        // Only icons of unlock groups that need an HQ above 3 show their HQ label and use the
        // disabled material and colour.
        Assert.Equal(groups.Select(group => group.hqLevel > 3), redeem.iconList.Select(icon => icon.hqLevel.gameObject.activeSelf));
        Assert.Equal(groups.Select(group => group.hqLevel > 3), redeem.iconList.Select(icon => icon.fighterImage.material == icon.disabledMaterial && icon.fighterImage.color == icon.colorWhenDisable));
        // Four of the five stars are active; the first two are opaque and the rest are drawn at
        // half alpha.
        Assert.Equal(new[] { true, true, true, true, false }, redeem.rarityStars.stars.Select(star => star.gameObject.activeSelf));
        Assert.Equal(new[] { 1f, 1f, 0.5f, 0.5f, 0.5f }, redeem.rarityStars.stars.Select(star => star.color.a));
        Assert.NotNull(redeem.render3D.texture);
        Assert.Same(redeem.objRenderer.GetRenderTexture(), redeem.render3D.texture);
        // No SILVER statue was added in this test, so the open button is disabled.
        Assert.False(redeem.infoState.openButton.interactable);
    }

    [Fact]
    public void AStatueIsBoughtWithResourcesAShortfallWithHardCoins()
    {
        StartCity();
        StatueRedeemWindow redeem = hud.statueRedeemWindow;
        GameFSM.gameData.resources["GOLD"] = 300;
        GameFSM.gameData.resources["HARD_COIN"] = 200;
        StatueSO bronze = Statue("BRONZE"), gold = Statue("GOLD");

        redeem.Open(bronze);
        // BRONZE costs a resource, so the hard-coin button is hidden and the resource button is
        // used.
        Assert.False(redeem.infoState.hardButton.gameObject.activeSelf);
        redeem.infoState.resourceButton.button.onClick.Invoke();
        // For example a cost of 500 with 300 gold gives a shortfall of 200, which the buy window
        // prices in hard coins through ConvertToHardCoin.
        int shortfall = bronze.cost.quantity - 300;
        Assert.True(hud.buyHardWindow.IsOpened);
        Assert.Equal(FENLAREXResourcesManager.Instance.ConvertToHardCoin(ResourceTypes.GOLD, shortfall), hud.buyHardWindow.hardButton.TotalHardCost);
        hud.buyHardWindow.hardButton.button.onClick.Invoke();
        // Paying the shortfall spends all gold and only the converted hard coins.
        Assert.Equal((0, 200 - FENLAREXResourcesManager.Instance.ConvertToHardCoin(ResourceTypes.GOLD, shortfall)), (Resource(ResourceTypes.GOLD), Resource(ResourceTypes.HARD_COIN)));
        Assert.Equal(1u, GameFSM.gameData.GetOwnedStatues(bronze));
        Assert.Equal("1", redeem.infoState.availableStatues.text);
        EngineLoop.Run();
        // After a loop run the reloaded save also holds the bought statue.
        Assert.Equal(1u, SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, GameFSM.Instance.writeMode, true).GetOwnedStatues(bronze));

        redeem.Close(false);
        EngineLoop.Run();
        redeem.Open(gold);
        // GOLD is priced in hard coins, so only the hard button is shown.
        Assert.False(redeem.infoState.resourceButton.gameObject.activeSelf);
        int coins = Resource(ResourceTypes.HARD_COIN);
        redeem.infoState.hardButton.button.onClick.Invoke();
        Assert.Equal((1u, coins - gold.cost.quantity), (GameFSM.gameData.GetOwnedStatues(gold), Resource(ResourceTypes.HARD_COIN)));
        // A second click is expected to change neither the owned count nor the coins.
        redeem.infoState.hardButton.button.onClick.Invoke();
        Assert.Equal((1u, coins - gold.cost.quantity), (GameFSM.gameData.GetOwnedStatues(gold), Resource(ResourceTypes.HARD_COIN)));
    }

    [Fact]
    public void OpeningAStatueGivesAGladiatorOfAnAllowedClassAndRarityNamedThroughTheNameWindow()
    {
        StartCity(3);
        StatueRedeemWindow redeem = hud.statueRedeemWindow;
        StatueSO silver = Statue("SILVER");
        GameFSM.gameData.AddStatue(silver);
        int gladiators = GameFSM.gameData.fighters.Count;

        redeem.Open(silver);
        Assert.True(redeem.infoState.openButton.interactable);
        // Opening spends the statue, closes the redeem window and adds one gladiator whose class
        // comes from an unlock group allowed at HQ 3 and whose rarity lies in the statue's range.
        redeem.infoState.openButton.onClick.Invoke();
        Assert.False(redeem.IsOpened);
        Assert.True(hud.gladiatorPresentationWindow.IsOpened);
        FighterData fighter = GameFSM.gameData.fighters.Last();
        Assert.Equal(gladiators + 1, GameFSM.gameData.fighters.Count);
        var allowed = FighterManager.Instance.fighterTypeUnlockTable.GetUnlocksGroups().Where(group => group.hqLevel <= 3).ToArray();
        var look = FighterManager.Instance.fighterTypeUnlockTable.SearchFighterUnlock(fighter.visualPrefab);
        Assert.Contains(allowed, group => group.unlockGroup == look.unlockGroup && group.fighterType == fighter.type);
        Assert.InRange(fighter.rarity, silver.minRarity, silver.maxRarity);
        Assert.Equal(0u, GameFSM.gameData.GetOwnedStatues(silver));

        WriteTextWindow nameWindow = hud.writeTextWindow;
        Assert.True(nameWindow.IsOpened);
        // The name field starts with the generated name of the new gladiator.
        Assert.Equal(fighter.name, nameWindow.inputField.text);
        EngineLoop.Run();
        // A name of only spaces is refused and the window stays open; "Maximus" is then accepted
        // and reaches the HUD, the city entity and, after a loop run, the save.
        nameWindow.inputField.text = "  ";
        nameWindow.confirmButton.onClick.Invoke();
        Assert.True(nameWindow.IsOpened);
        nameWindow.inputField.text = "Maximus";
        nameWindow.confirmButton.onClick.Invoke();
        Assert.False(nameWindow.IsOpened);
        Assert.Equal("Maximus", hud.gladiatorPresentationWindow.gladiatorName.text);
        Assert.Contains(CityManager.Instance.fighterEntities, entity => entity.GetGladiatorName() == "Maximus");
        EngineLoop.Run();
        Assert.Contains(SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, GameFSM.Instance.writeMode, true).fighters, saved => saved.id == fighter.id && saved.name == "Maximus");
    }

    [Fact]
    public void NoStatueOpensWhenTheResidencesAreFull()
    {
        StartCity();
        StatueRedeemWindow redeem = hud.statueRedeemWindow;
        StatueSO bronze = Statue("BRONZE");
        GameFSM.gameData.AddStatue(bronze);
        // A non-null result from CanHireFighter marks the residences as full and is the text shown
        // in maxGladiators; the "f" plus count ids keep the added fighters distinct.
        while (CityManager.Instance.CanHireFighter() == null)
        {
            GameFSM.gameData.fighters.Add(new FighterData { id = "f" + GameFSM.gameData.fighters.Count });
        }

        redeem.Open(bronze);
        Assert.False(redeem.infoState.openButton.interactable);
        Assert.Equal(CityManager.Instance.CanHireFighter(), redeem.infoState.maxGladiators.text);
    }
}
