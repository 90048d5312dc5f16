using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Carries a texture inside a prefab, so a texture can be loaded by name through the resource
    /// manager like any other prefab (see BFRawImageConfig and SkinManager).
    /// </summary>
    public class BFTexture : MonoBehaviour
    {
        public Texture texture;
    }
}
