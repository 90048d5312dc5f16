/*
 * Turns the "PicturePlayView" notification into playback. It closes popups, lifts the OK-only
 * input restriction and opens the view. It then shows the normal or roaming object, opens the back
 * button and starts the matching play. The view component is cached the first time it is used.
 */
using System.Collections.Generic;
using System.Globalization;
using Horizon.Hire;
using Horizon.Resource;
using UnityEngine;
using DG.Tweening;

public class PicturePlayViewAction : BaseViewAction
{
    private PicturePlayView _view;

    /// <summary>
    /// Expects notification.Data as [mode name, detail data, root path for roaming], as the detail
    /// pages' play buttons send it, or as an object[] whose first item is that array.
    /// </summary>
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "PicturePlayView":
                App.UIMgr.CloseAllPopups();
                ViewInfo viewInfo = null;
                GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                viewInfo = App.UIMgr.OpenView("PicturePlayView");
                if (_view == null)
                {
                    _view = (PicturePlayView)this.ViewComponent;
                }
                object[] data = notification.Data;
                // Unwraps the nested form, so Data of [[mode, detail, root]] becomes [mode,
                // detail, root].
                if (data[0] is object[])
                {
                    data = (object[])data[0];
                }
                // The mode is compared as a string; if it matches neither name, the view opens but
                // nothing plays.
                if (data[0].ToString() == "PicturePlayView_Normal")
                {
                    PanoramaPictureDetailPageData myNormalData = (PanoramaPictureDetailPageData)data[1];
                    // The other mode's object is hidden before this one is shown, so only one play
                    // object is active.
                    _view.PicturePlayView_Roaming.SetActive(false);
                    _view.PicturePlayView_Normal.SetActive(true);
                    PicturePlayBtn.Instance.OpenBtn(PicturePlayBtn.BtnType._backButton);
                    // Invariant parsing reads "90.5" as 90.5 whatever the device's culture; the
                    // result becomes the starting camera view.
                    _view.NormalPlay(myNormalData.download_url, float.Parse(myNormalData.pov_heading, CultureInfo.InvariantCulture));
                }
                if (data[0].ToString() == "PicturePlayView_Roaming")
                {
                    PanoramaRoamDetailPageData myRoamData = (PanoramaRoamDetailPageData)data[1];
                    _view.PicturePlayView_Roaming.SetActive(true);
                    _view.PicturePlayView_Normal.SetActive(false);
                    // data[2] must be present here; it becomes the roaming root path.
                    _view.RoamingPlay(myRoamData.download_url, data[2].ToString());
                    PicturePlayBtn.Instance.OpenBtn(PicturePlayBtn.BtnType._backButton);
                }
                if (viewInfo != null)
                {
                    viewInfo.SetHorizonalVersionData(0, 0, string.Empty, string.Empty, string.Empty, null);
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>() { 
            "PicturePlayView",
            "PicturePlayView_Normal",
            "PicturePlayView_Roaming",
        };
    }
}
