using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small state machine owned by a behaviour: states are added once, and changing state runs the
/// old state's Exit, then the new state's Enter, then OnStateChange.
/// </summary>
public class FSM
{
    [Serializable]
    public class FSMState
    {
        [NonSerialized]
        public MonoBehaviour owner;
        [NonSerialized]
        public FSM fsm;

        public virtual void Enter(Hashtable _parameters)
        {
        }

        public virtual void Exit(FSMState _nextState)
        {
        }
    }

    public event Action<FSMState, FSMState> OnStateChange;

    private readonly MonoBehaviour owner;
    private readonly List<FSMState> states = new List<FSMState>();
    private FSMState currentState;

    private FSM(MonoBehaviour _owner)
    {
        owner = _owner;
    }

    public static FSM CreateFSM(MonoBehaviour _owner)
    {
        return new FSM(_owner);
    }

    public void AddFSMState(params FSMState[] _states)
    {
        foreach (FSMState state in _states)
        {
            state.owner = owner;
            state.fsm = this;
            states.Add(state);
        }
    }

    public FSMState GetCurrentState()
    {
        return currentState;
    }

    /// <summary>
    /// A state that was never added is refused, so a typo can't leave the machine in a state
    /// without an owner.
    /// </summary>
    public void ChangeState(FSMState _newState, Hashtable _parameters = null)
    {
        if (!states.Contains(_newState))
        {
            Debug.LogError("FSM: state " + _newState + " was not added to " + owner);
            return;
        }
        FSMState oldState = currentState;
        if (oldState != null)
        {
            oldState.Exit(_newState);
        }
        currentState = _newState;
        _newState.Enter(_parameters ?? new Hashtable());
        if (OnStateChange != null)
        {
            OnStateChange(oldState, _newState);
        }
    }
}
