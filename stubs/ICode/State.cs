// Stands in for the ICode state machine plug-in: a state of a StateMachine.
using System;
using ICode.Actions;

namespace ICode
{
    /// <summary>
    /// Runs its actions when entered, then waits for one of its transitions to fire.
    /// </summary>
    [Serializable]
    public class State
    {
        public string name;
        public StateAction[] actions;
        public StateTransition[] transitions;

        internal State Copy()
        {
            State copy = new State();
            copy.name = name;
            if (actions != null)
            {
                copy.actions = new StateAction[actions.Length];
                for (int i = 0; i < actions.Length; i++)
                {
                    copy.actions[i] = actions[i] == null ? null : actions[i].Copy();
                }
            }
            if (transitions != null)
            {
                copy.transitions = new StateTransition[transitions.Length];
                for (int i = 0; i < transitions.Length; i++)
                {
                    copy.transitions[i] = transitions[i] == null ? null : transitions[i].Copy();
                }
            }
            return copy;
        }
    }
}
