/*
 * Drives the buttons and tutorial panels of the AR combat screen as the AR state machine moves
 * between its states, and starts combat and video recording from them. Button handlers are
 * attached in OnEnable and detached in OnDisable. The combat button starts combat through the HUD
 * and the scene operations, relabels the back button as surrender and hides it until CombatManager
 * raises OnCombatStarted. After that, the back button surrenders while combat is running;
 * otherwise it runs the base back action and discards any recording.
 */
using UnityEngine;

public class CombatArUi : ArUi {
    public const string SURRENDER_KEY = "_SURRENDER";

    public RebornButton recordCombatButton;
    public RebornButton toCombatButton;
    public GameObject arPositionTutorialParent;
    public GameObject arScaleTutorialParent;
    public CustomLocalization backButtonLocalization;

    private bool recordVideoIsAvailable;

    protected override void Awake() {
        base.Awake();
        // Availability is read once here, so RunningState does not see later changes.
        recordVideoIsAvailable = RecordVideoManager.Instance.IsRecordVideoAvilable();
    }

    protected override void OnEnable() {
        base.OnEnable();
        toCombatButton.OnClickEvent += ToCombatButton_OnClickEvent;
        recordCombatButton.OnClickEvent += RecordCombatButton_OnClickEvent;
    }

    protected override void OnDisable() {
        base.OnDisable();
        toCombatButton.OnClickEvent -= ToCombatButton_OnClickEvent;
        recordCombatButton.OnClickEvent -= RecordCombatButton_OnClickEvent;
    }
    
    protected override void BackButton_OnClickEvent(GameObject _source) {
        var combatManager = CombatManager.Instance;
        //if combat started
        if (combatManager.Fsm.GetCurrentState() == CombatManager.Instance.combatState) {
            combatManager.Surrender();
        }
        else {
            base.BackButton_OnClickEvent(_source);
            if (RecordVideoManager.Instance.IsRecording()) {
                RecordVideoManager.Instance.Discard();
            }
        }
    }
    private void ToCombatButton_OnClickEvent(GameObject _source) {
        NewCombatHud combatHud = FindObjectOfType<NewCombatHud>();
        
        
        combatHud.StartCombat(true);
        
        ((ARCombatCustomSceneOperations)arFsm.customSceneOperations).StartCombat();

        toCombatButton.gameObject.SetActive(false);
        // The back button is relabelled and hidden together. It becomes visible again only in the
        // OnCombatStarted handler below.
        backButtonLocalization.SetKey(SURRENDER_KEY);
        backButton.gameObject.SetActive(false);
        CombatManager.OnCombatStarted += CombatManager_OnCombatStarted;
    }

    private void CombatManager_OnCombatStarted(CombatManager _combatManager) {
        // The handler removes itself first, so one press of the combat button yields one response
        // however often the event fires later.
        CombatManager.OnCombatStarted -= CombatManager_OnCombatStarted;
        backButton.gameObject.SetActive(true);
        recordCombatButton.gameObject.SetActive(false);
    }

    private void RecordCombatButton_OnClickEvent(GameObject _source) {
        // The record button hides itself, and RunningState shows it again only when nothing is
        // recording, so it stays hidden for the whole recording.
        _source.SetActive(false);
        RecordVideoManager.Instance.StartRecord();
    }

    public override void InitState() {
        base.InitState();
        toCombatButton.gameObject.SetActive(false);
        recordCombatButton.gameObject.SetActive(false);

        arPositionTutorialParent.gameObject.SetActive(false);
        arScaleTutorialParent.gameObject.SetActive(false);
    }
    public override void CreatingPlanesState() {
        base.CreatingPlanesState();

        toCombatButton.gameObject.SetActive(false);
        recordCombatButton.gameObject.SetActive(false);

        arPositionTutorialParent.gameObject.SetActive(false);
        arScaleTutorialParent.gameObject.SetActive(false);
    }

    public override void RunningState() {
        base.RunningState();
        toCombatButton.gameObject.SetActive(true);
        
        if (!RecordVideoManager.Instance.IsRecording())
            recordCombatButton.gameObject.SetActive(recordVideoIsAvailable);

        arPositionTutorialParent.gameObject.SetActive(false);
        arScaleTutorialParent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Showing either tutorial hides the other one and both action buttons; RunningState hides both
    /// tutorials again.
    /// </summary>
    public void ShowPositionTutorial() {
        arPositionTutorialParent.gameObject.SetActive(true);
        toCombatButton.gameObject.SetActive(false);
        recordCombatButton.gameObject.SetActive(false);
        arScaleTutorialParent.gameObject.SetActive(false);
    }
    public void ShowScaleTutorial() {
        arScaleTutorialParent.gameObject.SetActive(true);
        arPositionTutorialParent.gameObject.SetActive(false);

        toCombatButton.gameObject.SetActive(false);
        recordCombatButton.gameObject.SetActive(false);
    }

}
