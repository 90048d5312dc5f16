/*
 * Drives the panorama video player view from notifications. OpenPanoramaVideoPlayView closes all
 * popups and re-enables full input. Unless the item is local, it checks the network; it then opens
 * PanoramaVideoPlayView and starts playback with the notification. The other cases touch the view
 * only after _view is set, and the input cases also need its GameObject active in the hierarchy,
 * so keys pressed while the player is hidden are ignored. A case is reached only if its name also
 * appears in ListNotificationString.
 */
using System;
using Horizon;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// 播放视图
    /// </summary>
    public class PlayPanoramaViewAction : BaseViewAction
    {
        /// <summary>
        /// Taken from ViewComponent the first time the player is opened and kept afterwards. Until
        /// then every other notification is dropped.
        /// </summary>
        private PlayPanoramaView _view;

        public PlayPanoramaViewAction()
            : base() { }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenPanoramaVideoPlayView":
                    App.UIMgr.CloseAllPopups();
                    // Turned off here so the player receives all keys; NetErrorViewAction turns it
                    // on while its dialog is showing.
                    GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                    // Data is an object array, and its first item decides the check. A LocalData
                    // or LocalVideoVO skips the network test. Any other item needs a reachable
                    // network; without one the net error dialog opens and nothing plays.
                    if (((object[])notification.Data)[0] is LocalData || ((object[])notification.Data)[0] is LocalVideoVO)
                    {

                    }
                    else if (!Services.PublicService.IsNetWorkReachable())
                    {
                        App.Notifier.SendNotification("OpenNetErrorViewAction");
                        return;
                    }
                    
                    ViewInfo info = null;
                    // The fourth OpenView argument is true only when VideoPlayView is already
                    // showing; otherwise the call is identical.
                    if (App.UIMgr.IsViewShow("VideoPlayView"))
                    {
                        info = App.UIMgr.OpenView("PanoramaVideoPlayView", null, false, true);
                    }
                    else
                    {
                        info = App.UIMgr.OpenView("PanoramaVideoPlayView", null, false, false);
                    }

                    if (info != null)
                    {
                        // Whenever a view info is returned, its horizontal version data is reset
                        // to zeros, empty strings and null.
                        info.SetHorizonalVersionData(0, 0, string.Empty, string.Empty, string.Empty, null);
                    }

                    if (_view == null)
                    {
                        _view = (PlayPanoramaView)ViewComponent;
                    }

                    // StartPlay receives the whole notification, not just its data array.
                    _view.StartPlay(notification);
                    break;

                case "ClosePanoramaVideoPlayView":
                    if (_view != null)
                    {
                        _view.Back(false);
                    }
                    break;

                case "PanoramaVideoPlayRefresh":
                    if (_view != null)
                    {
                        _view.ResetState();
                    }
                    break;

                case "PanoramaVideoPlayCreateSphere":
                    if (_view != null)
                    {
                        // Data holds two boxed ints that are cast to Video3DType and
                        // VideoModelType; a boxed value of another type fails the unboxing. The
                        // same pair goes first to SetDecode and then to JudgeModeType.
                        int type = (int)((object[])notification.Data)[0];
                        int modelType = (int)((object[])notification.Data)[1];
                        _view.SetDecode((Video3DType)type, (VideoModelType)modelType);
                        _view.JudgeModeType((Video3DType)type, (VideoModelType)modelType);
                    }
                    break;

                case "PanoramaVideoPlayCreate":
                    if (_view != null)
                    {
                    }
                    break;

                case "InputMenuUp":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.Show();
                    }
                    break;

                case "InputVolumeDown":
                // Both volume keys share one call, and UpdateVolume is given no direction.
                case "InputVolumeUp":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.UpdateVolume();
                    }
                    break;

                case "InputLeft":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.PlayBack();
                    }
                    break;

                case "InputRight":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.PlayForward();
                    }
                    break;

                case "CloseSettingView":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.CloseSettingView();
                    }
                    break;

                case "ResetGyro":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.ResetGyro();
                    }
                    break;

                case "InputLeftDown":
                case "InputRightDown":
                    // Both press events share this branch. StartSeek gets true for InputRightDown
                    // and false for InputLeftDown.
                    bool isRight = notification.Name.Equals("InputRightDown");
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.StartSeek(isRight);
                    }
                    break;

                case "InputLeftUp":
                case "InputRightUp":
                    // Releasing either key stops seeking, whichever direction started it.
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.StopSeek();
                    }
                    break;
                case "ReadyOpenPanoramaVideoPlayView":
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        // Passes the raw data array on to Show4k unchanged.
                        _view.Show4k((object[])notification.Data);
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            // Every name here has a case above; a name left out of this list never reaches
            // HandleNotification.
            return new List<string> { "OpenPanoramaVideoPlayView",
                                      "ClosePanoramaVideoPlayView",
                                      "PanoramaVideoPlayRefresh",
                                      "PanoramaVideoPlayCreateSphere",
                                      "PanoramaVideoPlayCreate",
                                      "InputVolumeUp",
                                      "InputVolumeDown",
                                      "InputLeftUp",
                                      "InputLeftDown",
                                      "InputRightUp",
                                      "InputRightDown",
                                      "InputMenuUp",
                                      "CloseSettingView",
                                      "ResetGyro",
                                      "ReadyOpenPanoramaVideoPlayView"
            };
        }
    }
}
