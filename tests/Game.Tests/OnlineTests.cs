/*
 * Each test here registers an answer for one or more request keys, boots the game and calls one
 * online manager method. It then waits for that method's callback by running the engine loop.
 * Serve keeps the JSON of each request under its key, so a test can compare the exact attribute
 * string that was sent, in the order it was sent. Await turns a callback-style call into a
 * returned value, so each test reads like a plain call. Boot must run before any use of `online`.
 * A key that the start-up itself sends, such as the device login, must be served before Boot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GameSparks.Core;
using UnityEngine;
using Xunit;

/// <summary>
/// The online manager as the start creates it, against the server stand-in: each call sends its
/// event with its attributes and turns the answer into its callback's result.
/// </summary>
public class OnlineTests : EngineTest
{
    /// <summary>
    /// Holds the most recent request JSON for each key. A second request under the same key
    /// overwrites the first, so Expect only ever checks the last request sent.
    /// </summary>
    readonly Dictionary<string, string> sent = new Dictionary<string, string>();

    /// <summary>
    /// Stays null until Boot has run.
    /// </summary>
    FENLAREXOnlineManager online;

    /// <summary>
    /// The handler first stores the request's JSON text under the key and then returns the fixed
    /// answer, so `sent` is filled before the manager sees any reply.
    /// </summary>
    void Serve(string key, string answer)
    {
        GSServer.On(key, request =>
        {
            sent[key] = request.JSON;
            return answer;
        });
    }

    /// <summary>
    /// The GameFSM start-up runs inside the engine loop, so the test waits for
    /// IsInitializationDone, with 300 as the limit, before it reads the manager instance.
    /// </summary>
    void Boot()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        online = FENLAREXOnlineManager.Instance;
    }

    /// <summary>
    /// `done` is checked right after the call so the test fails if the callback fires inline. The
    /// answer must arrive through the engine loop, within the limit of 5 given to RunUntil.
    /// </summary>
    static T Await<T>(Action<Action<T>> call)
    {
        T result = default(T);
        bool done = false;
        call(r => { result = r; done = true; });
        Assert.False(done);
        Assert.True(EngineLoop.RunUntil(() => done, 5));
        return result;
    }

    /// <summary>
    /// Packs a two-argument callback into a tuple so the one-argument Await can wait for it. For
    /// example, the call reports (players, ok) and the test receives them as one value.
    /// </summary>
    static (T1, T2) Await<T1, T2>(Action<Action<T1, T2>> call)
    {
        return Await<(T1, T2)>(cb => call((a, b) => cb((a, b))));
    }

    /// <summary>
    /// The answer "{}" carries no error, so a successful call must report true. The request text is
    /// compared as a whole string, so any change in attribute order or spelling makes the test
    /// fail.
    /// </summary>
    void Expect(string key, string request, Action<Action<bool>> call)
    {
        Serve(key, "{}");
        Assert.True(Await(call));
        Assert.Equal(request, sent[key]);
    }

    [Fact]
    public void TheStartLogsInWithTheDeviceAndTakesTheQuarantineFlag()
    {
        // The login request takes its deviceId from here, so this must be set before Boot.
        SystemInfo.deviceUniqueIdentifier = "device-1";
        // This answer is served before Boot because the start-up sends the login request itself.
        Serve("DeviceAuthenticationRequest", """{"userId":"p1","scriptData":{"quarantine":true}}""");
        Boot();

        Assert.Equal("""{"deviceId":"device-1"}""", sent["DeviceAuthenticationRequest"]);
        Assert.Equal("p1", GameFSM.userSaveGame.GetUserInfo().GetUserId(false));
        // The quarantine flag that came with the login changes later keys. The ranking leaderboard
        // key is swapped for QuarantineRanking, and UpdateLeagueScores gets a Quarantine suffix.
        Assert.Equal("QuarantineRanking", FENLAREXOnlineManager.GetQuarantineKeyIfRequired("GENERAL_RANKING_LB"));
        Assert.Equal("UpdateLeagueScoresQuarantine", FENLAREXOnlineManager.GetQuarantineKeyIfRequired("UpdateLeagueScores"));
        // GameFSM.liveData is static, so it is cleared here rather than left for the next test.
        GameFSM.liveData = null;
    }

    [Fact]
    public void FindEnemyPlayersReadsThePlayersFound()
    {
        Boot();
        // This key is served after Boot because nothing in the start-up sends it.
        Serve("CLAN_WARS_FIND_PLAYERS", """{"scriptData":{"players":[{"id":"e1","power":120},{"id":"e2","power":90}]}}""");

        // The arguments 100 and 30 go out as playerPower and maxPowerDelta. The event key is
        // repeated inside the JSON as eventKey.
        var (players, ok) = Await<List<ClanWarDetails.WarPlayer>, bool>(cb => online.ClanWarsFindEnemyPlayers("t1", 100, 30, cb));

        Assert.True(ok);
        Assert.Equal("""{"eventKey":"CLAN_WARS_FIND_PLAYERS","teamId":"t1","playerPower":100,"maxPowerDelta":30}""", sent["CLAN_WARS_FIND_PLAYERS"]);
        // The players keep the order of the answer's array, each built from its id and power.
        Assert.Equal(new[] { "e1:120", "e2:90" }, players.ConvertAll(p => p.id + ":" + p.playerPower));
    }

    [Fact]
    public void ClanWarCallsSendTheirAttributes()
    {
        Boot();
        // An empty extraData string is sent as the text "null".
        Expect("CLAN_WARS_GIVE_ORDER", """{"eventKey":"CLAN_WARS_GIVE_ORDER","teamId":"t1","orderType":2,"targetIndex":3,"extraData":"null"}""",
            cb => online.ClanWarsGiveOrder("t1", 2, 3, "", cb));
        // A bool argument is sent as a number: true becomes 1 here, and false becomes 0 in the
        // heartbeat below.
        Expect("CLAN_WARS_END_CLAN_WAR", """{"eventKey":"CLAN_WARS_END_CLAN_WAR","ownerTeamId":"t1","force":1}""",
            cb => online.ClanWarsEndClanWar("t1", true, cb));
        Expect("CLAN_WARS_HEARTBEAT", """{"eventKey":"CLAN_WARS_HEARTBEAT","ownerTeamId":"t1","force":0}""",
            cb => online.ClanWarsHeartbeat("t1", false, cb));
        Expect("CLAN_WARS_SKIP_PREVIEW", """{"eventKey":"CLAN_WARS_SKIP_PREVIEW","teamId":"t1"}""", cb => online.ClanWarsSkipPreview("t1", cb));
        Expect("CLAN_WARS_SKIP_WAR", """{"eventKey":"CLAN_WARS_SKIP_WAR","teamId":"t1"}""", cb => online.ClanWarsSkipWar("t1", cb));
        Expect("DEBUG_SET_FAME_AND_POWER", """{"eventKey":"DEBUG_SET_FAME_AND_POWER","fame":500,"playerPower":70}""",
            cb => online.DebugSetFameAndPower(500, 70, cb));
    }

    [Fact]
    public void ClanWarMessagesReachTheirCallbacks()
    {
        Boot();
        var heard = new List<string>();
        // The arena callback takes its arguments in the order arena, score, heat1, heat2, which
        // differs from the order of the fields in the message.
        online.AddArenaStateChangeCallback((arena, score, heat1, heat2) => heard.Add($"arena {arena} {score} {heat1} {heat2}"));
        online.AddClanWarConfigChangeCallback(() => heard.Add("config"));
        online.AddClanWarOrderCallback(order => heard.Add($"order {order.playerId} {order.orderType} {order.targetIndex} {order.extraData} {order.time:yyyy-MM-dd}"));

        // The type field picks the callback: 0 is arena state, 1 is config and 2 is an order. Type
        // 7 reaches none of the three, so `heard` ends up with three entries.
        foreach (string data in new[] { """{"type":0,"arenaIndex":2,"heat1":3,"heat2":4,"score":50}""", """{"type":1}""",
            """{"type":2,"playerId":"p2","orderType":1,"targetIndex":4,"extraData":"x","time":86400000}""", """{"type":7}""" })
            GSServer.Push("""{"@class":".ScriptMessage","extCode":"CLAN_WAR_EVENT","data":""" + data + "}");
        // A single loop run delivers every message pushed above, in the order it was pushed.
        EngineLoop.Run();

        // The order's time of 86400000 ms is one day after the Unix epoch, which the callback
        // formats as the day after it.
        Assert.Equal(new[] { "arena 2 50 3 4", "config", "order p2 1 4 x 1970-01-02" }, heard);
    }

    [Fact]
    public void CreateClanChestChallengeSendsGoalsAndEndDate()
    {
        Boot();
        Serve("CREATE_CLAN_TASK", """{"scriptData":{"challengeId":"c1"}}""");
        var end = new DateTime(2030, 1, 6);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The current culture is switched for the call to show that endDate is written with the
        // invariant "F" format whatever culture is active.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");

        // The three-argument callback is packed into a tuple. The final true argument is sent as
        // force 1.
        var (ok, id, error) = Await<(bool, string, string)>(cb => online.CreateClanChestChallenge(100, 200, 300, end, (a, b, c) => cb((a, b, c)), true));
        // The culture is restored right after the call, before any assert can throw.
        CultureInfo.CurrentCulture = culture;

        Assert.Equal((true, "c1", ""), (ok, id, error));
        // The expected text is built by putting the invariant long date of `end` in place of EE.
        Assert.Equal("""{"eventKey":"CREATE_CLAN_TASK","endDate":"EE","scoreToWinTier1":100,"scoreToWinTier2":200,"scoreToWinTier3":300,"force":1}""".Replace("EE", end.ToString("F", CultureInfo.InvariantCulture)),
            sent["CREATE_CLAN_TASK"]);
    }

    [Fact]
    public void ClanChestScoreAndFinishSendTheChallenge()
    {
        Boot();
        Expect("POST_TO_LEADERBOARD", """{"eventKey":"POST_TO_LEADERBOARD","challengeId":"c1","score1":40}""", cb => online.PostClanChestLeaderBoard("c1", 40, cb));
        Expect("FINISH_CLAN_TASK", """{"eventKey":"FINISH_CLAN_TASK","challengeId":"c1"}""", cb => online.FinishClanChestChallenge("c1", cb));
    }

    [Fact]
    public void GetClanChestChallengeDataReadsTheChallenge()
    {
        Boot();
        // The second leaderboard entry has no userId.
        Serve("GET_CHALLENGE_DATA", """{"scriptData":{"leaderboard":[{"rank":1,"userName":"Ann","score1":70,"userId":"p1"},{"rank":2,"userName":"Bob","score1":30}]""" +
            ""","participants":["p1","p2"],"extraData":{"valueTier1":100,"valueTier2":200,"valueTier3":300},"endDate":86400000}}""");

        var (ok, challenge) = Await<bool, ClanChestChallenge>(cb => online.GetClanChestChallengeData("c1", cb));

        Assert.True(ok);
        Assert.Equal("""{"eventKey":"GET_CHALLENGE_DATA","challengeId":"c1"}""", sent["GET_CHALLENGE_DATA"]);
        Assert.Equal("c1", challenge.ID);
        // An entry without a userId gets "unknownID".
        Assert.Equal(new[] { "1 Ann 70 p1", "2 Bob 30 unknownID" }, Array.ConvertAll(challenge.LeaderBoard, e => $"{e.Position} {e.PlayerName} {e.Score} {e.UserID}"));
        Assert.Equal(new[] { "p1", "p2" }, challenge.Participants);
        // The valueTier1 to valueTier3 fields of extraData become the three tier goals.
        Assert.Equal((100, 200, 300), (challenge.Tier1Goal, challenge.Tier2Goal, challenge.Tier3Goal));
        // An endDate of 86400000 ms is read as one day after the Unix epoch.
        Assert.Equal(new DateTime(1970, 1, 2), challenge.EndDate);
    }

    /// <summary>
    /// The flags arrive as the strings "true" and "false". Only these three combinations are pinned
    /// here.
    /// </summary>
    [Theory]
    [InlineData("true", "false", ClanChestCloudState.HAS_FINISHED)]
    [InlineData("false", "true", ClanChestCloudState.OUT_OF_DATE)]
    [InlineData("false", "false", ClanChestCloudState.RUNNING)]
    public void IsChallengeClanChestFinishedReadsTheState(string finished, string outOfDate, ClanChestCloudState expected)
    {
        Boot();
        // The $$$ raw string keeps single braces literal and takes only {{{…}}} as interpolation.
        Serve("IS_CHALLENGE_FINISHED", $$$"""{"scriptData":{"HAS_FINISHED":"{{{finished}}}","OUT_OF_DATE":"{{{outOfDate}}}"}}""");

        var (ok, state) = Await<bool, ClanChestCloudState>(cb => online.IsChallengeClanChestFinished("c1", cb));

        Assert.Equal((true, expected), (ok, state));
        // This request names its attribute challengeID, not challengeId as the other challenge
        // calls do.
        Assert.Equal("""{"eventKey":"IS_CHALLENGE_FINISHED","challengeID":"c1"}""", sent["IS_CHALLENGE_FINISHED"]);
    }

    [Fact]
    public void GetLastLeaderboardPassesTheEntriesOnAsJson()
    {
        Boot();
        Serve("GET_LAST_LEADERBOARD", """{"scriptData":{"entries":[{"userName":"Ann","SCORE1":9},{"userName":"Bob"}]}}""");

        // A null country code is sent as an empty string.
        var (entries, ok) = Await<List<string>, bool>(cb => online.GetLastLeaderboard("FAME_LB", null, cb));

        Assert.True(ok);
        Assert.Equal("""{"eventKey":"GET_LAST_LEADERBOARD","shortCode":"FAME_LB","countryCode":""}""", sent["GET_LAST_LEADERBOARD"]);
        // Each entry is passed on as its own JSON text, in the answer's order, and an entry that
        // lacks fields is still kept.
        Assert.Equal(new[] { """{"userName":"Ann","SCORE1":9}""", """{"userName":"Bob"}""" }, entries);
    }

    [Fact]
    public void SnapshotsAndLogsSendTheirAttributes()
    {
        Boot();
        Expect("SAVE_SNAPSHOT", """{"eventKey":"SAVE_SNAPSHOT","gameData":"QUJDRA==","level":1,"fame":2,"prestige":3,"power":4,"progress":5,"cityLevel":6,"fileSize":6}""",
            cb => online.SaveSnapshot("QUJDRA==", 1, 2, 3, 4, 5, 6, cb));
        // The last argument, 99, is sent as the timestamp.
        Expect("SEND_RECOVERY_SNAPSHOT", """{"eventKey":"SEND_RECOVERY_SNAPSHOT","targetPlayerId":"p2","gameData":"QQ==","level":1,"fame":2,"prestige":3,"power":4,"progress":5,"cityLevel":6,"timestamp":99}""",
            cb => online.SendRecoverySnapshot("p2", "QQ==", 1, 2, 3, 4, 5, 6, 99, cb));
        Expect("UPLOAD_LOCALIZATION_DELTA", """{"eventKey":"UPLOAD_LOCALIZATION_DELTA","base64":"QQ=="}""", cb => online.UploadLocalizationDelta("QQ==", cb));
        Expect("TEST_EVENT", """{"eventKey":"TEST_EVENT"}""", cb => online.SendTestEvent(cb));
        // The empty and null arguments come out in the request as the values Error and None.
        Expect("DEBUG_LOG", """{"eventKey":"DEBUG_LOG","type":"Error","clanId":"None","message":"boom"}""", cb => online.SendDebugLog("boom", "", null, cb));
        Expect("FIND_SHARD", """{"eventKey":"FIND_SHARD"}""", cb => online.FindShard(cb));
    }

    [Fact]
    public void GetRecoveryDataKeepsTheSnapshotsWithGameData()
    {
        Boot();
        // The second snapshot has no gameData.
        Serve("GET_SNAPSHOTS_FOR_PLAYER", """{"scriptData":{"result":[{"level":3,"time":1234,"fame":10,"prestige":1,"power":50,"progress":7,"cityLevel":2,"gameData":"QQ=="},{"level":4}]}}""");

        var (data, ok) = Await<List<OnlineMessageRecoveryData>, bool>(cb => online.GetRecoveryData("p2", 5, 10, cb));

        Assert.True(ok);
        Assert.Equal("""{"eventKey":"GET_SNAPSHOTS_FOR_PLAYER","targetPlayerId":"p2","entryCount":5,"offset":10}""", sent["GET_SNAPSHOTS_FOR_PLAYER"]);
        // Only the snapshot that carries gameData survives the reading.
        var d = Assert.Single(data);
        // PlayerID comes from the requested target, "p2", because the answer itself carries no id.
        Assert.Equal(("p2", 3, 1234L, 10, 1, 50, 7, 2, "QQ=="), (d.PlayerID, d.l, d.t, d.f, d.a, d.b, d.c, d.e, d.d));
    }

    [Fact]
    public void SetDataVersionReadsTheVersionTheServerKeeps()
    {
        Boot();
        Serve("SET_DATA_VERSION", """{"scriptData":{"version":8}}""");

        // The request sends version 7 and the server answers 8. The result is the server's value,
        // and autoIncrement true is sent as 1.
        Assert.Equal((8, true), Await<int, bool>(cb => online.SetDataVersion("items", 7, true, cb)));
        Assert.Equal("""{"eventKey":"SET_DATA_VERSION","type":"items","version":7,"autoIncrement":1}""", sent["SET_DATA_VERSION"]);
    }

    [Fact]
    public void DownloadLocalizationDeltaReadsTheDelta()
    {
        Boot();
        Serve("DOWNLOAD_LOCALIZATION_DELTA", """{"scriptData":{"base64":"QQ=="}}""");

        Assert.Equal(("QQ==", true), Await<string, bool>(cb => online.DownloadLocalizationDelta(cb)));
        Assert.Equal("""{"eventKey":"DOWNLOAD_LOCALIZATION_DELTA"}""", sent["DOWNLOAD_LOCALIZATION_DELTA"]);
    }

    [Fact]
    public void ErrorAnswersGiveEachCallsFailure()
    {
        Boot();
        // This error answer marks usersToChallenge as REQUIRED.
        Serve("CREATE_CLAN_TASK", """{"error":{"ERROR_2":{"usersToChallenge":"REQUIRED"}}}""");

        // That error is reported as INSUFFICIENT_MEMBERS, with an empty challenge id.
        Assert.Equal((false, "", "INSUFFICIENT_MEMBERS"),
            Await<(bool, string, string)>(cb => online.CreateClanChestChallenge(1, 2, 3, DateTime.Now, (a, b, c) => cb((a, b, c)))));
        // After the reset, each call below gets its failure result. List results come back empty
        // rather than null, the challenge and the delta come back null, the state is NONE and the
        // version is 0.
        GSServer.Reset();
        Assert.Equal((false, "", ""), Await<(bool, string, string)>(cb => online.CreateClanChestChallenge(1, 2, 3, DateTime.Now, (a, b, c) => cb((a, b, c)))));
        var (players, found) = Await<List<ClanWarDetails.WarPlayer>, bool>(cb => online.ClanWarsFindEnemyPlayers("t1", 1, 1, cb));
        Assert.Equal((0, false), (players.Count, found));
        Assert.False(Await<bool>(cb => online.ClanWarsGiveOrder("t1", 1, 1, "x", cb)));
        Assert.False(Await<bool>(cb => online.DebugSetFameAndPower(1, 1, cb)));
        Assert.False(Await<bool>(cb => online.FinishClanChestChallenge("c1", cb)));
        Assert.Equal((false, null), Await<bool, ClanChestChallenge>(cb => online.GetClanChestChallengeData("c1", cb)));
        Assert.Equal((false, ClanChestCloudState.NONE), Await<bool, ClanChestCloudState>(cb => online.IsChallengeClanChestFinished("c1", cb)));
        var (entries, listed) = Await<List<string>, bool>(cb => online.GetLastLeaderboard("FAME_LB", "ES", cb));
        Assert.Equal((0, false), (entries.Count, listed));
        var (snapshots, recovered) = Await<List<OnlineMessageRecoveryData>, bool>(cb => online.GetRecoveryData("p2", 1, 0, cb));
        Assert.Equal((0, false), (snapshots.Count, recovered));
        Assert.Equal((0, false), Await<int, bool>(cb => online.SetDataVersion("items", 7, false, cb)));
        Assert.Equal((null, false), Await<string, bool>(cb => online.DownloadLocalizationDelta(cb)));
        Assert.False(Await<bool>(cb => online.SendTestEvent(cb)));
    }
}
