using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Makes a new empty object in the scene.
    /// </summary>
    public class GameObjectLoader : BaseLoader
    {
        public new Object Load(BaseLoaderParam param)
        {
            loaderParam = param;
            loadedObject = new GameObject("GameObject" + id);
            LoadFinish();
            return (Object)loadedObject;
        }
    }
}
