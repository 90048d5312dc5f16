/*
 * Creates resource loaders, files each one under an increasing integer id, and keeps them until
 * they are released. The callback overload of Spawn picks the loader class from the param's entity
 * type, attaches the finish callback, starts the load and returns the id for later use with
 * ReleaseLoader or DeleteLoader. The other overload always builds a GameObjectLoader and returns
 * whatever its Load gives back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
	public class ActorMgr {
        public ActorMgr() { }
        private Dictionary<int, BaseLoader> _loaders = new Dictionary<int, BaseLoader>();
        /// <summary>
        /// Static, so the counter is shared by every ActorMgr instance, and a Clear on any one of
        /// them resets it.
        /// </summary>
        private static int index = 0;
        public Object Spawn(BaseLoaderParam param) {
           
            GameObjectLoader gameObjectLoader = new GameObjectLoader();
            gameObjectLoader.id = index++;
           
            _loaders.Add(gameObjectLoader.id, gameObjectLoader);
           
            return gameObjectLoader.Load(param);
        }

        public int Spawn(BaseLoaderParam param, LoadFinishCallback loadFinish) 
        {
            BaseLoader loader = null;
            // Nine entity types share StageLoader, and any type not listed falls back to a plain
            // BaseLoader.
            switch (param.entityType) {
                case EntityType.Effect:
                case EntityType.Stage:
                case EntityType.Coin:
                case EntityType.Missile:
                case EntityType.AnimationMissile:
                case EntityType.InCompleteShadow:
                case EntityType.BlackCover:
                case EntityType.CameraPath:
                case EntityType.StageObject:
                    loader = new StageLoader();
                    break;
                case EntityType.TTexture:
                    loader = new TextureLoader();
                    break;
                case EntityType.UITexture:
                    loader = new UITextureLoader();
                    break;
                case EntityType.Empty:
                    //Instantiate a new gameObject
                    loader = new GameObjectLoader();
                    break;
                case EntityType.SyncGameObject:
                    loader = new GameUIAtlaseSyncLoader();
                    break;
                default:
                    loader = new BaseLoader();
                    break;
            }
            loader.id = index++;

            // Set before Load so the callback is already in place even if the load completes
            // inside Load.
            loader.LoadFinishFunc = loadFinish;
            _loaders.Add(loader.id, loader);

            loader.Load(param);
            
            return loader.id;
        }

        /// <summary>
        /// Unknown ids are ignored; a known loader is released first and then dropped from the
        /// table.
        /// </summary>
        public void ReleaseLoader(int id) {
            if (_loaders.ContainsKey(id)) {
                _loaders[id].Release();
                _loaders.Remove(id);
            }
        }

        public void Clear() {
            foreach (var item in _loaders.Values)
            {
                item.Release();
            }
            _loaders.Clear();
            // Restarting at 0 lets new loaders reuse ids that were handed out before Clear.
            index = 0;
        }

        /// <summary>
        /// Unlike ReleaseLoader, this removes the entry without calling Release, so the caller
        /// remains responsible for the loader's resources.
        /// </summary>
        public void DeleteLoader(int id) {
            if (_loaders.ContainsKey(id)) {
                _loaders.Remove(id);
            }
        }

    }
}
