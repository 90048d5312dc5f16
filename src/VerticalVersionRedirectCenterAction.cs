/*
 * Turns a hierarchy of redirect entries into opened views. RecevieVerticalVersionRedirectMsg
 * gathers the entries, stacks a ViewInfo for every entry but the last, and sends the last one on
 * as VerticalRedirectOneMsg. That handler dispatches on the entry's numeric type to channel,
 * detail, list or home views, and hands ClientContent entries to CheckSubtype, which dispatches
 * again on subType. Every branch of that handler except ClientContent then runs
 * CheckAfterOpenView, which chains a joystick check, a network check and a firmware update check,
 * in that order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using JsonFx.Json;

/// <summary>
/// _localData is the only field written in this class; it keeps the last local video built in
/// CheckSubtype.
/// </summary>
public class VerticalVersionRedirectCenterAction : BaseViewAction
{
    public List<VerticalVersionData> _dataList = new List<VerticalVersionData>();
    /// <summary>
    /// Overwritten by each local-video request in CheckSubtype. LocalVideoTypeCallback reads it
    /// when it fires, so it sees whichever request set it last.
    /// </summary>
    private LocalVideoVO _localData;

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            // Full redirect: the hierarchy is gathered, and then the last entry opens now while
            // the earlier entries are handed to AddStackViewInfo.
            case GlobalUIVariables.RecevieVerticalVersionRedirectMsg:
                VerticalVersionData[] dataList = null;
                // Only Android reads a hierarchy, from PublicService. On any other platform,
                // dataList is null by the end of the else branch, so the home head view opens.
                if (Application.platform == RuntimePlatform.Android)
                {
                    dataList = Services.PublicService.GetHierarchy();
                }
                else
                {
                    Stack<VerticalVersionData> stack = new Stack<VerticalVersionData>();
                    VerticalVersionData item = new VerticalVersionData();

                    item = new VerticalVersionData();
                    item.landscapeUrlBean = new CommonNavItemUrlVO();
                    item.currentNavId = "2";
                    item.landscapeUrlBean.contents = "app_home.js";
                    item.landscapeUrlBean.nav = "nav_channel-app.js";
                    item.type = "9";

                    item.headData = new VerticalVersionHeadData();
                    item.headData.currentNavId = "3";
                    item.headData.headUrl = "1/nav_index.js";
                    stack.Push(item);

                    string str = "[{\"currentNavId\":\"443512\",\"headData\":{\"currentNavId\":\"-1\",\"headUrl\":\"1/nav-index.js\"},\"landscapeUrlBean\":{\"contents\":\"1/page_index/443512.js\",\"nav\":\"1/nav_block/443512.js\"},\"local\":{},\"subActivityName\":\"MainActivityGroup\",\"subType\":\"34\",\"type\":\"-1\"},{\"currentVideoIndex\":\"\",\"detailUrl\":\"\",\"landscapeUrlBean\":{\"contents\":\"\",\"nav\":\"\"},\"local\":{\"download_url\":\"\",\"is4k\":\"1\",\"localPath\":\"/storage/emulated/0/alrolia/download/video/酒驾到底有多恐怖.mp4\",\"local_resource_from\":\"1\",\"name\":\"酒驾到底有多恐怖\",\"video_type\":\"8\"},\"online_resource_from\":\"\",\"pageType\":\"\",\"subActivityName\":\"GoUnity\",\"subType\":\"25\",\"type\":\"-1\"}]";
                    dataList = JsonReader.Deserialize<VerticalVersionData[]>(str);
                    dataList = null;
                }
                // An absent or empty hierarchy falls back to the home head view. The follow-up
                // checks then run from its completion callback, not at once.
                if (dataList == null || dataList.Length == 0)
                {
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeHeadView, (object[])null, (object obj) =>
                    {
                        CheckAfterOpenView();
                    });
                    return;
                }
                else
                {
                    // Every entry but the last becomes a stacked ViewInfo bound to
                    // VerticalRedirectOneMsg. For example, 3 entries stack indices 0 and 1 and
                    // open index 2, while 1 entry stacks nothing. type and subType must be numeric
                    // strings, or int.Parse throws and the loop stops partway.
                    for (int i = 0; i < dataList.Length - 1; i++)
                    {
                        VerticalVersionData item = dataList[i];
                        ViewInfo viewInfo = new ViewInfo();
                        viewInfo.SetBindRequestData(item, GlobalUIVariables.VerticalRedirectOneMsg, true);
                        viewInfo.SetHorizonalVersionData(int.Parse(item.type), int.Parse(item.subType), item.detailUrl);

                        App.UIMgr.AddStackViewInfo(viewInfo);
                    }
                    int lastIndex = dataList.Length - 1;
                    // The last entry goes through the same single-entry handler below, as its
                    // first data item.
                    App.Notifier.SendNotification(GlobalUIVariables.VerticalRedirectOneMsg, dataList[lastIndex]);
                }
                break;
            case GlobalUIVariables.VerticalRedirectOneMsg:
                // A missing payload opens no view here but still runs the follow-up checks.
                if (notification.IsDataNullOrEmpty())
                {
                    Debug.LogError("GlobalUIVariables.VerticalRedirectOneMsg  is null");
                    CheckAfterOpenView();
                    return;
                }
                {
                    // Data[0] must be a VerticalVersionData; any other object makes this cast
                    // throw.
                    VerticalVersionData cData = (VerticalVersionData)notification.Data[0];

                    // A null type cannot be parsed, so the default home head view opens instead. A
                    // non-numeric type still throws at int.Parse below.
                    if (cData.type == null)
                    {
                        Debug.LogError("cData.type cant't be null");
                        ExceptionOpenDefaultView();
                        CheckAfterOpenView();
                        break;
                    }

                    int type = int.Parse(cData.type);
                    // Channel (9) opens the channel home page. The head nav request uses
                    // headData's nav id, while OpenHomeVideoView receives the entry's own
                    // currentNavId.
                    if (type == (int)GlobalContentype.Channel)
                    {
                        //转跳首单页
                        HeadNavItemData headData = new HeadNavItemData();
                        if (cData.headData != null)
                        {
                            headData.nav_id = cData.headData.currentNavId;
                        }

                        headData.type = cData.type;
                        headData.subtype = cData.subType;
                        headData.url = cData.landscapeUrlBean;

                        // 10000 is used when subType is empty. It matches no GlobalContentSubtype
                        // value, so it always leads to OpenHomeVideoView.
                        int subtype = 10000;

                        if (!string.IsNullOrEmpty(headData.subtype))
                        {
                            subtype = int.Parse(headData.subtype);
                        }

                        // The head nav request is sent only when the entry carries headData, and
                        // it goes out before the home or recommend view is opened.
                        if (cData.headData != null)
                        {
                            App.Notifier.SendNotification(HeadNavProxy.CallHeadNavProxyStart, SysDef.START_DEFAULT_URL, cData.headData.currentNavId);
                        }

                        // Subtype Remommandtype (27) opens the recommend view. For example,
                        // subType "27" goes there, while "34" or an empty value goes to
                        // OpenHomeVideoView.
                        if (type == (int)GlobalContentype.Channel && subtype == (int)GlobalContentSubtype.Remommandtype)
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenRecommandView, headData);
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenHomeVideoView, headData,cData.currentNavId);
                        }
                        CheckAfterOpenView();
                        break;
                    }
                    // Types 1 through 8 (Movie, Picture, Over360Pic, Video, Live, App, Game,
                    // Topic) all go to the detail center with the entry's URLs and current page.
                    if (type >= (int)GlobalContentype.Movie && type <= (int)GlobalContentype.Topic)
                    {
                        //转跳详细页
                        CommonListItemVO item = new CommonListItemVO();
                        item.type = cData.type;
                        item.url = cData.landscapeUrlBean;
                        item.clientCurrentPage = cData.currentPage;
                        App.Notifier.SendNotification(GlobalUIVariables.DetailViewCenterProcess, item);
                        CheckAfterOpenView();
                        break;
                    }
                    // Category (11), CollumnNav (10) and Bangdan (14) go to the list center with
                    // the entry's nav id. Unlike the ListMore subtype path, subtype is not copied
                    // here.
                    if (type == (int)GlobalContentype.Category|| type == (int)GlobalContentype.CollumnNav || type == (int)GlobalContentype.Bangdan)
                    {
                        CommonListItemVO item = new CommonListItemVO();
                        item.type = cData.type;
                        item.url = cData.landscapeUrlBean;
                        item.clientCurrentPage = cData.currentPage;
                        App.Notifier.SendNotification(GlobalUIVariables.ListViewCenterProcess, item, cData.currentNavId);
                        CheckAfterOpenView();
                        break;
                    }
                    // ClientContent (-1) is split further by subType. CheckAfterOpenView is not
                    // called here, only inside the subtype cases that call it themselves.
                    if (type == (int)GlobalContentype.ClientContent)
                    {
                        CheckSubtype(cData);

                        break;
                    }
                    // Any remaining type, such as 0, 12, 13 or 15, falls back to the home head
                    // view, with the checks run from its callback.
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeHeadView, (object[])null, (object obj) =>
                    {
                        CheckAfterOpenView();
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Runs the post-open checks as a chain, each step starting the next: joystick, then network,
    /// then firmware. The flags cut the chain from the front. For example, (false, true, true)
    /// starts at CheckNetwork, and all false does nothing.
    /// </summary>
    private void CheckAfterOpenView(bool isCheckJoystick = true, bool isCheckNetwork = true, bool isCheckFirewareUpgrade = true)
    {
        if (isCheckJoystick)
        {
            CheckJoystick(isCheckNetwork, isCheckFirewareUpgrade);
            return;
        }
        if (isCheckNetwork)
        {
            CheckNetwork(isCheckFirewareUpgrade);
            return;
        }

        if (isCheckFirewareUpgrade)
        {
            CheckFirewareUpgrade();
        }
    }

    private void CheckJoystick(bool isCheckNetwork = true, bool isCheckFirewareUpgrade = true)
    {
        // With a joystick reported, the rest of the chain waits for the InputJoystickConnect
        // notification's callback. Without one, it runs at once.
        if (Services.PublicService.GetJoystickStatus())
        {
            App.Notifier.SendNotification(GlobalUIVariables.InputJoystickConnect, new object[] { true }, (object obj) =>
            {
                if (isCheckNetwork)
                {
                    CheckNetwork(isCheckFirewareUpgrade);
                    return;
                }
                CheckFirewareUpgrade();
            });
        }
        else
        {
            if (isCheckNetwork)
            {
                CheckNetwork(isCheckFirewareUpgrade);
                return;
            }
            CheckFirewareUpgrade();
        }
    }

    private void CheckNetwork(bool isCheckFirewareUpgrade = true)
    {
        // With no network, the error view opens and the chain stops, so the firmware check is
        // skipped.
        if (!Services.PublicService.IsNetWorkReachable())
        {
            App.Notifier.SendNotification("OpenNetErrorViewAction");
            return;
        }
        if (isCheckFirewareUpgrade)
        {
            CheckFirewareUpgrade();
        }
    }

    private void CheckFirewareUpgrade()
    {
        // Reachability is checked again because this method can be reached without CheckNetwork,
        // when network checking is turned off. Here an unreachable network just returns, with no
        // error view.
        if (!Services.PublicService.IsNetWorkReachable())
        {
            return;
        }
        // When FirewareUpgrade reports an upgrade waiting, WaitFirewareUpgrade is called instead
        // of starting a new CheckUpdate.
        if (FirewareUpgrade.IsWaitingUpgrade)
        {
            FirewareUpgrade.Instance.WaitFirewareUpgrade();
        }
        else
        {
            FirewareUpgrade.Instance.CheckUpdate();
        }
    }

    /// <summary>
    /// Opens the home head view with no completion callback, so callers run their own checks
    /// afterwards, as the null-type branch does.
    /// </summary>
    public void ExceptionOpenDefaultView()
    {
        App.Notifier.SendNotification(GlobalUIVariables.OpenHomeHeadView);

    }

    /// <summary>
    /// Second-level dispatch for ClientContent entries. subType must be a numeric string. Subtypes
    /// with no case do nothing, and only UserOwnLocal, History, UserOwnLocal_Download and ListMore
    /// run CheckAfterOpenView.
    /// </summary>
    public void CheckSubtype(VerticalVersionData cData)
    {
        GlobalContentSubtype subtype = (GlobalContentSubtype) int.Parse(cData.subType);
        switch (subtype)
        {
                //直接打开在线全景视频
                case GlobalContentSubtype.OpenOnline360VideoDirectly:
                // A missing URL bean is replaced by a new one, so the contents reads below do not
                // dereference null.
                if (cData.landscapeUrlBean == null)
                {
                    cData.landscapeUrlBean = new CommonNavItemUrlVO();
                }

                VideoViewparam playParam = new VideoViewparam();

                playParam.SetReportData(cData.landscapeUrlBean.contents, cData.pageType, (int)LocalVideoType.LocalVendio);



                // The panorama detail is requested with the contents URL, and the view opens only
                // inside the callback, which is also given playParam.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>()
                    .GetPanoramaDetailMoviePageInfo(cData.landscapeUrlBean.contents, (detailVo) =>
                    {
                        // Only the first video attribute's download_url is used to look up the
                        // download state, so video_attrs needs at least one entry.
                        DownloadStateType downloadState = Services.DownloadService.GetDownloadState(int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, detailVo.data.video_attrs[0].download_url);

                        // A finished download plays from disk only when online_resource_from is
                        // "1". Otherwise, including every unfinished download, the fetched detail
                        // itself is sent to the player.
                        if (downloadState == DownloadStateType.Downloaded&&cData.online_resource_from== "1")
                        {
                            LocalVideoVO localVideo =new LocalVideoVO();

                            localVideo.mVideoData.name = detailVo.data.title;
                            localVideo.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, detailVo.data.video_attrs[0].download_url);
                            // is_panorama and video_dimension arrive as strings and must parse as
                            // ints.
                            localVideo.mVideoData.is_panorama = int.Parse(detailVo.data.is_panorama);
                            localVideo.mVideoData.video_dimension = int.Parse(detailVo.data.video_dimension);
                            localVideo.mPlayParam = playParam;

                            App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, localVideo,null, 0);
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, detailVo);
                        }
                        
                    },playParam);
                break;
                //直接打开在线2d视频
                case GlobalContentSubtype.OpenOnline2DVideoDirectly:
                if (cData.landscapeUrlBean == null)
                {
                    cData.landscapeUrlBean = new CommonNavItemUrlVO();
                }
                {

                    VideoViewparam play2DParam = new VideoViewparam();
                    play2DParam.SetReportData(cData.landscapeUrlBean.contents, cData.pageType, (int)LocalVideoType.LocalVendio);
                    // currentVideoIndex must be numeric; an empty string makes int.Parse throw
                    // before any request is made.
                    play2DParam.mPlaySet = int.Parse(cData.currentVideoIndex);
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>()
                        .GetDetailMoviePageInfo(cData.landscapeUrlBean.contents, (detailVo) =>
                        {
                            // The fetched detail and the parsed index travel together as one
                            // two-element array typed as object.
                            object data = new object[]
                            {
                            detailVo,
                            int.Parse(cData.currentVideoIndex)
                            };
                            App.Notifier.SendNotification(GlobalUIVariables.OpenVideoPlayView, data);
                        }, play2DParam);
                break;
                }
                //直接打开在搜全景图片
                case GlobalContentSubtype.PicOnline360Directly:
                // Picture entries use detailUrl, not landscapeUrlBean, as the request URL. Normal
                // mode sends only the fetched data.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaPicturePageInfo(cData.detailUrl, detailVo =>
                {
                    App.Notifier.SendNotification(GlobalUIVariables.PicturePlayView, (object)new object[]
                    {
                        GlobalUIVariables.PicturePlayView_Normal,
                        detailVo.data
                    });
                });
                break;
                //直接打开在线漫游 
                case GlobalContentSubtype.PicOnline360ManyouDirectly:
                // Roaming mode also sends the path that GetDownloadedDataURL gives for this item.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaRoamPageInfo(cData.detailUrl, detailVo =>
                {
                    App.Notifier.SendNotification(GlobalUIVariables.PicturePlayView, (object)new object[]
                    {
                        GlobalUIVariables.PicturePlayView_Roaming,
                        detailVo.data,
                        Services.DownloadService.GetDownloadedDataURL(
                        int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, detailVo.data.download_url),
                    });
                });
                break;
                //直接打开用户历史记录或者订阅中本地不带类型视频
                case GlobalContentSubtype.OpenLocalUnknownVideoDirectly:
                case GlobalContentSubtype.NetDiskVideoDirectly:
                // Both local cases start from the same record. Dimension and panorama are set to
                // -1, and the play settings come from video_type instead.
                VideoViewparam localHistoryDefaultParam = new VideoViewparam();
                LocalData localVideoData = new LocalData();
                localVideoData.videoPath = cData.local.localPath;
                localVideoData.name = cData.local.name;
                localVideoData.video_dimension = -1;
                localVideoData.is_panorama = -1;
                if (subtype== GlobalContentSubtype.OpenLocalUnknownVideoDirectly)
                {
                    if (localVideoData.videoPath.Contains("http://"))
                    {
                        localVideoData.sourceType = (int)LocalVideoSouceType.Scoket;
                        Services.LocalService.CheckSokect(cData.local.localPath);
                    }
                }
                // local_resource_from picks the route: "1" always opens the panorama player, "2"
                // or "3" choose by video_type, and anything else opens the home head view. A null
                // value makes Equals throw.
                if (cData.local.local_resource_from.Equals("1"))
                {
                    localHistoryDefaultParam.SetReportData(string.Empty, cData.pageType, 1);
                    localHistoryDefaultParam.Set3DType(int.Parse(cData.local.video_type));
                    localHistoryDefaultParam.SetVideoModelType(int.Parse(cData.local.video_type));
                    _localData = new LocalVideoVO(localVideoData, localHistoryDefaultParam);
                    // An is4k value of "1" clears IsLock4K on the shared PlayViewDataController
                    // before playback is queued.
                    if (!string.IsNullOrEmpty(cData.local.is4k) && cData.local.is4k.Equals("1"))
                    {
                        Singleton<PlayViewDataController>.Instance.IsLock4K = false;
                    }
                    // The notification is sent on the main thread through Loom. The closure keeps
                    // this request's video, so a newer request that replaces _localData first does
                    // not change what opens.
                    LocalVideoVO localData = _localData;
                    Loom.QueueOnMainThread(() =>
                    {
                        App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, localData, localHistoryDefaultParam, 0);
                    });
                }
                else if (cData.local.local_resource_from.Equals("2") || cData.local.local_resource_from.Equals("3"))
                {
                    localHistoryDefaultParam.SetReportData(string.Empty, cData.pageType, 1);
                    localHistoryDefaultParam.Set3DType(int.Parse(cData.local.video_type));
                    localHistoryDefaultParam.SetVideoModelType(int.Parse(cData.local.video_type));

                    _localData = new LocalVideoVO(localVideoData, localHistoryDefaultParam);
                    LocalVideoVO localData = _localData;
                    // A video_type at or above LocalPanorama opens the panorama player, and lower
                    // values open the flat video player; both are queued on the main thread.
                    if (int.Parse(cData.local.video_type)>=(int)LocalVideoType.LocalPanorama)
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, localData, localHistoryDefaultParam);
                        });
                    }
                    else
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenVideoPlayView, localData, localHistoryDefaultParam);
                        });
                    }
                    
                }
                else
                {
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeHeadView);
                }
                break;
                //通过本地看电脑飞屏
                case GlobalContentSubtype.ComputerFeiping:
                {
                    // Opens the home local view with the entry's nav data and page, then sets
                    // BFLocalDetail._forwarding. Unlike UserOwnLocal, this case does not run
                    // CheckAfterOpenView.
                    HeadNavItemData headData = new HeadNavItemData();
                    headData.nav_id = cData.currentNavId;
                    headData.type = cData.type;
                    headData.subtype = cData.subType;
                    headData.url = cData.landscapeUrlBean;
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeLocalView, headData, cData.currentPage);
                    BFLocalDetail._forwarding = true;
                    if (cData.headData!=null)
                    {
                        if (Services.PublicService.IsNetWorkReachable())
                        {
                            // A nav id of "0" is rewritten to "100001" in the entry itself before
                            // the head nav request. When offline, "100001" is selected directly.
                            if (cData.headData.currentNavId == "0")
                            {
                                cData.headData.currentNavId = "100001";
                            }
                            App.Notifier.SendNotification(GlobalUIVariables.CallHeadNavProxyStart, SysDef.START_DEFAULT_URL, cData.headData.currentNavId);
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.SetHeadNavSelectNavID, "100001");
                        }
                    }
                    
                }
                break;
       //直接打开在线本地漫游文件
            case GlobalContentSubtype.OpenLocal360ManyouDirectly:
                // Local roaming makes no request. The data carries only download_url, and the view
                // receives the local path directly.
                PanoramaRoamDetailPageVO roamDetailPageVo = new PanoramaRoamDetailPageVO();
                roamDetailPageVo.data = new PanoramaRoamDetailPageData();
                roamDetailPageVo.data.download_url = cData.local.download_url;
                App.Notifier.SendNotification(GlobalUIVariables.PicturePlayView, (object)new object[]
                        {
                            GlobalUIVariables.PicturePlayView_Roaming,
                            roamDetailPageVo.data,
                            cData.local.localPath,
                        });
                break;
       //进入我的
            case GlobalContentSubtype.UserOwnLocal:
                {
                    // Same nav handling as ComputerFeiping, but without _forwarding, and followed
                    // by CheckAfterOpenView.
                    HeadNavItemData headData = new HeadNavItemData();
                    headData.nav_id = cData.currentNavId;
                    headData.type = cData.type;
                    headData.subtype = cData.subType;
                    headData.url = cData.landscapeUrlBean;
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeLocalView, headData, cData.currentPage);
                    if (cData.headData != null)
                    {
                        if (Services.PublicService.IsNetWorkReachable())
                        {
                            if (cData.headData.currentNavId == "0")
                            {
                                cData.headData.currentNavId = "100001";
                            }
                            App.Notifier.SendNotification(GlobalUIVariables.CallHeadNavProxyStart, SysDef.START_DEFAULT_URL, cData.headData.currentNavId);
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.SetHeadNavSelectNavID, "100001");
                        }
                    }
                    CheckAfterOpenView();
                }
                break;
            //进入历史记录
            case GlobalContentSubtype.History:
                // History opens the user information view by notification and runs the checks
                // straight away.
                App.Notifier.SendNotification(GlobalUIVariables.OpenUserInformationView);
                CheckAfterOpenView();
                break;
            //进入下载视频管理
            case GlobalContentSubtype.UserOwnLocal_Download:
                {
                    // Identical to UserOwnLocal; only the subType value copied into headData
                    // differs.
                    HeadNavItemData headData = new HeadNavItemData();
                    headData.nav_id = cData.currentNavId;
                    headData.type = cData.type;
                    headData.subtype = cData.subType;
                    headData.url = cData.landscapeUrlBean;
                    App.Notifier.SendNotification(GlobalUIVariables.OpenHomeLocalView, headData, cData.currentPage);
                    if (cData.headData != null)
                    {
                        if (Services.PublicService.IsNetWorkReachable())
                        {
                            if (cData.headData.currentNavId == "0")
                            {
                                cData.headData.currentNavId = "100001";
                            }
                            App.Notifier.SendNotification(GlobalUIVariables.CallHeadNavProxyStart, SysDef.START_DEFAULT_URL, cData.headData.currentNavId);
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.SetHeadNavSelectNavID, "100001");
                        }
                    }
                    CheckAfterOpenView();
                }
                break;
            //列表更多模式转跳
            case GlobalContentSubtype.ListMore:
            {
                // Like the type-level list branch, but subtype is copied into the item as well.
                CommonListItemVO item = new CommonListItemVO();
                item.type = cData.type;
                item.subtype = cData.subType;
                item.url = cData.landscapeUrlBean;
                item.clientCurrentPage = cData.currentPage;
                App.Notifier.SendNotification(GlobalUIVariables.ListViewCenterProcess, item, cData.currentNavId);
                CheckAfterOpenView();
            }
                break;
            //直播视频
            case GlobalContentSubtype.LiveDirectly:
                // Without a non-empty contents URL, nothing opens and no checks run.
                if (cData.landscapeUrlBean!=null&&!string.IsNullOrEmpty(cData.landscapeUrlBean.contents))
                {
                    string detailUrl = cData.landscapeUrlBean.contents;
                    VideoViewparam playViewparam = new VideoViewparam();
                    playViewparam.SetReportData(detailUrl, cData.pageType, (int)LocalVideoType.LocalVendio);
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailLivePageInfo(detailUrl, detailVo =>
                    {
                        // live_end_time is parsed as a long and compared with
                        // UtilsTools.getMillTime(). Once past the end, the replay at review_url is
                        // fetched and opened, and with no review_url nothing opens. Before the
                        // end, the live URL string itself goes to the panorama player.
                        if (UtilsTools.getMillTime() > long.Parse(detailVo.data.live_end_time))
                        {
                            if (!string.IsNullOrEmpty(detailVo.data.review_url))
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>()
                                    .GetPanoramaDetailMoviePageInfo(detailVo.data.review_url, vo =>
                                    {
                                        App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, vo);
                                    }, playViewparam);
                            }
                        }
                        else
                        {
                            App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, detailUrl,
                                playViewparam);
                        }
                    });
                }
                break;
                case GlobalContentSubtype.NativePictureDirectly:
                //直接打开在线本地全景文件
                    PanoramaPictureDetailPageVO panoramaPictureDetailPageVo = new PanoramaPictureDetailPageVO();
                    panoramaPictureDetailPageVo.data = new PanoramaPictureDetailPageData();
                    panoramaPictureDetailPageVo.data.download_url = cData.local.download_url;
                    panoramaPictureDetailPageVo.data.pov_heading = "0";
                    App.Notifier.SendNotification(GlobalUIVariables.PicturePlayView, (object)new object[]
                    {
                        GlobalUIVariables.PicturePlayView_Normal,
                        panoramaPictureDetailPageVo.data,
                        cData.local.localPath,
                    });
                break;
        }

    }

    /// <summary>
    /// Builds play settings from the reported type and opens _localData in the panorama player only
    /// for types at or above LocalPanorama; lower types open nothing. It reads the field at call
    /// time, so it uses the last video stored there.
    /// </summary>
    private void LocalVideoTypeCallback(LocalVideoType localVideoType)
    {
        VideoViewparam localHistoryDefaultParam = new VideoViewparam();
        localHistoryDefaultParam.Set3DType((int)localVideoType);
        localHistoryDefaultParam.SetVideoModelType((int)localVideoType);
        if ((int)localVideoType>= (int)LocalVideoType.LocalPanorama)
        {
            App.Notifier.SendNotification(GlobalUIVariables.OpenPanoramaVideoPlayView, _localData, localHistoryDefaultParam);
        }
        // Removes itself from AndroidCallback on every call, whether or not anything opened, so
        // each subscription is used by one call.
        AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
    }

    public override List<string> ListNotificationString()
    {
        // The two names handled by the switch in HandleNotification.
        return new List<string>
        {
            GlobalUIVariables.RecevieVerticalVersionRedirectMsg,
            GlobalUIVariables.VerticalRedirectOneMsg
        };
    }
}
