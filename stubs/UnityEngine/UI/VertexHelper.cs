// Stands in for the Unity engine: UnityEngine.UI.VertexHelper, the mesh a graphic builds.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic's mesh under construction; nothing is built here.
    /// </summary>
    public class VertexHelper : IDisposable
    {
        public void Clear()
        {
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
