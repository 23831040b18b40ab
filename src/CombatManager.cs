using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The combat scene's manager and its state machine: the scene waits in the idle state until the
/// fight is started, and a surrender ends the fight, lost.
/// </summary>
public class CombatManager : MonoBehaviour
{
	public static CombatManager Instance { get; private set; }

	public static event Action<CombatManager> OnCombatStarted;

	[NonSerialized]
	public FSM Fsm;

	public FSM.FSMState idleState = new FSM.FSMState();
	public FSM.FSMState combatState = new FSM.FSMState();
	public FSM.FSMState surrenderedState = new FSM.FSMState();

	private void Awake()
	{
		Instance = this;
		Fsm = FSM.CreateFSM(this);
		Fsm.AddFSMState(idleState, combatState, surrenderedState);
		Fsm.ChangeState(idleState);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The fight begins on the next frame, once the fighters have entered the arena.
	/// </summary>
	public void StartCombat()
	{
		StartCoroutine(BeginCombat());
	}

	private IEnumerator BeginCombat()
	{
		yield return null;
		Fsm.ChangeState(combatState);
		if (OnCombatStarted != null)
		{
			OnCombatStarted(this);
		}
	}

	public void Surrender()
	{
		Fsm.ChangeState(surrenderedState);
	}
}
