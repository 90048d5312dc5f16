// Stands in for the ICode state machine plug-in: StateMachine, the states and transitions an ICodeBehaviour runs.
using System;

namespace ICode
{
    /// <summary>
    /// A list of states; the first one is where the machine begins. The machine a component
    /// holds is a template: FsmUtility.AddBehaviour runs a copy of it.
    /// </summary>
    [Serializable]
    public class StateMachine
    {
        public State[] states;

        /// <summary>
        /// True (the default): the machine enters its first state when its behaviour starts.
        /// False: it waits for the behaviour's first Update, so whatever the other objects set up
        /// in that frame is ready before the first state runs.
        /// </summary>
        public bool enableOnStart = true;

        /// <summary>
        /// The state with that name, or null.
        /// </summary>
        internal State FindState(string name)
        {
            if (states == null)
            {
                return null;
            }
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i] != null && states[i].name == name)
                {
                    return states[i];
                }
            }
            return null;
        }

        internal StateMachine Copy()
        {
            StateMachine copy = new StateMachine();
            copy.enableOnStart = enableOnStart;
            if (states != null)
            {
                copy.states = new State[states.Length];
                for (int i = 0; i < states.Length; i++)
                {
                    copy.states[i] = states[i] == null ? null : states[i].Copy();
                }
            }
            return copy;
        }
    }
}
