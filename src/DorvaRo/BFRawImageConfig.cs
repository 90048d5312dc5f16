/*
 * Assigns a RawImage's texture at run time by name. InitData moves the name of an assigned texture
 * into the texture field and clears the image. OnEnable fills in a shared default background and
 * an optional blur material, then starts ChangeSprite. ChangeSprite waits for the resource manager
 * and requests a prefab named after the texture. OnAssetLoaded takes that prefab's BFTexture
 * texture and restores the color. Alpha stays at zero while loading, and the image is registered
 * with GraphicController while enabled unless isPopView is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Horizon.Resource;
using Horizon;


namespace DorvaRo
{
    public class BFRawImageConfig : MonoBehaviour
    {
        /// <summary>
        /// Prefab name without the ".prefab" suffix. The value "basebar_bg_rawimage" selects the
        /// shared default background instead of a load.
        /// </summary>
        public string texture;
        public bool isPopView = false;
        /// <summary>
        /// Color.clear marks "not yet captured", so an image whose real color is transparent black
        /// is captured again on each enable.
        /// </summary>
        Color _originalColor;
        RawImage _rawImage;
        AssetRef _asset;
        GameObject _go;
        /// <summary>
        /// Shared by every instance and taken once from the scene object "CommonDefaultMaterial".
        /// </summary>
        static Material _blurEdgeMat;

        private ResMgr _resMgr
        {
            get
            {
                return App.ResMgr;
            }
        }

        public void InitData()
        {
            _rawImage = GetComponent<RawImage>();
            if (_rawImage.texture != null)
            {
                // The name is kept and the reference dropped, so the texture arrives later by name
                // through ChangeSprite.
                texture = _rawImage.texture.name;
                _rawImage.texture = null;
            }
        }


        public void OnEnable()
        {
            _rawImage = GetComponent<RawImage>();
            if (GraphicController.instance != null && !isPopView)
            {
                GraphicController.instance.AddRawImages(_rawImage);
            }

            if (_rawImage != null)
            {
                if (_originalColor == Color.clear)
                {
                    _originalColor = _rawImage.color;
                }
                else
                {
                    _rawImage.color = _originalColor;
                }
            }

            // An empty image gets the shared default background. That default is looked up once on
            // an object named "CommonDefaultTexture" and cached in a static field.
            if (_rawImage.texture == null)
            {
                if (BaseView._basebar_bg == null)
                {
                    //一次性逻辑，获取BaseView中的背景图，作为默认背景图
                    BaseView._basebar_bg = GameObject.Find("CommonDefaultTexture").GetComponent<BFRawImage>().mainTexture;
                }
                _rawImage.texture = BaseView._basebar_bg;
            }

            if (SettingController.isBlurEdge && _blurEdgeMat == null)
            {
                _blurEdgeMat = GameObject.Find("CommonDefaultMaterial").GetComponent<BFRawImage>().material;
            }
            UpdateMaterial();
            // Objects whose name contains "Bannar" keep their current texture and skip loading.
            if (name.Contains("Bannar"))
            {
                return;
            }
            if (_rawImage != null)
            {
                // A BFRawImage loads only when its bundle flag is set; a plain RawImage always
                // loads.
                if (_rawImage is BFRawImage)
                {
                    if (((BFRawImage)_rawImage).m_IsImageFromBundle)
                    {
                        StartCoroutine(ChangeSprite());
                    }
                }
                else
                {
                    StartCoroutine(ChangeSprite());
                }
            }
        }

        void UpdateMaterial()
        {
            if (_rawImage == null)
            {
                return;
            }
            // Blur mode applies the shared material, and is skipped until that material has been
            // found; otherwise the image's default material is used.
            if (SettingController.isBlurEdge)
            {
                if (_blurEdgeMat == null)
                {
                    return;
                }
                _rawImage.material = _blurEdgeMat;
                _rawImage.SetMaterialDirty();
            }
            else
            {

                _rawImage.material = _rawImage.defaultMaterial;
            }
        }

        public void OnDisable()
        {
            if (GraphicController.instance != null && !isPopView)
            {
                GraphicController.instance.RemoveRawImages(_rawImage);
            }
        }

        public IEnumerator ChangeSprite()
        {
            _rawImage.enabled = true;
            // Alpha 0 hides the placeholder texture until the real one arrives.
            _rawImage.color = new Color(_rawImage.color.r, _rawImage.color.g, _rawImage.color.b, 0);
            // Polls once per frame until App.ResMgr exists.
            while (_resMgr == null)
            {
                if (string.IsNullOrEmpty(texture))
                {
                    _rawImage.color = new Color(_rawImage.color.r, _rawImage.color.g, _rawImage.color.b, 0);
                }
                yield return null;
            }

            if (!string.IsNullOrEmpty(texture))
            {
                if (texture == "basebar_bg_rawimage")
                {
                    _rawImage.color = _originalColor;
                    _rawImage.texture = BaseView._basebar_bg;
                }
                else
                {
                    // The listener gets this component and the name OnAssetLoaded, which receives
                    // the loaded asset.
                    _resMgr.GetAssetAsync(texture + ".prefab", new AssetLoadListener(this, "OnAssetLoaded"));
                }
            }
            else
            {
                _rawImage.color = _originalColor;
            }

        }

        public virtual void Release()
        {
            if (_go != null)
            {
                GameObject.Destroy(_go);
                _go = null;
            }
            if (_asset != null)
            {
                _asset.Release(false);
            }
        }

        /// <summary>
        /// Keeps the asset reference for Release, and restores the color whether or not a prefab
        /// came back.
        /// </summary>
        void OnAssetLoaded(string name, AssetRef asset, int error)
        {
            _asset = asset;
            _go = asset.Asset as GameObject;
            // A missing asset keeps the default background.
            if (_go != null)
            {
                BFTexture texturePrefab = _go.GetComponent<BFTexture>();
                _rawImage.texture = texturePrefab.texture;
            }
            _rawImage.color = _originalColor;
        }

        /// <summary>
        /// Temporary tint; ColorTurnBack restores the color captured on enable.
        /// </summary>
        public void ColorTurnDark(Color c)
        {
            _rawImage.color = c;
        }

        public void ColorTurnBack()
        {
            _rawImage.color = _originalColor;
        }
    }
}
