using System;
using System.Collections;
using UnityEngine;

namespace Horizon.Resource
{
    /// <summary>
    /// Loads assets by name from Resources. A name may carry an extension such as ".prefab",
    /// which is dropped. The callback's error is 0 when the asset was found and 1 when not, in
    /// which case the AssetRef holds no asset.
    /// </summary>
    public class ResMgr
    {
        public const int ERROR_NONE = 0;
        public const int ERROR_NOT_FOUND = 1;

        public void GetAsset(string name, AssetLoadListener listener)
        {
            AssetRef asset = Load(name);
            listener.OnLoaded(name, asset, asset.Asset != null ? ERROR_NONE : ERROR_NOT_FOUND);
        }

        /// <summary>
        /// Loads now and answers on the next frame.
        /// </summary>
        public void GetAssetAsync(string name, AssetLoadListener listener)
        {
            GetAssetAsync(name, listener.OnLoaded);
        }

        public void GetAssetAsync(string name, Action<string, AssetRef, int> callback)
        {
            App.Instance.StartCoroutine(LoadNextFrame(name, callback));
        }

        private IEnumerator LoadNextFrame(string name, Action<string, AssetRef, int> callback)
        {
            yield return null;
            AssetRef asset = Load(name);
            callback(name, asset, asset.Asset != null ? ERROR_NONE : ERROR_NOT_FOUND);
        }

        private AssetRef Load(string name)
        {
            string path = name;
            int dot = path.LastIndexOf('.');
            if (dot > path.LastIndexOf('/'))
            {
                path = path.Substring(0, dot);
            }
            return new AssetRef(name, Resources.Load(path));
        }
    }
}
