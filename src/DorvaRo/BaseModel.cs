using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Shared base for the model classes, holding an id, a prefab resource name and a load-finish
    /// callback.
    /// </summary>
    public class BaseModel
    {
        public int id;
        public string prefabResourceName;
        public LoadFinishHandle loadFinish;
    }
}
