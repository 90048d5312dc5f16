using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// A list of a player's settings panel; the lists fill and mark their entries themselves.
    /// </summary>
    public abstract class PopComponent : MonoBehaviour
    {
        protected virtual void Start()
        {
        }
    }
}
