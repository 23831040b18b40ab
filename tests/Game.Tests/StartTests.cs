/*
 * Boots the game from a bare GameFSM component, advances it through EngineLoop until it settles in
 * the city state with game data loaded, and then checks that changing state swaps scenes and
 * raises the static SceneExit event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void BootReachesTheCityThroughFrames()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        // Straight after AddComponent the FSM has no current state; it only reaches the city once
        // the loop runs.
        Assert.Null(GameFSM.Instance.fsm.GetCurrentState());

        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
        Assert.Same(GameFSM.Instance.cityState, GameFSM.Instance.fsm.GetCurrentState());
        Assert.Equal(GameFSM.GameStates.City, GameFSM.Instance.ActualGameStateBasedOnCurrentScene());
        Assert.NotNull(GameFSM.gameData);
    }

    [Fact]
    public void SceneChangesRaiseSceneExitAndKeepTheStart()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300);
        var cityObject = new GameObject("CityHudRoot");
        int exits = 0;
        System.Action onExit = () => exits++;
        GameFSM.SceneExit += onExit;

        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.mapState);
        EngineLoop.Run();
        Assert.Equal(1, exits);
        Assert.Equal(GameFSM.GameStates.WorldMap, GameFSM.Instance.ActualGameStateBasedOnCurrentScene());
        // Unity's bool conversion of an Object is false once it is destroyed, so the scene change
        // destroyed the city object while the FSM object survived.
        Assert.False(cityObject);
        Assert.True(GameFSM.Instance);

        GameFSM.Instance.GoToCityScene();
        // SceneExit is static, so the handler is removed to keep it from counting in later tests;
        // GoToCityScene raised the event with no extra EngineLoop.Run.
        GameFSM.SceneExit -= onExit;
        Assert.Equal(2, exits);
        Assert.Equal("City", SceneManager.GetActiveScene().name);
    }
}
