using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// Dims the pictures of the pages while a pop-up is open. The raw images of the pages register
    /// themselves while enabled (BFRawImageConfig); TurnDark tints them all with darkColor and
    /// TurnBright gives them back their own colour. An image that registers while dark is dimmed
    /// at once. There is one in the scene; instance is set on Awake.
    /// </summary>
    public class GraphicController : MonoBehaviour
    {
        public static GraphicController instance;

        public Color darkColor = new Color(0.3f, 0.3f, 0.3f, 1f);

        private List<RawImage> _rawImages = new List<RawImage>();
        private Dictionary<RawImage, Color> _colorsBeforeDark = new Dictionary<RawImage, Color>();
        private bool _isDark = false;

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void AddRawImages(RawImage rawImage)
        {
            if (rawImage == null || _rawImages.Contains(rawImage))
            {
                return;
            }
            _rawImages.Add(rawImage);
            if (_isDark)
            {
                Darken(rawImage);
            }
        }

        /// <summary>
        /// An image leaving while dark gets its colour back first.
        /// </summary>
        public void RemoveRawImages(RawImage rawImage)
        {
            if (rawImage == null || !_rawImages.Contains(rawImage))
            {
                return;
            }
            if (_isDark)
            {
                Brighten(rawImage);
            }
            _rawImages.Remove(rawImage);
        }

        public void TurnDark()
        {
            if (_isDark)
            {
                return;
            }
            _isDark = true;
            _rawImages.RemoveAll(image => image == null);
            for (int i = 0; i < _rawImages.Count; i++)
            {
                Darken(_rawImages[i]);
            }
        }

        public void TurnBright()
        {
            if (!_isDark)
            {
                return;
            }
            _isDark = false;
            _rawImages.RemoveAll(image => image == null);
            for (int i = 0; i < _rawImages.Count; i++)
            {
                Brighten(_rawImages[i]);
            }
            _colorsBeforeDark.Clear();
        }

        /// <summary>
        /// The alpha stays, so a picture still waiting for its texture stays hidden.
        /// </summary>
        private void Darken(RawImage rawImage)
        {
            Color dark = new Color(darkColor.r, darkColor.g, darkColor.b, rawImage.color.a);
            BFRawImageConfig config = rawImage.GetComponent<BFRawImageConfig>();
            if (config != null)
            {
                config.ColorTurnDark(dark);
            }
            else
            {
                _colorsBeforeDark[rawImage] = rawImage.color;
                rawImage.color = dark;
            }
        }

        private void Brighten(RawImage rawImage)
        {
            BFRawImageConfig config = rawImage.GetComponent<BFRawImageConfig>();
            if (config != null)
            {
                config.ColorTurnBack();
            }
            else if (_colorsBeforeDark.ContainsKey(rawImage))
            {
                rawImage.color = _colorsBeforeDark[rawImage];
                _colorsBeforeDark.Remove(rawImage);
            }
        }
    }
}
