// Stands in for the ICode state machine plug-in: ICodeBehaviour, the component that runs a StateMachine.
using ICode.Actions;
using ICode.Conditions;
using UnityEngine;

namespace ICode
{
    /// <summary>
    /// Enters the machine's first state (at Start, or at the first Update when enableOnStart is
    /// false), then each frame checks the current state's transitions in order and follows the
    /// first whose conditions all hold. Destroying the component stops the machine.
    /// </summary>
    public class ICodeBehaviour : MonoBehaviour
    {
        public StateMachine stateMachine;

        private State _current;
        private bool _begun;

        void Start()
        {
            if (stateMachine != null && stateMachine.enableOnStart)
            {
                Begin();
            }
        }

        void Update()
        {
            if (stateMachine == null)
            {
                return;
            }
            if (!_begun)
            {
                Begin();
                return;
            }
            if (_current == null || _current.transitions == null)
            {
                return;
            }
            for (int i = 0; i < _current.transitions.Length; i++)
            {
                StateTransition transition = _current.transitions[i];
                if (transition != null && Holds(transition))
                {
                    State next = stateMachine.FindState(transition.toState);
                    if (next == null)
                    {
                        Debug.LogError("ICode: no state named " + transition.toState);
                        return;
                    }
                    Enter(next);
                    return;
                }
            }
        }

        private void Begin()
        {
            _begun = true;
            if (stateMachine.states != null && stateMachine.states.Length > 0)
            {
                Enter(stateMachine.states[0]);
            }
        }

        /// <summary>
        /// Makes the state current, runs its actions' OnEnter, then its conditions' OnEnter.
        /// </summary>
        private void Enter(State state)
        {
            _current = state;
            if (state.actions != null)
            {
                for (int i = 0; i < state.actions.Length; i++)
                {
                    StateAction action = state.actions[i];
                    if (action != null)
                    {
                        action.OnEnter();
                    }
                }
            }
            if (state.transitions != null)
            {
                for (int i = 0; i < state.transitions.Length; i++)
                {
                    StateTransition transition = state.transitions[i];
                    if (transition == null || transition.conditions == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < transition.conditions.Length; j++)
                    {
                        Condition condition = transition.conditions[j];
                        if (condition != null)
                        {
                            condition.OnEnter();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All conditions hold; the first that does not stops the check.
        /// </summary>
        private static bool Holds(StateTransition transition)
        {
            if (transition.conditions == null)
            {
                return true;
            }
            for (int i = 0; i < transition.conditions.Length; i++)
            {
                Condition condition = transition.conditions[i];
                if (condition != null && !condition.Validate())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
