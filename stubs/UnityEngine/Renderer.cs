// Stands in for the Unity engine: UnityEngine.Renderer, a holder of materials.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds a material. Reading material gives the renderer its own copy of the shared one,
    /// as the engine does.
    /// </summary>
    public class Renderer : Component
    {
        private Material _sharedMaterial;

        [NonSerialized]
        private bool _ownsMaterial;

        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return _sharedMaterial; }
            set
            {
                _sharedMaterial = value;
                _ownsMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (!_ownsMaterial && _sharedMaterial != null)
                {
                    _sharedMaterial = new Material(_sharedMaterial);
                    _ownsMaterial = true;
                }
                return _sharedMaterial;
            }
            set
            {
                _sharedMaterial = value;
                _ownsMaterial = true;
            }
        }
    }
}
