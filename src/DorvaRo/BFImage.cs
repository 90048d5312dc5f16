using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// The program's image. A ghost image draws nothing but still takes rays when raycastTarget
    /// is on, so an invisible flap or background can catch the gaze.
    /// </summary>
    public class BFImage : Image
    {
        private bool _ghost = false;

        public bool ghost
        {
            get
            {
                return _ghost;
            }
            set
            {
                if (_ghost == value)
                {
                    return;
                }
                _ghost = value;
                SetAllDirty();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            if (_ghost)
            {
                vh.Clear();
                return;
            }
            base.OnPopulateMesh(vh);
        }
    }
}
