// Stands in for the ICode state machine plug-in: Condition, a test that lets a transition fire.
using System;

namespace ICode.Conditions
{
    /// <summary>
    /// OnEnter runs when the state owning the transition is entered; Validate then runs every
    /// frame until the transition fires.
    /// </summary>
    [Serializable]
    public abstract class Condition
    {
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// True when the transition may fire. The base never lets it.
        /// </summary>
        public virtual bool Validate()
        {
            return false;
        }

        /// <summary>
        /// A copy with the same field values, so each running machine keeps its own.
        /// </summary>
        internal Condition Copy()
        {
            return (Condition)MemberwiseClone();
        }
    }
}
