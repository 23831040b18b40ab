using System;
using UnityEngine;
using UnityEngine.XR.ARFoundation;

/// <summary>
/// The AR scene's state machine: it starts with the device's AR session, looks for a surface while
/// the session tracks, and runs once the scene's content is placed on the first surface found.
/// </summary>
public class ArFsm : MonoBehaviour
{
	public ARCustomSceneOperations customSceneOperations;
	public ArController arController;
	public ARPlaneManager planeManager;

	[NonSerialized]
	public FSM fsm;

	public FSM.FSMState initState = new FSM.FSMState();
	public FSM.FSMState creatingPlanesState = new FSM.FSMState();
	public FSM.FSMState runningState = new FSM.FSMState();

	private void Awake()
	{
		fsm = FSM.CreateFSM(this);
		fsm.AddFSMState(initState, creatingPlanesState, runningState);
	}

	private void OnEnable()
	{
		ARSession.stateChanged += ARSession_stateChanged;
		planeManager.planesChanged += PlaneManager_planesChanged;
	}

	private void OnDisable()
	{
		ARSession.stateChanged -= ARSession_stateChanged;
		planeManager.planesChanged -= PlaneManager_planesChanged;
	}

	/// <summary>
	/// The session may already track when the scene starts.
	/// </summary>
	private void Start()
	{
		fsm.ChangeState(initState);
		ARSession_stateChanged(new ARSessionStateChangedEventArgs { state = ARSession.state });
	}

	private void ARSession_stateChanged(ARSessionStateChangedEventArgs _args)
	{
		if (_args.state == ARSessionState.SessionTracking && fsm.GetCurrentState() == initState)
		{
			fsm.ChangeState(creatingPlanesState);
		}
	}

	private void PlaneManager_planesChanged(ARPlanesChangedEventArgs _args)
	{
		if (_args.added.Count > 0 && fsm.GetCurrentState() == creatingPlanesState)
		{
			arController.content.position = _args.added[0].transform.position;
			fsm.ChangeState(runningState);
		}
	}

	/// <summary>
	/// Leaves AR: the scene's AR part, session included, is switched off and starts over when it
	/// is switched on again.
	/// </summary>
	public void Exit()
	{
		fsm.ChangeState(initState);
		gameObject.SetActive(false);
	}
}
