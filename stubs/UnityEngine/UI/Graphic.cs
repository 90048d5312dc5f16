// Stands in for the Unity engine: UnityEngine.UI.Graphic, the base of what the UI shows.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something shown on the UI: a colour, a material, whether it takes pointer rays. No
    /// mesh is built; the dirty calls do nothing.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultMaterial;
        private Color _color = Color.white;
        private bool _raycastTarget = true;
        private Material _material;

        private static Material DefaultGraphicMaterial
        {
            get
            {
                if (_defaultMaterial == null)
                {
                    _defaultMaterial = new Material(Shader.Find("UI/Default"));
                }
                return _defaultMaterial;
            }
        }

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return DefaultGraphicMaterial; }
        }

        public virtual Material material
        {
            get { return _material != null ? _material : defaultMaterial; }
            set { _material = value; }
        }

        public virtual Texture mainTexture
        {
            get { return null; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetAllDirty()
        {
            SetMaterialDirty();
        }

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
