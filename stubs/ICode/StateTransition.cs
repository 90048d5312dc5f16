// Stands in for the ICode state machine plug-in: a transition from one state to another.
using System;
using ICode.Conditions;

namespace ICode
{
    /// <summary>
    /// Leads to the state named toState once all its conditions hold in the same frame; with no
    /// conditions it fires on the first frame after its state is entered.
    /// </summary>
    [Serializable]
    public class StateTransition
    {
        public string toState;
        public Condition[] conditions;

        internal StateTransition Copy()
        {
            StateTransition copy = new StateTransition();
            copy.toState = toState;
            if (conditions != null)
            {
                copy.conditions = new Condition[conditions.Length];
                for (int i = 0; i < conditions.Length; i++)
                {
                    copy.conditions[i] = conditions[i] == null ? null : conditions[i].Copy();
                }
            }
            return copy;
        }
    }
}
