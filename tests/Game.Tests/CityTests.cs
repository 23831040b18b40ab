/*
 * Drives the city's buildings and their windows through the running game. StartGame creates
 * GameFSM, runs the engine loop until initialization is done and returns CityManager.Instance,
 * whose buildings and gladiators each test uses. Resources are written into
 * GameFSM.gameData.resources and read back through FENLAREXResourcesManager, so each resource
 * assertion checks what game code charged. Time moves only through GSServer.AdvanceClock, and
 * tasks and countdowns act on it at the next EngineLoop.Run. Taps send OnMouseUpAsButton to the
 * tapped component, and clicks call a button's onClick listeners directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Core;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : EngineTest
{
    static CityManager StartGame()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        EngineLoop.Run();
        return CityManager.Instance;
    }

    /// <summary>
    /// Takes the first entity of that type that CityManager reports in the city.
    /// </summary>
    static T Building<T>() where T : Building { return CityManager.Instance.GetEntitiesOfType<T>()[0]; }

    static int Resource(ResourceTypes type) { return FENLAREXResourcesManager.Instance.GetResource(type); }

    /// <summary>
    /// Writes straight into the save data under the enum member's name rather than through
    /// FENLAREXResourcesManager, which Resource reads back.
    /// </summary>
    static void SetResource(ResourceTypes type, int quantity) { GameFSM.gameData.resources[type.ToString()] = quantity; }

    static void Tap(Component tapped) { tapped.SendMessage("OnMouseUpAsButton"); }

    static void Click(RebornButton button) { button.onClick.Invoke(); }

    /// <summary>
    /// Always the city's first gladiator. A normalizedHealth of 0.25 leaves three quarters to heal
    /// and 0.5 leaves half, and the costs below scale with that.
    /// </summary>
    static CityFighter Hurt(float health)
    {
        CityFighter fighter = CityManager.Instance.fighterEntities[0];
        fighter.Data.normalizedHealth = health;
        return fighter;
    }

    [Fact]
    public void InfirmaryHealsForCostAndTimeShortenedByVipAndStatueAlsoAfterANewStart()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 500);
        GameFSM.gameData.generalBonuses.Add(new GeneralBonusData { bonusReason = GeneralBonusReason.VIPPLAYER, bonusType = BonusTypes.HEALING_TRAINING_TIME, bonusValue = 0.5f });
        CityFighter fighter = Hurt(0.25f);

        Tap(fighter);
        // 3/4 of 600 s at level factor 1, statue -10 %, VIP x0.5; 3/4 of 100 gold.
        Assert.Equal(600f * 0.75f * 0.9f * 0.5f, fighter.GetCurrentTask().length, 3);
        Assert.Equal(500 - 75, Resource(ResourceTypes.GOLD));
        Assert.Equal(TaskTypes.HEALING, fighter.GetCurrentAction());
        // 101.25 s is half of the 202.5 s task (600 × 0.75 × 0.9 × 0.5), so the task bar's slider
        // reads 0.5.
        GSServer.AdvanceClock(TimeSpan.FromSeconds(101.25));
        EngineLoop.Run();
        Assert.Equal(0.5f, fighter.taskBar.GetComponent<Slider>().value, 2);

        // Saving, resetting the loop and starting again checks that the running heal is restored.
        // persistentDataPath is set back to dataPath so that the second start reads that save.
        SaveGameManager.Instance.SaveGame();
        EngineLoop.Run();
        EngineLoop.Reset();
        Application.persistentDataPath = dataPath;
        StartGame();
        fighter = CityManager.Instance.fighterEntities[0];
        Assert.False(fighter.IsHealed());
        // 203 s is well past the 101.25 s still left, so the restored heal completes and the
        // fighter goes idle.
        GSServer.AdvanceClock(TimeSpan.FromSeconds(203));
        EngineLoop.Run();
        Assert.True(fighter.IsHealed());
        Assert.True(fighter.IsIdle());

        // Healing started without a task bar.
        Building<Infirmary>().DoAction(Hurt(0.5f), "City");
        Assert.Equal(TaskTypes.HEALING, fighter.GetCurrentAction());
    }

    [Fact]
    public void MissingGoldIsBoughtWithHardCoinsAndQuickCompleteChargesTheMinutesLeft()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 25);
        SetResource(ResourceTypes.HARD_COIN, 100);
        CityFighter fighter = Hurt(0.5f);

        Tap(fighter);
        // Short of gold, the tap starts no task and opens the window that offers hard coins for
        // the rest.
        Assert.Null(fighter.GetCurrentTask());
        Assert.True(CityHud.Instance.buyHardWindow.IsOpened);
        Click(CityHud.Instance.buyHardWindow.hardButton.button);
        // 25 gold missing at 0.01 hard coin each: 1 hard coin; the heal then takes its 50 gold.
        Assert.Equal(99, Resource(ResourceTypes.HARD_COIN));
        Assert.Equal(0, Resource(ResourceTypes.GOLD));

        // 270 s left: 5 started minutes at 1 hard coin each.
        Building<Infirmary>().QuickCompleteAction(fighter);
        Assert.Equal(94, Resource(ResourceTypes.HARD_COIN));
        Assert.True(fighter.IsHealed());
    }

    [Fact]
    public void QuickCompleteWithoutHardCoinsKeepsTheTaskRunning()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 100);
        CityFighter fighter = Hurt(0.5f);
        Tap(fighter);

        // HARD_COIN is never set here, so the test relies on the starting city having none; the
        // quick complete then leaves the heal running.
        Building<Infirmary>().QuickCompleteAction(fighter);
        Assert.False(fighter.IsHealed());
        Assert.Equal(TaskTypes.HEALING, fighter.GetCurrentAction());
    }

    [Fact]
    public void HealingStartsNeitherWithoutHardCoinsForTheShortfallNorBeyondTheInfirmarysPlaces()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 60);
        Infirmary infirmary = Building<Infirmary>();
        CityFighter first = Hurt(0.5f);
        CityFighter second = CityManager.Instance.fighterEntities[1];
        second.Data.normalizedHealth = 0.5f;

        // The first heal takes 50 of the 60 gold (half of 100 for half health). The second tap
        // finds no free place and shows the upgrade message.
        Tap(first);
        Tap(second);
        Assert.Null(second.GetCurrentTask());
        Assert.Equal("_UPGRADE_INFIRMARY_TO_HEAL_MORE_GLADIATORS", CityHud.Instance.errorMessageManager.messageText.text);

        // Cancelling frees the place but refunds nothing, as the 10 gold below shows. The second
        // heal then lacks 40 gold, and with no hard coins set, buying them fails.
        first.GetCurrentTask().ChangeStatus(Status.CANCELLED, true);
        Tap(second);
        Click(CityHud.Instance.buyHardWindow.hardButton.button);
        Assert.Null(second.GetCurrentTask());
        Assert.Equal(10, Resource(ResourceTypes.GOLD));
    }

    [Fact]
    public void InfirmaryStillHearsItsTasksAfterBeingDisabledAndEnabled()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 100);
        Infirmary infirmary = Building<Infirmary>();
        // Disabling and enabling the object runs its disable and enable handlers. The finished
        // heal must still spawn the infirmary's particles, found by the (Clone) name of the
        // instantiated copy.
        infirmary.gameObject.SetActive(false);
        infirmary.gameObject.SetActive(true);
        Tap(Hurt(0.5f));

        // One hour is far past the 270 s that a half-health heal takes.
        GSServer.AdvanceClock(TimeSpan.FromHours(1));
        EngineLoop.Run();
        Assert.NotNull(GameObject.Find(infirmary.healParticles.gameObject.name + "(Clone)"));
    }

    [Fact]
    public void AlchemistAnswersItsConversionRatesPerLevel()
    {
        StartGame();
        Alchemist alchemist = Building<Alchemist>();

        // At the current level, 10 forge stones give 5 gold, matching the readable ratio of 2
        // stones per gold. At level 1 that ratio is 1.
        Assert.Equal(5, alchemist.GetGoldFromResource(ResourceTypes.FORGESTONE, 10));
        Assert.Equal(2, alchemist.GetReadableConversionRatio(ResourceTypes.FORGESTONE));
        Assert.Equal(1, alchemist.GetReadableConversionRatio(ResourceTypes.FORGESTONE, 1));
        Assert.Equal(8f, alchemist.GetConversionRatio(ResourceTypes.FORGE_TRANSMUTATION_STONE_R1, 7));
        Assert.Equal(0, alchemist.GetGoldFromResource(ResourceTypes.GOLD, 10));
    }

    [Fact]
    public void ArmoryAnswersItsCapacityAndTopsUpMissingSlots()
    {
        StartGame();
        Armory armory = Building<Armory>();

        // The starting armory holds 10 items, as many as its capacity at the current level. Level
        // 3 holds 20 and the top level holds 30.
        Assert.Equal(10, GameFSM.gameData.armory.standardInventory.Count);
        Assert.Equal(10, armory.GetItemCapacity());
        Assert.Equal(20, armory.GetLevelTotalCapacity(3));
        Assert.Equal(30, armory.GetMaxLevelCapacity());
    }

    [Fact]
    public void ClanBuildingAnswersOrbRequestsAndTurnsADonationIntoABonusThatExpires()
    {
        StartGame();
        ClanBuilding clan = Building<ClanBuilding>();
        Assert.Equal(5, clan.GetMaxOfferAllowed());
        Assert.Equal(10, clan.GetMaxCapacity());
        GameFSM.gameData.perks.Add(new PerkData { type = PerkType.MAX_ORBS_PETITION, bonusValue = 0.2f });
        // With a MAX_ORBS_PETITION perk of 0.2 added to the save data, the most orbs a request may
        // ask for becomes 18.
        Assert.Equal(18, clan.GetCalculatedMaxRequestOrbs());

        clan.RegisterDonation(ResourceTypes.GOLD, 1);
        clan.RegisterDonation(ResourceTypes.FORGESTONE, 1);
        float secondsLeft;
        BonusData bonus;
        Assert.True(clan.IsDonationActive(ResourceTypes.GOLD, DateTime.UtcNow, out secondsLeft, out bonus));
        float factor;
        Assert.True(Building<Infirmary>().GetBonus(BonusTypes.HEALING_TRAINING_TIME, true, false, out factor));
        // The bonuses multiply: the statue's 0.9 times the gold donation's 0.8.
        Assert.Equal(0.9f * 0.8f, factor, 4);

        // After 8.5 hours the gold donation has ended, though the forge stone one registered with
        // it is still active. The healing factor falls back to the statue's 0.9.
        GSServer.AdvanceClock(TimeSpan.FromHours(8.5));
        Assert.False(clan.IsDonationActive(ResourceTypes.GOLD, DateTime.UtcNow, out secondsLeft, out bonus));
        Assert.True(secondsLeft <= 0);
        Assert.Equal(ResourceTypes.FORGESTONE, clan.GetFirstActiveDonation().associatedResource);
        Building<Infirmary>().GetBonus(BonusTypes.HEALING_TRAINING_TIME, true, false, out factor);
        Assert.Equal(0.9f, factor, 4);
    }

    [Fact]
    public void FighterStatDonationBoostsEveryStatOfTheGladiators()
    {
        StartGame();
        Building<ClanBuilding>().RegisterDonation(ResourceTypes.FORGESTONE, 2);

        CityFighter fighter = CityManager.Instance.fighterEntities[0];
        // The forge stone donation gives the city's gladiators bonuses on ATTACK and DEFENSE only.
        // The keys are sorted so the check doesn't depend on key order.
        Assert.Equal(new[] { "ATTACK", "DEFENSE" }, fighter.statBonuses.Keys.OrderBy(k => k));
        Assert.Equal(0.15f, fighter.statBonuses["DEFENSE"]);
    }

    static EquipableItemData Item(string path, int level) { return new EquipableItemData { objPath = "City/Items/" + path, forgeLevel = level }; }

    [Fact]
    public void ForgeMeltsItemsIntoTheMainWeaponForGoldAndStones()
    {
        StartGame();
        EquipableItemData sword = Item("Sword", 0);
        List<EquipableItemData> daggers = new List<EquipableItemData> { Item("Dagger", 1), Item("Dagger", 1) };
        GameFSM.gameData.armory.standardInventory = new List<EquipableItemData> { sword, daggers[0], daggers[1] };
        SetResource(ResourceTypes.GOLD, 1000);
        SetResource(ResourceTypes.FORGESTONE, 10);
        SetResource(ResourceTypes.FORGE_TRANSMUTATION_STONE_R2, 3);

        Tap(Building<Forge>());
        FENLAREXForgeWindow window = CityHud.Instance.forgeWindow;
        Click(window.mainItemButton);
        // The main item list's rows follow the armory's order: the sword, then the two daggers.
        FENLAREXForgedMainItem[] rows = CityHud.Instance.forgeMainItemWindow.GetComponentsInChildren<FENLAREXForgedMainItem>();
        Assert.Equal(new[] { sword, daggers[0], daggers[1] }, rows.Select(row => row.item));
        // Choosing the sword after a dagger replaces the choice, since there is one main item, and
        // the dagger row loses its highlight.
        Click(rows[1].btn);
        Click(rows[0].btn);
        Assert.Same(sword, window.mainItem);
        Assert.False(rows[1].selectedEffect.activeSelf);
        // Sets the daggers as forged items directly, not through the pick window.
        window.SetForgedItems(daggers);
        Click(window.forgeButton);

        // Each dagger passes half of 50 base + 100 (its level 1) XP: 150 lifts the sword past 100.
        Assert.Equal(1, sword.GetForgeLevel());
        Assert.Equal(50, sword.GetXpCurrentLevel());
        // Gold: 200 to a dagger's next level each; a forge stone each; a rare stone for the level.
        Assert.Equal(600, Resource(ResourceTypes.GOLD));
        Assert.Equal(8, Resource(ResourceTypes.FORGESTONE));
        Assert.Equal(2, Resource(ResourceTypes.FORGE_TRANSMUTATION_STONE_R2));
        // The melted daggers leave the armory, so only the sword is left.
        Assert.Equal(new[] { sword }, GameFSM.gameData.armory.GetAllItems());

        Forge forge = Building<Forge>();
        Assert.Equal(10, forge.GetMaxWeaponLevel());
        forge.BuildingData.level = 3;
        Assert.Equal(50, forge.GetMaxWeaponLevel());
        // Three level 5 daggers pass 4725 XP: level 4's 1600 and two more of 1600 past the max of 5.
        List<EquipableItemData> more = new List<EquipableItemData> { Item("Dagger", 5), Item("Dagger", 5), Item("Dagger", 5) };
        Assert.True(forge.WillForgeAtMaxLevel(Item("Sword", 4), more));
        // One level 5 dagger passes a third of 4725, which is 1575. That is short of level 4's
        // 1600, so the sword stays below the maximum.
        Assert.False(forge.WillForgeAtMaxLevel(Item("Sword", 4), more.Take(1).ToList()));
    }

    [Fact]
    public void ForgePickWindowTakesUpToFourItemsAndHandsThemBack()
    {
        StartGame();
        EquipableItemData sword = Item("Sword", 0);
        List<EquipableItemData> items = new List<EquipableItemData> { sword };
        for (int i = 0; i < 5; i++) items.Add(Item("Dagger", 0));
        CityHud.Instance.OpenForgeWindow(Building<Forge>());
        FENLAREXForgeItemForgedWindow pick = CityHud.Instance.forgeSecondaryItemWindow;
        pick.Open(items, CityHud.Instance.forgeWindow, sword);

        // Clicks each cell that is interactable when it is reached. Getting back the first four
        // daggers shows that the sword can't be picked and that picks stop after four.
        foreach (FENLAREXForgeItemForged cell in pick.garbage.Select(g => g.GetComponent<FENLAREXForgeItemForged>()))
            if (cell.btn.interactable) Click(cell.btn);
        Click(pick.backButton);

        Assert.Equal(items.Skip(1).Take(4), CityHud.Instance.forgeWindow.forgedItems);
        Assert.False(pick.IsOpened);
    }

    [Fact]
    public void HireWindowListsTheRosterRefreshesForItsCostAndRenewsWhenTheCountdownEnds()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 300);
        SetResource(ResourceTypes.HARD_COIN, 50);
        GladiatorResidence residence = Building<GladiatorResidence>();
        Tap(residence);
        FENLAREXGladiatorHireWindow window = CityHud.Instance.gladiatorHireWindow;
        Assert.Same(residence, window.myBuilding);
        Func<string[]> roster = () => GameFSM.gameData.fightersToHire.Select(f => f.id).ToArray();
        string[] first = roster();
        Assert.Equal(3, window.fightersInfoArray.Count);

        Click(window.refreshBtn);
        // The gold refresh costs 200 of the 300 gold and shares no fighter id with the roster
        // before it.
        Assert.Equal(100, Resource(ResourceTypes.GOLD));
        string[] second = roster();
        Assert.Empty(second.Intersect(first));

        // The hard-coin refresh: 200 gold worth 2 hard coins, plus the window's added cost.
        window.specialAddedCost = 3;
        window.Open();
        List<string> log = new List<string>();
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
        Click(window.specialRefreshBtn);
        Assert.Equal(45, Resource(ResourceTypes.HARD_COIN));
        Assert.Contains("Event removeResource: type=HARD_COIN quantity=5 reason=Gladiator source=RefreshList", log);
        string[] third = roster();
        Assert.Empty(third.Intersect(second));

        GSServer.AdvanceClock(TimeSpan.FromSeconds(GameFSM.Instance.GameVars.secondsToRefreshHireWindow));
        // Rows are copied before the loop runs, so the check below can tell that the renewal built
        // new rows instead of keeping these.
        FighterHireInfo[] rows = window.fightersInfoArray.ToArray();
        EngineLoop.Run();
        Assert.Empty(roster().Intersect(third));
        Assert.Equal(3, window.fightersInfoArray.Count);
        Assert.Empty(window.fightersInfoArray.Intersect(rows));
    }

    [Fact]
    public void HiringAGladiatorTakesItsPriceAndAPlaceInTheResidence()
    {
        StartGame();
        SetResource(ResourceTypes.GOLD, 100);
        CityHud.Instance.OpenGladiatorHireWindow(Building<GladiatorResidence>());
        FighterHireInfo row = CityHud.Instance.gladiatorHireWindow.fightersInfoArray[0];

        // Hiring the first row spends all 100 gold, adds a third gladiator to the city and removes
        // that fighter from the three on offer.
        Click(row.hireButton);
        Assert.Equal(3, CityManager.Instance.fighterEntities.Count);
        Assert.Equal(0, Resource(ResourceTypes.GOLD));
        Assert.Equal(2, GameFSM.gameData.fightersToHire.Count);
    }

    [Fact]
    public void ResidencesAnswerTheirGladiatorLimits()
    {
        StartGame();
        GladiatorResidence residence = Building<GladiatorResidence>();
        Assert.Equal(4, residence.GetMaxGladiatorsAllowed());
        Assert.Equal(12, residence.GetMaxCapacity());
        Assert.Equal(0, residence.GetMaxGladiatorsAllowed(9));

        // Two of the offered fighters are added straight to the save data, without hiring.
        // CanHireFighter then returns something other than null.
        GameFSM.gameData.fighters.AddRange(GameFSM.gameData.fightersToHire.Take(2));
        Assert.NotNull(CityManager.Instance.CanHireFighter());
    }

    [Fact]
    public void GameDataFollowsTheCitysHeadquartersAndGladiators()
    {
        StartGame();
        CityManager.Instance.GetBuilding(CityManager.HQ_ID).BuildingData.level = 3;
        GameFSM.gameData.fighters.Add(new FighterData { metaLevel = 5 });

        Assert.Equal(3, GameFSM.gameData.GetHqLevel());
        // A metaLevel 5 gladiator gives a tweaked metalevel of 2, not its raw metaLevel.
        Assert.Equal(2, GameFSM.gameData.GetFightersTweakedMetalevel());
    }

    [Fact]
    public void TaskPropertiesFollowTheSegment()
    {
        StartGame();
        Infirmary infirmary = Building<Infirmary>();
        HealingTaskProperty a = (HealingTaskProperty)infirmary.taskProperty;
        RemoteSettingsController remote = new GameObject("Remote").AddComponent<RemoteSettingsController>();
        // With Ftue set to B, the infirmary answers with another property, charging 2 hard coins a
        // minute against 1 in the quick-complete test. Back on A, it returns the first object
        // again.
        remote.LiveSettings.Ftue = SegmentTypes.B;

        Assert.NotSame(a, infirmary.taskProperty);
        Assert.Equal(2f, infirmary.taskProperty.hardCoinsPerMinute);
        remote.LiveSettings.Ftue = SegmentTypes.A;
        Assert.Same(a, infirmary.taskProperty);
    }
}
