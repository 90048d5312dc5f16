using Horizon.Resource;

namespace DorvaRo
{
    /// <summary>
    /// Called when a loader has its object.
    /// </summary>
    public delegate void LoadFinishCallback();

    /// <summary>
    /// One load that ActorMgr keeps under id. Load starts it; when the object is there
    /// (loadedObject, and the asset it came from) LoadFinish tells LoadFinishFunc; Release gives
    /// the asset back. The plain loader has nothing to load and finishes at once.
    /// </summary>
    public class BaseLoader
    {
        public int id;
        public BaseLoaderParam loaderParam;
        public LoadFinishCallback LoadFinishFunc;
        public AssetRef _asset;
        public object loadedObject;

        public virtual void Load(BaseLoaderParam param)
        {
            loaderParam = param;
            LoadFinish();
        }

        public void LoadFinish()
        {
            if (LoadFinishFunc != null)
            {
                LoadFinishFunc();
            }
        }

        public void Release()
        {
            if (_asset != null)
            {
                _asset.Release(false);
                _asset = null;
            }
            loadedObject = null;
        }
    }
}
