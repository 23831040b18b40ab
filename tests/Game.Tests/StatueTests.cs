using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Statues as the city's HUD opens them: the inventory, the redeem window, the gladiator a statue gives
/// and statue rewards; the windows stand in for the HUD's prefab (the test is the scene).
/// </summary>
public class StatueTests : EngineTest
{
    CityHud hud;

    void StartCity()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null, 300));
        StartCityWindows();
        EngineLoop.Run(2);
    }

    static RewardsRegistry StatueReward(string path)
    {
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
        RewardsRegistry reward = StatueReward("Statues/Rewards/UnlockDualWeapon");

        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.mapState);
        PendingRewardsWindow mapRewards = AddInactive<PendingRewardsWindow>("MapRewards", out _);
        mapRewards.Open(reward);
        mapRewards.Collect();
        Assert.Same(reward, Assert.Single(GameFSM.gameData.pendingRewards));
        Assert.Single(reward.statues);
        Assert.Equal(gladiators, GameFSM.gameData.fighters.Count);

        GameFSM.Instance.GoToCityScene();
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null && CityHud.Instance != hud, 30));
        StartCityWindows();
        CityHud.Instance.OpenPendingRewardsWindow(reward);
        CityHud.Instance.pendingRewardsWindow.Collect();

        Assert.Empty(GameFSM.gameData.pendingRewards);
        FighterData fighter = GameFSM.gameData.fighters.Last();
        Assert.Equal(gladiators + 1, GameFSM.gameData.fighters.Count);
        Assert.Equal((FighterTypes.DUAL_WEAPON, "DW_Male_01"), (fighter.type, fighter.visualPrefab));
        Assert.InRange(fighter.rarity, Rarity.R2, Rarity.R3);
        Assert.Contains(CityManager.Instance.fighterEntities, entity => entity.Data == fighter);
        Assert.True(CityHud.Instance.gladiatorPresentationWindow.IsOpened);
        Assert.False(CityHud.Instance.writeTextWindow.IsOpened);
    }

    void StartCityWindows()
    {
        hud = CityHud.Instance;
        hud.gladiatorPresentationWindow = AddInactive<GladiatorPresentationWindow>("GladiatorPresentation", out _);
        hud.writeTextWindow = AddInactive<WriteTextWindow>("WriteText", out _);
    }
}
