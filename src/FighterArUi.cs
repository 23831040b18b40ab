/*
 * Runs the pose screen of the AR fighter view: tutorial panels, pose stepping and image capture.
 * InitState caches the fighter scene operations and hides the controls, and TutorialEnd reveals
 * them starting at the first pose. The pose and capture handlers are attached when the running
 * state starts and detached when it exits. Stepping forward or back wraps around the pose list and
 * passes the new index to SetPose.
 */
using UnityEngine;
using UnityEngine.UI;

public class FighterArUi : ArUi {
    public RebornButton captureButton;
    public RebornButton nextPose;
    public RebornButton prevoiusPose;
    public GameObject tutorialFirstStep;
    public GameObject tutorialSecondStep;
    public GameObject tutorialThirdStep;
    public Text poseIndexText;
    public Text totalPoses;
    public GameObject poses;
    public GameObject tutorial;
    /// <summary>
    /// Zero-based index into posesNames; the label shows this value plus one.
    /// </summary>
    public int poseIndex;
    private ARFighterCustomSceneOperations arFighterCustomOperations;

    public override void InitState() {
        base.InitState();
        // Cast with as, so this is null when the scene operations are of another type.
        // TutorialEnd, the pose buttons and capture all use it, so InitState must run first.
        arFighterCustomOperations = arFsm.customSceneOperations as ARFighterCustomSceneOperations;
        captureButton.gameObject.SetActive(false);
        poses.SetActive(false);
        tutorial.SetActive(false);
    }

    public override void RunningState() {
        base.RunningState();
        captureButton.OnClickEvent += OnCaptureButtonClik;
        nextPose.OnClickEvent += OnNextPoseButtonClick;
        prevoiusPose.OnClickEvent += OnPreviousPoseButtonClick;

    }
    public override void RunningStateExit() {
        base.RunningStateExit();
        captureButton.OnClickEvent -= OnCaptureButtonClik;
        nextPose.OnClickEvent -= OnNextPoseButtonClick;
        prevoiusPose.OnClickEvent -= OnPreviousPoseButtonClick;
    }


    public void TutorialEnd() {
        poseIndex = 0;
        poseIndexText.text = "1";

        captureButton.gameObject.SetActive(true);
        poses.SetActive(true);
        tutorial.SetActive(false);

        totalPoses.text = arFighterCustomOperations.posesNames.Length.ToString();
    }

    /// <summary>
    /// Each of the three Show methods turns on the tutorial and exactly one of its three steps.
    /// </summary>
    public void ShowScaleTutorial() {
        tutorial.gameObject.SetActive(true);
        tutorialFirstStep.SetActive(true);
        tutorialSecondStep.SetActive(false);
        tutorialThirdStep.SetActive(false);
    }

    public void ShowRotationTutorial() {
        tutorial.gameObject.SetActive(true);
        tutorialSecondStep.SetActive(true);

        tutorialFirstStep.SetActive(false);
        tutorialThirdStep.SetActive(false);
    }
    public void ShowPositionTutorial() {
        tutorial.gameObject.SetActive(true);
        tutorialThirdStep.SetActive(true);

        tutorialFirstStep.SetActive(false);
        tutorialSecondStep.SetActive(false);
    }

    private void OnPreviousPoseButtonClick(GameObject _source) {
        poseIndex--;
        if (poseIndex < 0) {
            // With 3 poses, stepping back from 0 wraps to 2 and the label reads 3.
            poseIndex = arFighterCustomOperations.posesNames.Length-1;
        }
        poseIndexText.text = (poseIndex + 1).ToString();
        arFighterCustomOperations.SetPose(poseIndex);
    }

    private void OnNextPoseButtonClick(GameObject _source) {
        if(poseIndex == arFighterCustomOperations.posesNames.Length-1) {
            // Set to -1 so the increment below lands on 0: with 3 poses, index 2 moves to 0 and
            // the label reads 1.
            poseIndex = -1;
        }
        poseIndex++;
        poseIndexText.text = (poseIndex + 1).ToString();
        arFighterCustomOperations.SetPose(poseIndex);
    }

    private void OnCaptureButtonClik(GameObject _source) {

        // The skip request and the touch lock are both in place before ShareImage is called; touch
        // is not switched back on here.
        GameFSM.Instance.SkipInitializationWhenReturningFromBackground(60);
        
        arFighterCustomOperations.ArFsm.arController.ToggleTouch(false);

        arFighterCustomOperations.ShareImage();
    }
}
