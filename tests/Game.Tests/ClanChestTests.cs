/*
 * Plays a clan's chest challenge from login to reward against scripted server replies kept in this
 * class's fields. ServeClan registers handlers that create a challenge, track its score and goals,
 * and clear it when finished; Start boots the game and writes the tier config into the controller
 * before initialisation ends. The first test posts a score, watches the panel's bar, texts and
 * checks follow it, then completes the task and expects a single tier-1 reward and a fresh
 * challenge. The second test shows that a two-member clan never gets a challenge.
 */
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The clan chest challenge as a player meets it: the start logs in and initialises the controller
/// for the player's clan, against a small clan server kept by the test.
/// </summary>
public class ClanChestTests : EngineTest
{
    /// <summary>
    /// One tier covers clans of 3 to 50 members, with goals of 100, 200 and 300 points and rewards
    /// of 10, 20 and 40 hard coins.
    /// </summary>
    const string Config = """
        {"m_clanChestChallengeTiers":[{"m_minClanMembers":3,"m_maxClanMembers":50,"m_chestTier1":100,"m_chestTier2":200,"m_chestTier3":300}],
         "m_chestTier1Reward":{"hardCoinsContent":10},"m_chestTier2Reward":{"hardCoinsContent":20},"m_chestTier3Reward":{"hardCoinsContent":40}}
        """;

    /// <summary>
    /// The clan's current challenge as the team request reports it; null until one is created and
    /// again after FINISH_CLAN_TASK.
    /// </summary>
    string clanChestId;
    /// <summary>
    /// Attempts counts every create request, created only the successful ones; score and the three
    /// goals describe the current challenge.
    /// </summary>
    int attempts, created, score, goal1, goal2, goal3;
    bool finished;

    ClanChestChallengeController controller;
    ClanChestChallengeUI panel;

    void ServeClan(int members)
    {
        string memberList = string.Join(",", Enumerable.Range(1, members).Select(i => $$$"""{"id":"p{{{i}}}"}"""));
        GSServer.On("DeviceAuthenticationRequest", r => """{"userId":"p1"}""");
        // The challenge id goes out as a JSON null or a quoted string, so the game sees no
        // challenge until one exists.
        GSServer.On("GetMyTeamsRequest", r => $$$"""{"teams":[{"teamId":"t1","teamName":"Lions","members":[{{{memberList}}}]}],"scriptData":{"clanChestChallengeId":{{{(clanChestId == null ? "null" : "\"" + clanChestId + "\"")}}}}}""");
        GSServer.On("CREATE_CLAN_TASK", r =>
        {
            attempts++;
            // The same minimum as the config's tier: a smaller clan gets an error, and the attempt
            // is counted without anything being created.
            if (members < 3)
                return """{"error":{"ERROR_2":{"usersToChallenge":"REQUIRED"}}}""";
            // The prefix increment makes the first challenge "c1" and the next "c2". The goals are
            // copied from the request, so they come from the config written in Start, and score
            // and finished start over.
            clanChestId = "c" + ++created;
            (goal1, goal2, goal3, score, finished) = ((int)r.GetInt("scoreToWinTier1"), (int)r.GetInt("scoreToWinTier2"), (int)r.GetInt("scoreToWinTier3"), 0, false);
            return $$$"""{"scriptData":{"challengeId":"{{{clanChestId}}}"}}""";
        });
        GSServer.On("GET_CHALLENGE_DATA", r => $$$"""
            {"scriptData":{"leaderboard":[{"rank":1,"userName":"Ann","score1":{{{score}}},"userId":"p1"}],"participants":["p1"],
             "extraData":{"valueTier1":{{{goal1}}},"valueTier2":{{{goal2}}},"valueTier3":{{{goal3}}}},"endDate":1900000000000}}
            """);
        // HAS_FINISHED follows the finished flag that the first test sets before it pushes
        // TASK_COMPLETE.
        GSServer.On("IS_CHALLENGE_FINISHED", r => $$$"""{"scriptData":{"HAS_FINISHED":"{{{(finished ? "true" : "false")}}}","OUT_OF_DATE":"false"}}""");
        GSServer.On("POST_TO_LEADERBOARD", r =>
        {
            score += (int)r.GetInt("score1");
            // Each posted score is followed by a change notice pushed to the game, and the waits
            // on the bar rely on it.
            GSServer.Push("""{"@class":".ChallengeChangedMessage"}""");
            return "{}";
        });
        GSServer.On("FINISH_CLAN_TASK", r =>
        {
            clanChestId = null;
            return "{}";
        });
    }

    /// <summary>
    /// The handlers must exist before GameFSM is added, because login starts on its own. The config
    /// is written as soon as the controller exists, before initialisation finishes, so the create
    /// request already carries its goals.
    /// </summary>
    void Start(int members)
    {
        ServeClan(members);
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => ClanChestChallengeController.Instance != null, 10));
        controller = ClanChestChallengeController.Instance;
        // Only the fields named in Config are overwritten; the controller's other fields keep
        // their values.
        JsonUtility.FromJsonOverwrite(Config, controller);
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));

        new GameObject("ShopOffersManager").AddComponent<ShopOffersManager>();
        new GameObject("CityHud").AddComponent<CityHud>();
        panel = new GameObject("ClanChestPanel").AddComponent<ClanChestChallengeUI>();
    }

    T Part<T>(string name) where T : Component
    {
        return panel.transform.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Checks activeSelf only, so a hidden parent does not make a part count as hidden.
    /// </summary>
    bool Shown(string name)
    {
        return panel.transform.Find(name).gameObject.activeSelf;
    }

    [Fact]
    public void TheChallengeShowsProgressAndGivesItsRewardOnce()
    {
        Start(5);
        Assert.True(EngineLoop.RunUntil(() => controller.State == ClanChestChallengeState.InProgress, 30));
        Assert.Equal("c1", GameFSM.gameData.m_currentClanChestChallenge.ID);
        panel.Initialize();
        Assert.True(Shown("m_barGameObject"));
        // Only the tier being worked on shows score/goal; the others show just their goal.
        Assert.Equal(("0/100", "200", "300"), (Part<RebornText>("m_tier1Text").text, Part<RebornText>("m_tier2Text").text, Part<RebornText>("m_tier3Text").text));
        Assert.Equal(0f, Part<Slider>("m_bar").value);

        controller.PostClanChestScore(150);
        Assert.True(EngineLoop.RunUntil(() => Part<Slider>("m_bar").value > 0, 30));
        Assert.Equal(0.495f, Part<Slider>("m_bar").value, 3);
        Assert.True(Shown("m_tier1Check"));
        // Once 150 passes the first goal of 100, tier 2 becomes the current tier and shows the
        // score against 200.
        Assert.Equal("150/200", Part<RebornText>("m_tier2Text").text);
        Assert.True(GameFSM.gameData.m_currentClanChestChallenge.Participed);

        finished = true;
        GSServer.Push("""{"@class":".ScriptMessage","extCode":"TASK_COMPLETE","data":{"challengeId":"c1"}}""");
        Assert.True(EngineLoop.RunUntil(() => Shown("m_getRewardButton"), 30));
        Part<RebornButton>("m_getRewardButton").onClick.Invoke();
        // Claiming the reward sends FINISH_CLAN_TASK, which clears clanChestId, so the game
        // creates "c2" next.
        Assert.True(EngineLoop.RunUntil(() => clanChestId == "c2" && controller.State == ClanChestChallengeState.InProgress, 30));

        // 150 points passed 100 but not 200, so exactly one tier-1 reward of 10 hard coins is
        // expected, sent as a gift.
        RewardsRegistry reward = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.Equal((10, true), (reward.hardCoins, reward.isAGift));
        Assert.Same(reward, CityHud.Instance.pendingRewardsWindow.rewardsRegistry);
        Assert.Equal("c1", Assert.Single(GameFSM.gameData.onlineMessagesLog).id);
        Assert.Equal("c2", GameFSM.gameData.m_currentClanChestChallenge.ID);
        Assert.False(Shown("m_getRewardButton"));
        Assert.False(Shown("m_tier1Check"));
        Assert.Equal(0f, Part<Slider>("m_bar").value);
    }

    [Fact]
    public void TooFewMembersAreShownOnThePanel()
    {
        Start(2);
        // Two members are below the minimum of 3, so the first create request fails.
        Assert.True(EngineLoop.RunUntil(() => attempts == 1, 30));
        EngineLoop.Run(5);
        panel.Initialize();

        Assert.Equal(ClanChestChallengeState.ClanWithInsufficientMembers, controller.State);
        Assert.True(Shown("m_insufficientMembers"));
        Assert.False(Shown("m_barGameObject"));
        Assert.Equal((1, 0), (attempts, created));

        // A different error; the explicit Initialize that follows makes exactly one more attempt,
        // and 30 runs bring no further retries.
        GSServer.On("CREATE_CLAN_TASK", r => { attempts++; return """{"error":{"task":"FAILED"}}"""; });
        controller.Initialize();
        EngineLoop.Run(30);
        Assert.Equal(2, attempts);
    }
}
