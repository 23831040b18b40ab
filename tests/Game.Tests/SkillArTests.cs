using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using Xunit;

/// <summary>
/// The AR overlays on their AR scene (session, surfaces, state machine, touch control and the
/// scene's operations, as the scene holds them), and the skill selection view.
/// </summary>
public class SkillArTests : EngineTest
{
    static void Boot()
    {
        new GameObject("GameFSM").AddComponent<GameFSM>();
        Assert.True(EngineLoop.RunUntil(() => GameFSM.Instance.IsInitializationDone, 300));
    }

    static void Click(Button button) { button.onClick.Invoke(); }

    /// <summary>
    /// The AR scene with its overlay, run until the device has found a surface and AR runs.
    /// </summary>
    static TUi RunningArScene<TUi, TOps>(out TOps ops) where TUi : ArUi where TOps : ARCustomSceneOperations
    {
        ArFsm fsm = AddInactive<ArFsm>("AR", out GameObject ar);
        ar.AddComponent<ARSession>();
        fsm.planeManager = ar.AddComponent<ARPlaneManager>();
        fsm.customSceneOperations = ops = ar.AddComponent<TOps>();
        ar.SetActive(true);
        TUi ui = new GameObject("ArUi").AddComponent<TUi>();
        EngineLoop.Run(2);
        Assert.Same(fsm.creatingPlanesState, fsm.fsm.GetCurrentState());
        fsm.planeManager.AddPlane(new Vector3(1f, 0f, 2f));
        Assert.Same(fsm.runningState, fsm.fsm.GetCurrentState());
        Assert.Equal(new Vector3(1f, 0f, 2f), fsm.arController.content.position);
        return ui;
    }

    [Fact]
    public void TheArCombatOverlayStartsTheCombatRecordsItAndSurrendersOnBack()
    {
        Boot();
        ReplayKit.APIAvailable = true;
        CombatManager combat = new GameObject("CombatManager").AddComponent<CombatManager>();
        NewCombatHud hud = new GameObject("CombatHud").AddComponent<NewCombatHud>();
        CombatArUi ui = RunningArScene<CombatArUi, ARCombatCustomSceneOperations>(out var ops);
        Assert.True(ui.toCombatButton.gameObject.activeSelf);

        Click(ui.recordCombatButton);
        Assert.True(ReplayKit.isRecording);
        Assert.False(ui.recordCombatButton.gameObject.activeSelf);

        Click(ui.toCombatButton);
        Assert.False(ui.backButton.gameObject.activeSelf);
        EngineLoop.Run();
        Assert.Same(combat.combatState, combat.Fsm.GetCurrentState());
        Assert.True(ui.backButton.gameObject.activeSelf);
        Assert.Equal("_SURRENDER", ui.backButtonLocalization.text);
        Assert.False(hud.surrenderButton.gameObject.activeSelf);
        Assert.False(ops.ArFsm.planeManager.enabled);

        Click(ui.backButton);
        Assert.Same(combat.surrenderedState, combat.Fsm.GetCurrentState());
    }
}
