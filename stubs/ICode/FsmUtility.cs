// Stands in for the ICode state machine plug-in: FsmUtility, helpers for putting machines on objects.
using UnityEngine;

namespace ICode
{
    public static class FsmUtility
    {
        /// <summary>
        /// Adds an ICodeBehaviour to the object running a copy of stateMachine, and returns that
        /// copy so the caller can adjust it before it begins.
        /// </summary>
        public static StateMachine AddBehaviour(GameObject gameObject, StateMachine stateMachine)
        {
            ICodeBehaviour behaviour = gameObject.AddComponent<ICodeBehaviour>();
            StateMachine running = stateMachine == null ? new StateMachine() : stateMachine.Copy();
            behaviour.stateMachine = running;
            return running;
        }
    }
}
