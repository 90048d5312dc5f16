using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// Gives the Image on its object the sprite named imageName from the resources, each time the
    /// object is enabled with a new name. It also keeps the image's fill, so a fill set through
    /// fillAmout survives the object being hidden and shown.
    /// </summary>
    public class BFImageConfig : MonoBehaviour
    {
        public string imageName;

        /// <summary>
        /// -1 while no fill was set; the image then keeps its own.
        /// </summary>
        private float _fillAmout = -1f;
        private Image _image;
        private string _shownName;

        /// <summary>
        /// The fill the image shows from now on and after each enable.
        /// </summary>
        public float fillAmout
        {
            get
            {
                return _fillAmout;
            }
            set
            {
                _fillAmout = value;
                if (GetImage() != null)
                {
                    _image.fillAmount = value;
                }
            }
        }

        /// <summary>
        /// Also called directly by views that change imageName on an object that is already
        /// active, since SetActive(true) then sends no OnEnable. A name with no sprite leaves the
        /// image as it was.
        /// </summary>
        public void OnEnable()
        {
            if (GetImage() == null)
            {
                return;
            }
            if (_fillAmout >= 0)
            {
                _image.fillAmount = _fillAmout;
            }
            if (string.IsNullOrEmpty(imageName) || imageName == _shownName)
            {
                return;
            }
            Sprite sprite = Resources.Load<Sprite>(imageName);
            if (sprite == null)
            {
                Debug.LogWarning("BFImageConfig: no sprite named " + imageName);
                return;
            }
            _image.sprite = sprite;
            _shownName = imageName;
        }

        private Image GetImage()
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }
}
