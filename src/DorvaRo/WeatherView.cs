/*
 * Weather panel whose background image is hidden when skin setting 1 is active; OnOpen depends on
 * OnEnable having already cached the Image child.
 */
using UnityEngine;

namespace DorvaRo
{
    public class WeatherView : BaseView
    {
        private Transform _image;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(WeatherViewAction).Name);
        }

        public void OnEnable()
        {
            // Looked up again on each enable; null if no child named Image exists.
            _image = this.transform.FindChild("Image");
        }

        public override void OnOpen()
        {
            base.OnOpen();
            if (Singleton<SettingDataController>.Instance.GetSkin() == 1)   //夜色模式
            {
                _image.gameObject.SetActive(false);
            }
            else
            {
                _image.gameObject.SetActive(true);
            }

        }
    }
}
