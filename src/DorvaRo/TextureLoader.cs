using UnityEngine;
using Horizon.Resource;

namespace DorvaRo
{
    /// <summary>
    /// Completes only on a non-null asset. Otherwise LoadFinish is never called, and the error code
    /// is not read.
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
        /// A null AssetRef or empty Asset leaves the loader unfinished. The error argument is
        /// ignored.
        /// </summary>
        private void OnAssetLoaded(string name, AssetRef assetRef, int error)
        {
            if (assetRef != null && assetRef.Asset != null)
            {
                _asset = assetRef;
                oo = _asset.Asset;
                LoadFinish();
            }
        }
    }
}
