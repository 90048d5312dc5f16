/*
 * Routes notifications for the local media detail view: page flips, switches among the local,
 * downloading, downloaded and fly-screen tabs, sort commands, refresh, thumbnail callbacks and a
 * 4k playback request. Each tab switch removes the other tabs' actions, sets the page number and
 * the detail type, and attaches the view to DownloadProgressSubject only for the downloading tab,
 * detaching it for local, downloaded and fly. For the init cases, the payload's Data[0] is an int
 * page number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DorvaRo
{
    public class MainLocalDetailsViewAction : BaseViewAction
    {
        MainLocalDetailsView _view = null;
        #region Action
        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
                _view = (MainLocalDetailsView)ViewComponent;
            Debug.Log(notification.Name);
            switch (notification.Name)
            {
                case "LocalViewFlipOver":
                    // Data[0] is the target page number and is passed straight to the view.
                    _view.SetPageData(((int)((object[])notification.Data)[0]));
                    break;
                case "LocalViewInitLocalData":
                    // Local tab: downloaded actions are removed and progress updates detached,
                    // then the page is set, local actions are added and LocalService is asked for
                    // video data.
                    _view.RemoveDownloadedAction();
                    DownloadProgressSubject.Instance.Detach(_view);
                    _view.SetPageNum((int)((object[])notification.Data)[0]);
                    _view.AddLocalAction();
                    _view.SwitchDetail(LocalType.local);
                    Debug.Log("GlobalUIVariables.LocalViewInitLocalData");
                    Services.LocalService.GetVideoData();
                    break;
                case "LocalViewInitDownloadData":
                    _view.RemoveLocalAction();
                    _view.RemoveDownloadedAction();
                    // Downloading tab: the page view is cleared before the page is set, and the
                    // view is attached to progress updates only after the switch.
                    _view.ClearPageView();
                    _view.SetPageNum((int)((object[])notification.Data)[0]);
                    _view.SwitchDetail(LocalType.download);
                    DownloadProgressSubject.Instance.Attach(_view);
                    break;
                case "LocalViewInitDownloadedData":
                    // Downloaded tab: local actions are removed, downloaded actions are added
                    // after the switch, and DownloadService is asked for download info.
                    _view.RemoveLocalAction();
                    _view.SetPageNum((int)((object[])notification.Data)[0]);
                    _view.SwitchDetail(LocalType.downloaded);
                    _view.AddDownloadedAction();
                    DownloadProgressSubject.Instance.Detach(_view);
                    Services.DownloadService.GetDownloadInfo();
                    break;
                case "LocalViewInitFlyData":
                    // The fly tab always starts at page 1, and its payload is never read as a page
                    // number.
                    _view.SetPageNum(1);
                    // On any network type other than Wifi, an OK popup is shown and the tab switch
                    // below is skipped; the popup callback does nothing.
                    if (Services.PublicService.GetNetworkType()!=NetworkType.Wifi)
                    {
                        App.UIMgr.ShowConfirmationOkCancel("提示", "网络已断开", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, (btn, obj) =>
                        {
                            return;
                        });
                    }
                    else
                    {
                        // Null Data means a plain entry. If BFLocalDetail._forwarding is set, it
                        // is cleared, and then devices are refreshed when GetFlyScreenCurrent is
                        // false, or _canBeback is set when it is true. Without forwarding, devices
                        // are simply refreshed.
                        if ((object[])notification.Data == null)
                        {
                            if (BFLocalDetail._forwarding)
                            {
                                BFLocalDetail._forwarding = false;
                                Debug.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding");
                                if (!Services.LocalService.GetFlyScreenCurrent()) //或许飞屏正在转向
                                {
                                    Debug.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding=false");
                                    Services.LocalService.FreshDevices();
                                }
                                else //返回飞屏页面
                                {
                                    Debug.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding=true");
                                    BFLocalDetail._canBeback = true;
                                }
                            }
                            else
                            {
                                Debug.Log("xx,MainLocalDetailsViewAction,notification.Data == null");
                                Services.LocalService.FreshDevices();
                            }
                        }
                        else
                        {
                            //local flyscreen action:GetFlyScreenBack,when switch to content view
                            Debug.Log("xx,MainLocalDetailsViewAction,notification.Data != null"+((object[])notification.Data)[0].ToString());
                            // A string in Data[0] picks the action: "GetFlyScreenBack" goes back,
                            // "Vertical" does nothing extra, and any other string is passed to
                            // GetFlyScreenForward.
                            if (((object[])notification.Data)[0].ToString() == "GetFlyScreenBack")
                            {
                                Services.LocalService.GetFlyScreenBack();
                            }
                            else if(((object[])notification.Data)[0].ToString() == "Vertical")
                            {
                            }else
                            {
                                Debug.Log("xx,MainLocalDetailsViewAction,notification.Data = " + ((object[])notification.Data)[0].ToString());
                                Services.LocalService.GetFlyScreenForward(((object[])notification.Data)[0].ToString());
                            }
                        }

                        // After either branch, on Wifi only, the view switches to the fly detail
                        // with only fly actions and no progress updates.
                        _view.RemoveLocalAction();
                        _view.RemoveDownloadedAction();
                        _view.SwitchDetail(LocalType.fly);
                        _view.AddFlyAction();
                        DownloadProgressSubject.Instance.Detach(_view);
                    }

                    break;
                case "LocalRefresh":
                    _view.ScreenRefresh();
                    break;
                case "LocalSortByName":
                    _view.SortByName();
                    break;
                case "LocalSortBySize":
                    _view.SortBySize();
                    break;
                case "LocalSortByTime":
                    _view.SortByTime();
                    break;
                case "ThumbnailCallback":
                    _view.ThumbnailCallback((string)((object[])notification.Data)[0]);
                    break;
                case "ReadyOpenPanoramaVideoPlayView":
                    // The 4k view is shown only when the view exists and is active in the
                    // hierarchy, and the whole payload array is passed on.
                    if (_view != null && _view.gameObject.activeInHierarchy)
                    {
                        _view.Show4k((object[])notification.Data);
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<String> list = new List<String>();
            list.Add("LocalViewFlipOver");
            list.Add("LocalViewInitLocalData");
            list.Add("LocalViewInitDownloadData");
            list.Add("LocalViewInitDownloadedData");
            list.Add("LocalViewInitFlyData");

            list.Add("LocalSortByName");
            list.Add("LocalSortBySize");
            list.Add("LocalSortByTime");
            list.Add("LocalRefresh");

            list.Add("ThumbnailCallback");

            list.Add("ReadyOpenPanoramaVideoPlayView");
            return list;
        }
        #endregion
    }
}
