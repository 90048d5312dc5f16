using Horizon.Resource;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Loads the prefab named by the StageLoaderParam and puts a copy of it into the scene.
    /// </summary>
    public class StageLoader : BaseLoader
    {
        public override void Load(BaseLoaderParam param)
        {
            loaderParam = param;
            App.ResMgr.GetAssetAsync((param as StageLoaderParam).stageName, OnAssetLoaded);
        }

        private void OnAssetLoaded(string name, AssetRef assetRef, int error)
        {
            if (assetRef != null && assetRef.Asset is GameObject)
            {
                _asset = assetRef;
                loadedObject = Object.Instantiate((GameObject)assetRef.Asset);
                LoadFinish();
            }
        }
    }
}
