// Stands in for the ICode state machine plug-in: StateAction, a step a state runs when it is entered.
using System;

namespace ICode.Actions
{
    /// <summary>
    /// Subclasses do their work in OnEnter, which runs each time the owning state is entered.
    /// </summary>
    [Serializable]
    public abstract class StateAction
    {
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// A copy with the same field values, so each running machine keeps its own.
        /// </summary>
        internal StateAction Copy()
        {
            return (StateAction)MemberwiseClone();
        }
    }
}
