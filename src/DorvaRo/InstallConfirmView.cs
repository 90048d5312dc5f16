namespace DorvaRo
{
    /// <summary>
    /// Pop-up that asks the user to take the phone out of the headset to install a downloaded
    /// app. InstallConfirmViewAction leaves the app's ids on the top view, and leaving the headset
    /// hands them to Android, which installs in portrait. OkBtn closes the pop-up and keeps the
    /// ids; CancelBtn drops them first. The pages behind are dimmed while it is open.
    /// </summary>
    public class InstallConfirmView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(InstallConfirmViewAction).Name);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            if (GraphicController.instance != null)
            {
                GraphicController.instance.TurnDark();
            }

            SetBtnClickMethod("OkBtn", gameObject, delegate
            {
                App.UIMgr.ClosePopup();
            }
            );

            SetBtnClickMethod("CancelBtn", gameObject, delegate
            {
                ViewInfo topView = App.UIMgr.GetTopStackView();
                if (topView != null)
                {
                    topView.SetHorizonalVersionAdditionalData(null);
                }
                App.UIMgr.ClosePopup();
            }
            );
        }

        public override void OnClose()
        {
            base.OnClose();
            if (GraphicController.instance != null)
            {
                GraphicController.instance.TurnBright();
            }
        }
    }
}
