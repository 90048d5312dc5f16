using UnityEngine;
using Horizon.Resource;

namespace DorvaRo
{
    /// <summary>
    /// Completes whether or not the asset loaded; loadedObject stays null when it did not.
    /// </summary>
    public class TextureLoader : BaseLoader
    {
        public static int index = 0;
        private ResMgr _resMgr { get { return App.ResMgr; } }

        override public void Load(BaseLoaderParam param)
        {
            this.loaderParam = param as StageLoaderParam;
            _resMgr.GetAssetAsync((loaderParam as StageLoaderParam).stageName, new AssetLoadListener(this, "OnAssetLoaded"));
        }

        /// <summary>
        /// A null AssetRef or empty Asset finishes the loader without an object. The error argument
        /// is not read.
        /// </summary>
        private void OnAssetLoaded(string name, AssetRef assetRef, int error)
        {
            if (assetRef != null && assetRef.Asset != null)
            {
                _asset = assetRef;
                loadedObject = _asset.Asset;
            }
            LoadFinish();
        }
    }
}
