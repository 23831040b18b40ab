/*
 * Checks what a press of the back key does in each part of the game. NewGame puts GameFSM and
 * AndroidBackKey on one boot object. Boot also waits for initialization and then records every log
 * message. Back presses Escape and runs one engine-loop pass, so the key is handled before the
 * asserts. Quitting is detected only as an "Application.Quit" message in that log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The Android back key on the boot object beside GameFSM, as the boot scene holds it.
/// </summary>
public class BackKeyTests : EngineTest
{
    readonly List<string> log = new List<string>();

    static void NewGame()
    {
        var boot = new GameObject("GameFSM");
        boot.AddComponent<GameFSM>();
        boot.AddComponent<AndroidBackKey>();
    }

    void Boot()
    {
        NewGame();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        EngineLoop.Run();
        // Subscribed only after startup, so log holds just the messages from the test's own steps.
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
    }

    static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Run();
    }

    static void Click(RebornButton button) { button.onClick.Invoke(); }

    [Fact]
    public void BackClosesTheOpenShopElseTheTopWindowWhoseCloseButtonWorks()
    {
        Boot();
        Click(CityHud.Instance.shopButton);
        Assert.True(ShopManager.Instance.ShopWindowIsOpened());
        Back();
        Assert.False(ShopManager.Instance.ShopWindowIsOpened());
        Assert.False(CityHud.Instance.yesNoWindow.IsOpened);

        Click(CityHud.Instance.socialButton);
        CityHud.Instance.onlineMessagesListWindow.Open();
        // With the close button not interactable, back leaves the message list open. Once the
        // button works again, each press closes one window, the top one first.
        CityHud.Instance.onlineMessagesListWindow.closeButton.interactable = false;
        Back();
        Assert.Same(CityHud.Instance.onlineMessagesListWindow, FENLAREXWindow.GetCurrentOpenedWindow());
        CityHud.Instance.onlineMessagesListWindow.closeButton.interactable = true;
        Back();
        Assert.Same(CityHud.Instance.socialWindow, FENLAREXWindow.GetCurrentOpenedWindow());
        Back();
        Assert.Null(FENLAREXWindow.GetCurrentOpenedWindow());
    }

    [Fact]
    public void BackInTheCityAsksBeforeQuitting()
    {
        Boot();
        YesNoWindow question = CityHud.Instance.yesNoWindow;
        Back();
        Assert.True(question.IsOpened);
        Assert.Equal("EXIT_TITLE", question.titleText.text);
        Click(question.noButton);
        Assert.False(question.IsOpened);
        // Saying no closes the question without quitting.
        Assert.DoesNotContain("Application.Quit", log);

        Back();
        Click(question.yesButton);
        Assert.Contains("Application.Quit", log);
    }

    [Fact]
    public void BackOnTheWorldMapGoesToTheCity()
    {
        Boot();
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.mapState);
        Back();
        Assert.Same(GameFSM.Instance.cityState, GameFSM.Instance.fsm.GetCurrentState());
    }

    [Fact]
    public void BackInCombatAsksBeforeSurrendering()
    {
        Boot();
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.combatState);
        // The combat manager and HUD are created by hand after entering the combat state. The
        // surrender button's confirm window is the one that back opens.
        CombatManager combat = new GameObject("CombatManager").AddComponent<CombatManager>();
        NewCombatHud hud = new GameObject("CombatHud").AddComponent<NewCombatHud>();
        hud.StartCombat(false);
        EngineLoop.Run();
        YesNoWindow question = hud.surrenderButton.confirmWindow;

        Back();
        Assert.True(question.IsOpened);
        // Asking alone doesn't surrender: the combat stays in its combat state until yes is
        // clicked.
        Assert.Same(combat.combatState, combat.Fsm.GetCurrentState());
        Click(question.yesButton);
        Assert.Same(combat.surrenderedState, combat.Fsm.GetCurrentState());
        Back();
        Assert.False(question.IsOpened);
    }

    [Fact]
    public void BackDoesNothingWhileTheStartUpLoads()
    {
        // There is no wait for initialization here, so GameFSM is still in its transition when
        // Escape is pressed.
        NewGame();
        EngineLoop.Run();
        var notice = new GameObject("Notice").AddComponent<YesNoWindow>();
        notice.Open(null, "T", "B", true);
        Back();
        Assert.True(GameFSM.Instance.IsTransitionAcitve());
        Assert.True(notice.IsOpened);
    }
}
