/*
 * Shows or hides the category bar's GameObject in response to two notifications. _view is re-read
 * from ViewComponent on each notification when that is non-null, so it keeps the last bound
 * component.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class MainLocalCategoryViewAction : BaseViewAction
    {
        private MainLocalCategoryView _view;

        public MainLocalCategoryViewAction()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (MainLocalCategoryView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "LocalCatogaryDisable":
                    _view.gameObject.SetActive(false);
                    break;
                case "LocalCatogaryEnable":
                    _view.gameObject.SetActive(true);
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
            {
                "LocalCatogaryDisable",
                "LocalCatogaryEnable",
            };
        }
    }
}
