using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// A settings list that unrolls: _endPos is its unrolled size, _lastButton its last entry.
    /// </summary>
    public class PopView : MonoBehaviour
    {
        public BFButton _lastButton;
        public Vector2 _endPos;
    }
}
