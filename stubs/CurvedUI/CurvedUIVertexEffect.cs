// Stands in for the CurvedUI plug-in: CurvedUIVertexEffect, which bends a UI graphic's mesh onto the curved canvas.
using UnityEngine.EventSystems;

namespace CurvedUI
{
    /// <summary>
    /// Nothing is drawn here, so there is no mesh to bend: the component only keeps its flag.
    /// </summary>
    public class CurvedUIVertexEffect : UIBehaviour
    {
        /// <summary>
        /// Whether the graphic must be bent when its mesh is next rebuilt.
        /// </summary>
        public bool CurvingRequired { get; set; }

        /// <summary>
        /// Asks for the mesh to be bent again. With no mesh there is nothing to redo.
        /// </summary>
        public void SetDirty()
        {
        }
    }
}
