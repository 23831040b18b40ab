using UnityEngine;

/// <summary>
/// Base of the AR scenes' overlays: it follows the scene's AR state machine, and its back button
/// leaves AR.
/// </summary>
public class ArUi : MonoBehaviour
{
	public RebornButton backButton;
	public GameObject searchingSurfaceHint;

	protected ArFsm arFsm;

	protected virtual void Awake()
	{
		arFsm = FindObjectOfType<ArFsm>();
	}

	protected virtual void OnEnable()
	{
		backButton.OnClickEvent += BackButton_OnClickEvent;
		arFsm.fsm.OnStateChange += ArFsm_OnStateChange;
	}

	protected virtual void OnDisable()
	{
		backButton.OnClickEvent -= BackButton_OnClickEvent;
		arFsm.fsm.OnStateChange -= ArFsm_OnStateChange;
	}

	private void ArFsm_OnStateChange(FSM.FSMState _previous, FSM.FSMState _next)
	{
		if (_previous == arFsm.runningState)
		{
			RunningStateExit();
		}
		if (_next == arFsm.initState)
		{
			InitState();
		}
		else if (_next == arFsm.creatingPlanesState)
		{
			CreatingPlanesState();
		}
		else if (_next == arFsm.runningState)
		{
			RunningState();
		}
	}

	protected virtual void BackButton_OnClickEvent(GameObject _source)
	{
		arFsm.Exit();
	}

	public virtual void InitState()
	{
		backButton.gameObject.SetActive(true);
		searchingSurfaceHint.SetActive(false);
	}

	public virtual void CreatingPlanesState()
	{
		searchingSurfaceHint.SetActive(true);
	}

	/// <summary>
	/// The placed content can be moved by touch while AR runs.
	/// </summary>
	public virtual void RunningState()
	{
		searchingSurfaceHint.SetActive(false);
		arFsm.arController.ToggleTouch(true);
	}

	public virtual void RunningStateExit()
	{
		arFsm.arController.ToggleTouch(false);
	}
}
