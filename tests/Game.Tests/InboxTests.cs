/*
 * Drives the city's HUD windows after a real start: the inbox window, the pending gift window, the
 * social links window and a standalone orb reward row. StartCity adds GameFSM and waits for the
 * HUD; Rows filters out the inbox's three row templates, so only the rows built for messages
 * remain. The tests queue or log messages, click the HUD's buttons and check the texts shown, the
 * URL opened, resource balances and the saved game file. A message marked to show automatically
 * opens alone at start, and its flag is then cleared both in memory and on disk.
 */
using System.Linq;
using Com.EvriNor.Common.Base;
using UnityEngine;
using Xunit;

/// <summary>
/// The city's inbox, pending gifts, social links and orb reward row, opened from the city's HUD as
/// the city builds it.
/// </summary>
public class InboxTests : EngineTest
{
    CityHud hud;

    /// <summary>
    /// Title and description keys are built from the id, so each row's texts can be traced back to
    /// its message.
    /// </summary>
    static OnlineMessage Message(string id, OnlineMessageType type, string body, bool automatic = false)
    {
        return new OnlineMessage { id = id, messageType = type, titleKey = id + "_TITLE", descriptionKey = id + "_TEXT", body = body, source = "Ann", hasToShowAutomatically = automatic };
    }

    void StartCity()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => CityHud.Instance != null, 300));
        hud = CityHud.Instance;
        // Two further runs let the city finish its first frames before any button is used.
        EngineLoop.Run(2);
    }

    /// <summary>
    /// The inbox's rows shown, its row templates aside.
    /// </summary>
    static OnlineMessageAbstract[] Rows(OnlineMessagesListWindow window)
    {
        OnlineMessageAbstract[] templates = { window.onlineMessageInfoTemplate, window.onlineMessageURLTemplate, window.onlineMessageGiftTemplate };
        // The templates sit under the window too, so they are removed by reference.
        return window.GetComponentsInChildren<OnlineMessageAbstract>().Where(row => !templates.Contains(row)).ToArray();
    }

    [Fact]
    public void TheInboxListsTheArrivedMessagesAndOpensOneOnArrival()
    {
        // The queue starts empty so that only the three messages added here arrive with the start.
        OnlineMessagesController.Instance.newOnlineMessages.Clear();
        // The method's name notwithstanding, each message type is queued through it; only this one
        // is marked to show on its own.
        OnlineMessagesController.Instance.AddNewClanChestChallengeLeaderBoardMessage(Message("CLAN", OnlineMessageType.TYPE_INFO, null, true));
        OnlineMessagesController.Instance.AddNewClanChestChallengeLeaderBoardMessage(Message("NEWS", OnlineMessageType.TYPE_URL, "https://example.org/news"));
        OnlineMessagesController.Instance.AddNewClanChestChallengeLeaderBoardMessage(Message("GIFT", OnlineMessageType.TYPE_GIFT, null));
        StartCity();

        // At start only the automatic message is opened, as a single row.
        OnlineMessageAbstract shown = Assert.Single(Rows(hud.onlineMessagesListWindow));
        Assert.Equal(("CLAN_TITLE", "CLAN_TEXT", "Ann"), (shown.title.text, shown.description.text, shown.source.text));
        Assert.False(GameFSM.gameData.onlineMessagesLog[0].hasToShowAutomatically);
        // The cleared flag is also in the saved file, so the message will not open again on the
        // next start.
        Assert.False(SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, GameFSM.Instance.writeMode, true).onlineMessagesLog[0].hasToShowAutomatically);
        hud.onlineMessagesListWindow.Close(false);
        EngineLoop.Run();

        hud.messagesButton.onClick.Invoke();
        OnlineMessageAbstract[] rows = Rows(hud.onlineMessagesListWindow);
        // Each message type gets its own row type, and the rows keep the order in which the
        // messages were queued.
        Assert.Equal(new[] { typeof(OnlineMessageInfo), typeof(OnlineMessageURL), typeof(OnlineMessageGift) }, rows.Select(row => row.GetType()));
        Assert.Equal(new[] { "CLAN_TITLE", "NEWS_TITLE", "GIFT_TITLE" }, rows.Select(row => row.title.text));
        // The no-results notice stays hidden while there are rows.
        Assert.False(hud.onlineMessagesListWindow.noResultsError.activeSelf);
        // A run before the click lets the freshly built rows settle.
        EngineLoop.Run();
        ((OnlineMessageURL)rows[1]).linkButton.onClick.Invoke();
        Assert.Equal("https://example.org/news", Application.lastOpenedURL);

        hud.onlineMessagesListWindow.Close(false);
        EngineLoop.Run();
        hud.messagesButton.onClick.Invoke();
        // Reopening rebuilds the list without adding rows: three messages still give three rows.
        Assert.Equal(3, Rows(hud.onlineMessagesListWindow).Length);
    }

    [Fact]
    public void AnEmptyInboxSaysSo()
    {
        OnlineMessagesController.Instance.newOnlineMessages.Clear();
        StartCity();
        hud.messagesButton.onClick.Invoke();
        Assert.Empty(Rows(hud.onlineMessagesListWindow));
        // With no rows, the window shows its no-results notice instead.
        Assert.True(hud.onlineMessagesListWindow.noResultsError.activeSelf);
    }

    [Fact]
    public void APendingGiftShowsTheSendersMessageAndCollectingGivesIt()
    {
        StartCity();
        // Registers the sender's text and two gifts, 50 hard coins and 300 gold.
        GiftManager.Instance.RegisterGifts("Happy birthday from Ann", new[] { new GiftManager.Gift("HARD_COIN", "Coins", 50), new GiftManager.Gift("GOLD", "Gold", 300) });
        int coins = FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.HARD_COIN);
        int gold = FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.GOLD);

        // The gift message goes straight into the log, so it appears only in the inbox and is not
        // opened at start.
        GameFSM.gameData.onlineMessagesLog.Add(Message("GIFT", OnlineMessageType.TYPE_GIFT, null));
        hud.messagesButton.onClick.Invoke();
        EngineLoop.Run();
        ((OnlineMessageGift)Assert.Single(Rows(hud.onlineMessagesListWindow))).openGiftButton.onClick.Invoke();
        PendingGiftRewardsWindow window = hud.pendingGiftRewardsWindow;
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal("Happy birthday from Ann", window.giftMsg.text);

        EngineLoop.Run();
        window.collectButton.onClick.Invoke();
        // Collecting adds exactly the registered amounts to the balances read before.
        Assert.Equal((coins + 50, gold + 300), (FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.HARD_COIN), FENLAREXResourcesManager.Instance.GetResource(ResourceTypes.GOLD)));
        Assert.Empty(GameFSM.gameData.pendingRewards);
        Assert.False(window.gameObject.activeSelf);
        // The emptied pending rewards are saved to the file as well.
        Assert.Empty(SaveGame<GameData>.Load(GameFSM.GAME_DATA_FILE, GameFSM.Instance.writeMode, true).pendingRewards);
    }

    [Fact]
    public void EachSocialButtonOpensItsLink()
    {
        StartCity();
        FENLAREXSocialWindow window = hud.socialWindow;
        RebornButton[] buttons = { window.facebookBtn, window.twitterBtn, window.rededitBtn, window.youtubeBtn, window.instagramBtn, window.webBtn, window.versionHistoryBtn };
        // Parallel to buttons; the web button's entry is empty, so it opens the bare base URL.
        string[] links = { "facebook", "twitter", "reddit", "youtube", "instagram", "", "versions" };

        hud.socialButton.onClick.Invoke();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onClick.Invoke();
            Assert.Equal("https://example.org/" + links[i], Application.lastOpenedURL);
        }
    }

    [Fact]
    public void TheOrbRewardRowShowsTheOrbsNameAndQuantity()
    {
        StartCity();
        OrbReward orb = ScriptableObject.CreateInstance<OrbReward>();
        orb.orbColor = OrbManager.OrbColor.BLUE;
        orb.orbSize = OrbManager.OrbSize.BIG;
        // Added inactive, as a prefab's row would be, then activated before use.
        OrbRewardInfo row = AddInactive<OrbRewardInfo>("OrbRow", out GameObject go);
        go.SetActive(true);

        row.Initialize(new RewardCollection { rewardType = orb, quantity = 5 }, true, false);
        // The row's name joins the localized colour and size with a single space.
        Assert.Equal(OrbManager.GetLocalizedColor(OrbManager.OrbColor.BLUE) + " " + OrbManager.GetLoclaizedSize(OrbManager.OrbSize.BIG), row.nameTxt.text);
        Assert.Equal("+5", row.value.text);
        Assert.Equal("BLUE_BIG", row.thumbnail.SnapshotName);
    }
}
