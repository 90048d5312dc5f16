using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Display settings that the widgets read: isBlurEdge gives page pictures the soft-edged
    /// material, isMaskOpen lets the side menus unroll behind a mask instead of switching at once.
    /// The component copies its fields into them on Awake; without one the defaults apply.
    /// </summary>
    public class SettingController : MonoBehaviour
    {
        public static bool isBlurEdge = false;
        public static bool isMaskOpen = true;

        private static Vector3? _canvasInitPos;

        /// <summary>
        /// Where MainCanvas stands before any player moves it: its position when first asked for.
        /// </summary>
        public static Vector3 canvasInitPos
        {
            get
            {
                if (!_canvasInitPos.HasValue)
                {
                    _canvasInitPos = GameObject.Find("MainCanvas").transform.position;
                }
                return _canvasInitPos.Value;
            }
        }

        public bool blurEdge = false;
        public bool maskOpen = true;

        void Awake()
        {
            isBlurEdge = blurEdge;
            isMaskOpen = maskOpen;
        }
    }
}
