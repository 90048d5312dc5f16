/*
 * Opens the weather panel the first time OpenWeatherView arrives; later notifications do nothing
 * while the cached view is non-null.
 */
using System.Collections.Generic;

namespace DorvaRo
{

    public class WeatherViewAction : BaseViewAction
    {
        private WeatherView _view;

        public WeatherViewAction() : base() {}

        override public void HandleNotification(NotificationData notification)
        {

            switch (notification.Name)
            {
                case "OpenWeatherView":
                    if (_view == null)
                    {
                            ViewInfo info = App.UIMgr.OpenView("WeatherView.prefab", null, false, false);
                            _view = info.viewPanel.GetComponent<WeatherView>();
                            // Init runs once, here, right after the prefab is opened and its
                            // WeatherView component is cached.
                            _view.Init(true, false);
                    }
                    break;
            }
        }

        override public List<string> ListNotificationString()
        {
            return new List<string> { "OpenWeatherView" };
        }
    }

}
