using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Marks a screen object as a box whose six faces take their part of the video frame from the
    /// given cells of the frame. VideoPlayerManager picks the panorama screen for such an object.
    /// </summary>
    public class CustomUVS : MonoBehaviour
    {
        public Vector2 frontPoint;
        public Vector2 backPoint;
        public Vector2 leftPoint;
        public Vector2 rightPoint;
        public Vector2 topPoint;
        public Vector2 bottomPoint;
    }
}
