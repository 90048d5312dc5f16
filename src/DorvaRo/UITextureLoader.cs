using UnityEngine;
using Horizon.Resource;

namespace DorvaRo
{
    /// <summary>
    /// 加载UI图片资源
    /// </summary>
    public class UITextureLoader : BaseLoader
    {
        private ResMgr _resMgr { get { return App.ResMgr; } }

        override public void Load(BaseLoaderParam param)
        {
            loaderParam = param as UITextureParam;
            _resMgr.GetAssetAsync((loaderParam as UITextureParam).textureName, new AssetLoadListener(this, "OnAssetLoaded"));
        }

        /// <summary>
        /// Completes whether or not the asset loaded; loadedObject stays null when it did not. The
        /// error code is not read.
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
