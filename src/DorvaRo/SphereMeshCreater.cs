using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Marks a screen object as a sphere section that panoramic video is shown on: angle is the
    /// section's width in degrees (360 for a full sphere, 180 for a half), widthSize the number of
    /// segments across it. VideoPlayerManager picks the panorama screen for such an object.
    /// </summary>
    public class SphereMeshCreater : MonoBehaviour
    {
        public float angle = 360f;
        public int widthSize = 40;

        /// <summary>
        /// Gives the object the mesh and the renderer of its screen.
        /// </summary>
        public void CreateMesh()
        {
            if (GetComponent<MeshFilter>() == null)
            {
                gameObject.AddComponent<MeshFilter>();
            }
            if (GetComponent<MeshRenderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
    }
}
