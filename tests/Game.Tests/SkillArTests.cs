/*
 * Boots the game, then builds an AR scene by wiring ARSession, ARPlaneManager and a
 * scene-operations component into ArFsm, and drives the combat and fighter overlays through their
 * buttons. RunningArScene wires these parts while the object is inactive, activates it, and then
 * adds a plane so that ArFsm moves from creating planes to running, with its content placed on
 * that plane. The combat tests check recording, starting combat, surrender and leaving AR before
 * combat. One test opens the skill selection view on its own, and the photo test checks pose
 * cycling and sharing.
 */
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
        // The parts are wired while the object is inactive, so ArFsm already has its plane manager
        // and scene operations when it is activated.
        ArFsm fsm = AddInactive<ArFsm>("AR", out GameObject ar);
        ar.AddComponent<ARSession>();
        fsm.planeManager = ar.AddComponent<ARPlaneManager>();
        fsm.customSceneOperations = ops = ar.AddComponent<TOps>();
        ar.SetActive(true);
        TUi ui = new GameObject("ArUi").AddComponent<TUi>();
        // Two frames bring the FSM to creatingPlanesState; adding a plane at (1, 0, 2) then moves
        // it to running and places the content at that point.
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

        // The back button hides while combat starts and comes back labelled _SURRENDER once
        // combatState is reached; the HUD's own surrender button stays hidden and plane detection
        // is turned off.
        Click(ui.toCombatButton);
        Assert.False(ui.backButton.gameObject.activeSelf);
        EngineLoop.Run();
        Assert.Same(combat.combatState, combat.Fsm.GetCurrentState());
        Assert.True(ui.backButton.gameObject.activeSelf);
        Assert.Equal("_SURRENDER", ui.backButtonLocalization.text);
        Assert.False(hud.surrenderButton.gameObject.activeSelf);
        Assert.False(ops.ArFsm.planeManager.enabled);

        // Back during combat surrenders instead of leaving AR.
        Click(ui.backButton);
        Assert.Same(combat.surrenderedState, combat.Fsm.GetCurrentState());
    }

    [Fact]
    public void BackBeforeTheCombatLeavesArAndDiscardsTheRecording()
    {
        Boot();
        ReplayKit.APIAvailable = true;
        CombatManager combat = new GameObject("CombatManager").AddComponent<CombatManager>();
        CombatArUi ui = RunningArScene<CombatArUi, ARCombatCustomSceneOperations>(out var ops);
        Click(ui.recordCombatButton);

        // Back before combat stops and discards the recording, deactivates the scene operations,
        // resets the AR session and leaves combat idle.
        Click(ui.backButton);
        Assert.False(ReplayKit.isRecording);
        Assert.False(ReplayKit.recordingAvailable);
        Assert.False(ops.gameObject.activeSelf);
        Assert.Equal(ARSessionState.None, ARSession.state);
        Assert.Same(combat.idleState, combat.Fsm.GetCurrentState());
    }

    [Fact]
    public void TheSkillSelectionListsTheSkillsAndReportsThePickedOneWithItsLevel()
    {
        Boot();
        SkillSelectionView view = AddInactive<SkillSelectionView>("SkillSelection", out GameObject go);
        var fire = ScriptableObject.CreateInstance<ActiveSkillSO>();
        fire.name = "FIRE_STRIKE";
        var ice = ScriptableObject.CreateInstance<ActiveSkillSO>();
        ice.name = "ICE_WALL";
        SkillScriptableObject picked = null;
        int pickedLevel = 0, closes = 0;
        view.OnClose += () => closes++;

        // Opens at level 3 with two skills; each skill gets its own SkillInfo showing its name and
        // level 3.
        view.Open(null, 3, (skill, level) => { picked = skill; pickedLevel = level; }, fire, ice);
        SkillInfo[] shown = view.originalSkillInfo.transform.parent.GetComponentsInChildren<SkillInfo>();
        Assert.Equal(new[] { "FIRE_STRIKE", "ICE_WALL" }, System.Array.ConvertAll(shown, info => info.skillName.text));
        Assert.All(shown, info => Assert.Equal("3", info.levelText.text));
        Assert.Equal("_SELECT_SKILL_ACTIVE", view.title.text);

        // Picking the second entry reports ice at level 3; two frames later the view is closed,
        // OnClose has fired once, and only the template SkillInfo is left.
        Click(shown[1].selectButton);
        Assert.Same(ice, picked);
        Assert.Equal(3, pickedLevel);
        EngineLoop.Run(2);
        Assert.False(view.IsOpen);
        Assert.False(go.activeSelf);
        Assert.Equal(1, closes);
        Assert.Same(view.originalSkillInfo, Assert.Single(go.GetComponentsInChildren<SkillInfo>(true)));
    }

    [Fact]
    public void TheArPhotoOverlayCyclesPosesAndSharesAPictureOfTheArView()
    {
        Boot();
        Screen.width = 2;
        Screen.height = 2;
        new GameObject("Screenshot").AddComponent<InGameScreenshot>();
        FighterArUi ui = RunningArScene<FighterArUi, ARFighterCustomSceneOperations>(out var ops);
        ops.posesNames = new[] { "IDLE", "VICTORY", "TAUNT" };
        ui.TutorialEnd();
        Assert.Equal("3", ui.totalPoses.text);

        // Previous from the first pose wraps to pose 3, TAUNT; pressing next twice then goes to
        // pose 1 and then pose 2, VICTORY.
        Click(ui.prevoiusPose);
        Assert.Equal("3", ui.poseIndexText.text);
        Assert.True(ops.fighterAnimator.GetCurrentAnimatorStateInfo(0).IsName("TAUNT"));
        Click(ui.nextPose);
        Click(ui.nextPose);
        Assert.Equal("2", ui.poseIndexText.text);
        Assert.True(ops.fighterAnimator.GetCurrentAnimatorStateInfo(0).IsName("VICTORY"));

        // Capture saves the screenshot under the share folder and starts an Android share
        // activity.
        Click(ui.captureButton);
        Assert.True(EngineLoop.RunUntil(() => AndroidJavaObject.calls.Exists(c => c.member == "startActivity"), 100));
        Assert.True(System.IO.File.Exists(ops.nativeShare.GetSaveFolderRoot() + ops.nativeShare.ScreenshotName));
    }
}
