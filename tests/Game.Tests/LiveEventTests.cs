/*
 * Loads live events from JSON collections served for GET_COLLECTION, then checks their parsed
 * definitions, which events are offered, and how their matches and screens behave. Each event
 * string holds PREVIEW, START and END placeholders that Dated fills with times in milliseconds
 * relative to the server clock, and Boot waits until the live event manager has a current event.
 * Trial is a fixed three-stage event with costs, lives, an XP multiplier and prerequisites;
 * Halloween is a random daily-combat season linked to a carnival. Later tests advance the server
 * clock to trigger daily resets and the end of the event, and the last test checks the game vars
 * download.
 */
using System;
using System.Linq;
using System.Reflection;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The live events as the start loads them from the server stand-in's collections, the event screen
/// that the city HUD opens, and the game vars download.
/// </summary>
public class LiveEventTests : EngineTest
{
    /// <summary>
    /// PREVIEW, START and END are replaced with times by Dated; m_constForContinue lists one cost
    /// per continue, by index.
    /// </summary>
    const string Trial = """
        {"id":"trial","m_liveMatchesType":"FIXED","m_liveMatchesId":"trial-matches","m_titleKey":"TRIAL_TITLE","m_descKey":"TRIAL_DESC",
         "m_lifeAttempts":3,"m_costForFirstPlay":[{"type":"GOLD","quantity":100}],"m_costForPlay":[{"type":"GOLD","quantity":50}],
         "m_constForContinue":[{"type":"HARD_COIN","quantity":10},{"type":"HARD_COIN","quantity":20}],"m_modifiedXp":true,"m_xpMultiplier":1.5,
         "m_extraFixedRewardsAllMatches":[{"type":"FORGESTONE","quantity":2}],
         "m_publicPreRequeriemtns":[{"preRequirementType":"HQ_LEVEL","preRequirementValue":1}],
         "m_privatePreRequeriemtns":[{"preRequirementType":"TUTORIAL_COMPLETED","preRequirementText":"FORGE"},{"preRequirementType":"HQ_LEVEL","preRequirementValue":4}],
         "previewDate":PREVIEW,"startDate":START,"endDate":END}
        """;

    /// <summary>
    /// Heroes are not allowed and at most one spear; the second stage has an override for HQ level
    /// 1 and up, and the first and third stages have special rewards.
    /// </summary>
    const string TrialMatches = """
        {"id":"trial-matches","m_fighterClassRestrictions":[{"fighterClass":"HERO","maxFighters":0},{"fighterClass":"SPEAR","maxFighters":1}],
         "m_chainedMatch":{"chainedType":"FIXED","stages":[
           {"combatPath":"Combats/Trial1","rivalLevelOffset":0,"hasSpecialReward":true,"specialReward":{"hardCoinsContent":15}},
           {"combatPath":"Combats/Trial2","rivalLevelOffset":2,"byHqLevel":[{"minHqLevel":1,"combatPath":"Combats/Trial2Hq","rivalLevelOffset":3}]},
           {"combatPath":"Combats/Trial3","hasSpecialReward":true,"specialReward":{"guaranteeStatues":[{"itemOrPath":"Statues/Hero","quantityOrRolls":1}]}}]}}
        """;

    /// <summary>
    /// A random season linked to the carnival below through m_rouletteId.
    /// </summary>
    const string Halloween = """
        {"id":"halloween","m_liveMatchesType":"RANDOM","m_liveMatchesId":"halloween-matches","m_rouletteId":"halloween-carnival",
         "m_titleKey":"HALLOWEEN_TITLE","m_descKey":"HALLOWEEN_DESC","m_lifeAttempts":0,"m_extraFixedRewardsAllMatches":[],
         "previewDate":PREVIEW,"startDate":START,"endDate":END}
        """;

    /// <summary>
    /// Four combats are drawn a day, renewed every 12 hours.
    /// </summary>
    internal const string HalloweenMatches = """
        {"id":"halloween-matches","m_randomCombatCollectionPath":"Seasons/Halloween/Combats","m_fighterSkinsPath":"Seasons/Halloween/Skins",
         "m_startTablePath":"Seasons/Halloween/StartTable","m_dailyCombats":4,"m_hoursToResetDaylyCombats":12}
        """;

    /// <summary>
    /// Two theme weapons, which the season frame lists in this order.
    /// </summary>
    const string Carnival = """
        {"id":"halloween-carnival","m_spinCost":{"type":"HALLOWEEN_SPECIAL_TICKET","quantity":1},
         "m_smallChestResourcesToBuy":[{"type":"HALLOWEEN_REGULAR_KEY","quantity":1}],"m_specialChestResourcesToBuy":[{"type":"HALLOWEEN_SPECIAL_KEY","quantity":1}],
         "m_themeWeaponsPaths":["Seasons/Halloween/Weapons/Scythe","Seasons/Halloween/Weapons/PumpkinMace"],"m_windowItemsName":"HALLOWEEN_WEAPONS"}
        """;

    /// <summary>
    /// Unix milliseconds of the server clock moved by the given hours; Ms(-24) is a day before the
    /// server's now.
    /// </summary>
    static long Ms(double hours)
    {
        return new DateTimeOffset(GSServer.Now.AddHours(hours)).ToUnixTimeMilliseconds();
    }

    static string Dated(string liveEvent, double preview, double start, double end)
    {
        // Replace is case sensitive, so the placeholders change but the lowercase keys such as
        // "endDate" do not.
        return liveEvent.Replace("PREVIEW", Ms(preview).ToString()).Replace("START", Ms(start).ToString()).Replace("END", Ms(end).ToString());
    }

    /// <summary>
    /// Serves the collections and starts the game until the live events are loaded.
    /// </summary>
    static LiveEventManager Boot(string events, string matches, string carnivals = "")
    {
        // The wait between cloud backups is counted from now.
        OnlineSaveManager.lastTimeSaved = DateTime.UtcNow;
        GSServer.On("DeviceAuthenticationRequest", _ => """{"userId":"p1"}""");
        GSServer.On("GET_COLLECTION", request =>
        {
            string collection = request.GetString("collection");
            // Any collection other than the two named ones gets the carnival entries, which
            // default to empty.
            string entries = collection == "liveEvents" ? events : collection == "liveMatches" ? matches : carnivals;
            return "{\"scriptData\":{\"entries\":[" + entries + "]}}";
        });
        new GameObject("GameFSM").AddComponent<GameFSM>();
        // The manager exists before its events are loaded, so the wait is on both conditions.
        Assert.True(EngineLoop.RunUntil(() => LiveEventManager.Instance != null && LiveEventManager.Instance.currentEvent != null, 300));
        return LiveEventManager.Instance;
    }

    static T Get<T>(object target, string field)
    {
        // Reads a private instance field by name; a wrong name makes GetField return null and the
        // test fails.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// The HUD that the city builds on entering.
    /// </summary>
    static CityHud Hud()
    {
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null, 300));
        return CityHud.Instance;
    }

    [Fact]
    public void ALiveEventReadFromItsJsonGivesItsDefinitionAndChecksItsRequirements()
    {
        // Previewable two days ago, started one day ago, ending one day from now.
        SerializableLiveEvent trial = Boot(Dated(Trial, -48, -24, 24), TrialMatches).currentEvent;

        // The range allows for the time that passes between Dated and this check.
        Assert.InRange((trial.EndDateTime - GSServer.Now).TotalHours, 23.9, 24);
        Assert.True(trial.CanBePreviewed() && trial.HasStarted() && !trial.HasFinished());
        Assert.Equal((ResourceTypes.GOLD, 100), (trial.GetFirstCombatCost()[0].type, trial.GetFirstCombatCost()[0].quantity));
        Assert.Equal(50, trial.GetCombatCostToPlay()[0].quantity);
        // Index 1 picks the second continue cost, 20 hard coins.
        Assert.Equal(20, trial.GetCostToContinue(1).quantity);
        Assert.Equal((3, true, 1.5f), (trial.GetLiveAttemps(), trial.ModifiedXp, trial.XpMultiplier));

        LiveEventData run = GameFSM.gameData.GetLiveEventData(trial.GetEventDataID());
        // Lives come from m_lifeAttempts, and the HQ level is recorded at joining.
        Assert.Equal((3, 1), (run.livesLeft, run.playerHqLevelWhenJoined));
        Assert.True(trial.ThereIsLiveMathesAndCanBePlayed());
        // The player's HQ level 1 meets the override's minHqLevel of 1, so its path replaces the
        // stage's own.
        Assert.Equal("Combats/Trial2Hq", trial.GetStage(1).combatPath);
        MatchSnapshot match = trial.GenerateStageMatchSnapshot(1);
        Assert.Equal(("Combats/Trial2Hq", 4), (match.combatPath, match.rivalLevel));
        // The same JSON read directly, outside the start's loading, yields no snapshot.
        Assert.Null(JsonConvert.DeserializeObject<SerializableLiveEvent>(Dated(Trial, -48, -24, 24)).GenerateStageMatchSnapshot(1));

        string error = null;
        Assert.True(trial.IsValid(ref error));
        Assert.True(trial.MeetPublicPreRequiremenets(out error));
        // Both private requirements are unmet, yet no error text is given.
        Assert.False(trial.MeetPrivatePreRequiremenets(out error));
        Assert.Null(error);
        GameFSM.gameData.completedTutorials.Add("FORGE");
        // With the tutorial done, only the HQ level 4 requirement fails, and it names its error.
        Assert.False(trial.MeetPrivatePreRequiremenets(out error));
        Assert.Equal(SerializableLiveEvent.PRE_REQUIREMENT_HQ_LEVEL_ERROR, error);
    }

    [Fact]
    public void AnInvalidOrFinishedEventIsNotOffered()
    {
        string untitled = Dated(Trial, -1, 1, 24).Replace("\"id\":\"trial\"", "\"id\":\"untitled\"").Replace("TRIAL_TITLE", "");
        string zeroReward = Dated(Trial, -1, 1, 24).Replace("\"id\":\"trial\"", "\"id\":\"zero\"").Replace("\"quantity\":2", "\"quantity\":0");
        string finished = Dated(Trial, -48, -24, -1).Replace("\"id\":\"trial\"", "\"id\":\"over\"");
        // The three altered copies each fail in one way (no title, a zeroed quantity, an end an
        // hour ago); the plain copy starts in one hour.
        LiveEventManager manager = Boot(untitled + "," + zeroReward + "," + finished + "," + Dated(Trial, -1, 1, 24), TrialMatches);

        // Only the unaltered trial is offered, and only as a preview, since it has not started.
        Assert.Equal("trial", Assert.Single(manager.previewEvents).GetId());
        Assert.Empty(manager.activeEvents);
    }

    [Fact]
    public void FixedMatchesGiveTheirChainAndApplyTheirClassRestrictions()
    {
        SerializableLiveEvent trial = Boot(Dated(Trial, -1, 0, 24), TrialMatches).currentEvent;

        SerializableLiveMatchesFixed matches = Assert.IsType<SerializableLiveMatchesFixed>(trial.GetLiveMatches());
        Assert.Equal(LiveMatchesType.FIXED, matches.GetMatchesType());
        Assert.False(matches.HasToConfigure());
        Assert.Same(matches.GetChainedMatch(), trial.GetChainedMatch());
        FighterClassRestrictionsSV[] restrictions = matches.GetFightersRestrictions();
        // Classes not listed in the restrictions, such as SWORD_SHIELD, are unrestricted.
        Assert.True(FighterClassRestrictionsSV.Allows(restrictions, new[] { FighterTypes.SPEAR, FighterTypes.SWORD_SHIELD, FighterTypes.TWO_HANDED }));
        // Two spears exceed maxFighters 1, and any hero exceeds 0.
        Assert.False(FighterClassRestrictionsSV.Allows(restrictions, new[] { FighterTypes.SPEAR, FighterTypes.SPEAR }));
        Assert.False(FighterClassRestrictionsSV.Allows(restrictions, new[] { FighterTypes.HERO }));
    }

    [Fact]
    public void RandomDailyCombatsAreDrawnFromTheirPathsAndRenewedAfterTheirPeriod()
    {
        // The season started one hour ago and ends 71 hours from now.
        LiveEventManager manager = Boot(Dated(Halloween, -2, -1, 71), HalloweenMatches, Carnival);
        SerializableLiveEvent season = manager.currentEvent;
        SerializableLiveMatchesRandom matches = Assert.IsType<SerializableLiveMatchesRandom>(season.GetLiveMatches());
        Assert.Equal(2, matches.FighterSkinColorsOverride.Length);
        Assert.NotNull(matches.StartTable);
        SerializableChainedMatch day0 = season.GetChainedMatch();
        // Four stages, one for each of m_dailyCombats.
        Assert.Equal(4, day0.stages.Length);
        Assert.All(day0.stages, stage => Assert.Contains(stage, matches.SeasonCombats.combats));
        // 12-hour period minus the one hour since the start: 11 × 3600 = 39600 seconds.
        Assert.Equal(11 * 3600.0, matches.GetCurrentTimeLeftToResetDailyCombats(season), 0);

        int resets = 0;
        manager.OnSeasonEventDailyCombatReset += () => resets++;
        LiveEventData run = GameFSM.gameData.GetLiveEventData();
        // A non-zero stage shows that the reset puts it back to 0.
        run.stageIndex = 3;
        EngineLoop.Run(90);
        // Without moving the clock, 90 runs bring no reset.
        Assert.Equal(0, resets);

        // 11.5 hours passes the 11 left; lastTimeSaved follows the clock so the wait between
        // backups is counted from the new time.
        GSServer.AdvanceClock(TimeSpan.FromHours(11.5));
        OnlineSaveManager.lastTimeSaved = GSServer.Now;
        Assert.True(EngineLoop.RunUntil(() => resets == 1, 90));
        Assert.NotSame(day0, season.GetChainedMatch());
        Assert.Equal((0, "1"), (run.stageIndex, run.GetExtraData("PLAYED_DAY")));
        // The reset falls 11 hours in, so half an hour later 12 − 0.5 = 11.5 hours remain.
        Assert.Equal(11.5 * 3600.0, matches.GetCurrentTimeLeftToResetDailyCombats(season), 0);
    }

    [Fact]
    public void TheEventButtonOpensTheScreenWithTitleXpLivesAndRewardsPerCombat()
    {
        SerializableLiveEvent trial = Boot(Dated(Trial, -1, 0, 24), TrialMatches).currentEvent;
        CityHud hud = Hud();
        // The lives and reward rows are templates in private arrays.
        SinglePlayerEventLives[] lives = Get<SinglePlayerEventLives[]>(hud.liveEventLives, "m_templates");
        SinglePlayerEventRewardsByCombat[] rows = Get<SinglePlayerEventRewardsByCombat[]>(hud.liveEventRewards, "templates");
        LiveEventData run = GameFSM.gameData.GetLiveEventData(trial.GetEventDataID());
        run.livesLeft = 1;

        EngineLoop.Run();
        // The merchant button stays hidden for this event, which has no m_rouletteId; the
        // Halloween test sees it shown.
        Assert.False(hud.seasonMerchantButton.gameObject.activeSelf);
        hud.liveEventButton.onClick.Invoke();
        Assert.Equal("TRIAL_TITLE", hud.liveEventTitle.transform.Find("m_title").GetComponent<Text>().text);
        Transform tooltip = hud.liveEventTitle.transform.Find("m_tooltip");
        Assert.Equal("TRIAL_DESC", tooltip.Find("m_description").GetComponent<Text>().text);
        // A multiplier of 1.5 is shown as +50%.
        Assert.Equal("+50%", hud.liveEventXp.transform.Find("m_value").GetComponent<Text>().text);
        // Of five life templates three are shown for the 3 lives, and two of them are checked
        // while 1 life is left.
        Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(lives, l => l.gameObject.activeSelf && l.transform.Find("m_check").gameObject.activeSelf));
        Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(lives, l => l.gameObject.activeSelf));

        // Two rows are shown, one for each stage with a special reward; the second lists the
        // statue.
        Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(rows, r => r.gameObject.activeSelf));
        Assert.Equal("SINGLE_PLAYER_EVENTS_COMBATS", rows[0].transform.Find("m_title").GetComponent<Text>().text);
        Assert.Contains(rows[1].transform.Find("m_rewards").GetComponentsInChildren<Text>(), t => t.text == "Statues/Hero x1");
        Assert.False(rows[0].transform.Find("m_earnedCheck").gameObject.activeSelf);

        run.stageIndex = 1;
        hud.OpenLiveEventScreen();
        // At stage index 1 the first reward counts as earned, the second not yet.
        Assert.Equal(new[] { true, false }, Array.ConvertAll(rows, r => r.transform.Find("m_earnedCheck").gameObject.activeSelf)[..2]);
        EngineLoop.Run();
        // After reopening, the first row lists its 15 hard coins once, without duplicates.
        Assert.Single(rows[0].transform.Find("m_rewards").GetComponentsInChildren<Text>(), t => t.text == "HARD_COIN x15");
    }

    [Fact]
    public void TheSeasonFrameShowsTheCombatTheThemeWeaponsAndTheCountdownToTheDailyResetAndTheButtonsHideAtTheEnd()
    {
        Boot(Dated(Halloween, -2, -1, 71), HalloweenMatches, Carnival);
        CityHud hud = Hud();
        SeasonCombatWindowFrame frame = hud.seasonCombatFrame;
        GameFSM.gameData.GetLiveEventData().stageIndex = 1;

        EngineLoop.Run();
        Assert.True(hud.seasonMerchantButton.gameObject.activeSelf);
        hud.liveEventButton.onClick.Invoke();
        // Stage index 1 is shown as combat 2 of the 4 daily ones.
        Assert.Equal(("2", "4"), (frame.combatsCounter.text, frame.totalCombats.text));
        Assert.Equal((SeasonCombatWindowFrame.DAILY_COMBATS_RESET_KEY, "HALLOWEEN_WEAPONS"), (frame.dailyCombatsText.key, frame.itemsName.key));
        Func<string[]> weapons = () => frame.GetComponentsInChildren<Thumbnail>().Select(t => t.SnapshotName).ToArray();
        Assert.Equal(new[] { "Scythe", "PumpkinMace" }, weapons());
        EngineLoop.Run(1);
        // One hour after the start 11 hours remain, and the frame that passed since shows a little
        // less.
        Assert.StartsWith("10h 59m", frame.dailyCombatsTimer.text);

        GSServer.AdvanceClock(TimeSpan.FromHours(11.5));
        OnlineSaveManager.lastTimeSaved = GSServer.Now;
        // After the daily reset the counter returns to combat 1.
        Assert.True(EngineLoop.RunUntil(() => frame.combatsCounter.text == "1", 90));
        EngineLoop.Run(1);
        // Half an hour past the reset, 11.5 hours remain.
        Assert.StartsWith("11h 29m", frame.dailyCombatsTimer.text);
        // The theme weapons stay the same across a reset.
        Assert.Equal(new[] { "Scythe", "PumpkinMace" }, weapons());

        // 11.5 + 60 = 71.5 hours since boot passes the end at 71, so both buttons hide.
        GSServer.AdvanceClock(TimeSpan.FromHours(60));
        EngineLoop.Run();
        Assert.False(hud.liveEventButton.gameObject.activeSelf || hud.seasonMerchantButton.gameObject.activeSelf);
    }

    [Fact]
    public void TheXpBadgeShowsTheMultiplierAsUnityPrintsIt()
    {
        // 1.1 has no exact float form, and the badge must still read +10%.
        SerializableLiveEvent trial = Boot(Dated(Trial.Replace("1.5", "1.1"), -1, 0, 24), TrialMatches).currentEvent;
        CityHud hud = Hud();
        hud.liveEventXp.Initialize(trial);
        Assert.Equal("+10%", hud.liveEventXp.transform.Find("m_value").GetComponent<Text>().text);
    }

    [Fact]
    public void TheGameVarsAreTheDefaultsUntilTheDownloadedOnesCome()
    {
        GSServer.On("DeviceAuthenticationRequest", _ => """{"userId":"p1"}""");
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        EngineLoop.Run(10);
        // The defaults hold until a download arrives.
        Assert.Equal((36000, 900), (GameFSM.Instance.GameVars.secondsToRefreshHireWindow, GameFSM.Instance.GameVars.secondsToRemindFacebook));

        string asked = null;
        GSServer.On("DOWNLOAD_FILE", request =>
        {
            asked = request.GetString("fileName");
            return """{"scriptData":{"text":"{\"secondsToRefreshHireWindow\":7200,\"availableSamples\":[{\"id\":\"s1\",\"data\":{\"maxGifts\":8}}]}"}}""";
        });
        // With the extension set to "txt", the requested name is still GameVars.json.
        GameFSM.Instance.gameVarsDownloader.FileExtension = "txt";
        GameFSM.Instance.gameVarsDownloader.Download(null);
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.GameVars.secondsToRefreshHireWindow == 7200, 10));
        Assert.Equal("GameVars.json", asked);
        // Fields missing from the download keep their defaults, and the downloaded samples are
        // read in.
        Assert.Equal((900, 8), (GameFSM.Instance.GameVars.secondsToRemindFacebook, GameFSM.Instance.GameVars.availableSamples[0].data.maxGifts));
    }
}
