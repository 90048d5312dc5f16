/*
 * Fills a 360-degree video detail page from a PanoramaDetailMoviePageVO and gates its play and
 * download controls on the video's price. SetContent stores the VO in _vo and writes the labels
 * and poster. Free content goes straight to PlayAndDownload. For paid content, a paid-status check
 * for a logged-in user answers through PurchaseCallBack, and the buy button leads through a
 * confirmation popup to Pay, whose outcome arrives in PurchaseResultCallback. Both callbacks
 * unsubscribe themselves from AndroidCallback, so each answers one request, and Refresh later
 * switches a finished download to local playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using DorvaRo;
using Horizon.Logger;

public class Online360MovieDetailView : BaseView
{
    /// <summary>
    /// Looked up in SetContent and reused by the purchase callbacks and SetPurchaseBtnState, so
    /// those must run after SetContent.
    /// </summary>
    private GameObject purchaseButton;
    #region override methods
    /// <summary>
    /// Set true after a successful paid-status check or payment, and false after a non-purchased or
    /// failed check; it is read only through GetPurchaseFlag.
    /// </summary>
    private bool _isPurchase = false;
    /// <summary>
    /// Holds the VO from the latest SetContent call; the purchase handlers and Refresh read this
    /// field rather than a parameter, so a later SetContent redirects them to the new video.
    /// </summary>
    PanoramaDetailMoviePageVO _vo;

    public override void ViewBind(){
        base.ViewBind ();
        // Registers Online360MovieDetailViewAction by type name; that action fetches the page data
        // and calls SetContent.
        RegisterAction(typeof(Online360MovieDetailViewAction).Name);
    }

    public void SetContent(PanoramaDetailMoviePageVO vo){

        this._vo = vo;
    
        this.SetLabel(this.gameObject, "TitleText", vo.data.title);
        // The description is cut at 88 characters, the same threshold that decides below whether
        // the more button appears.
        this.SetLabel(this.gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, 88));
        this.SetLabel(this.gameObject, "VideoSpecText", "免费");
        // duration is treated as seconds and scaled to milliseconds for the formatter, e.g. "95"
        // becomes 95000; the size shown is that of the first video_attrs entry, so that list must
        // not be empty.
        this.SetLabel(this.gameObject, "InfoText","全景视频" + " / " + UtilsTools.FormatLongToTimeStr(Convert.ToInt64(vo.data.duration) * 1000) + " / " + vo.data.video_attrs[0].size + " / " + vo.data.source);
        
        this.SetLabel(this.gameObject, "ScoreText", vo.data.score);

        // Uses the first thumbnail URL, so thumb_pic_url must hold at least one entry.
        AddTexture("BigDetailIcon", this.gameObject, vo.data.thumb_pic_url[0]);
       
        GameObject moreBtn = GetChild("MoveInfoBtn", this.gameObject);
        // A description under 88 characters fits the label and the more button is hidden; at 88 or
        // longer the button opens the full text in a popup.
        if (vo.data.desc.Length < 88)
        {
            moreBtn.SetActive(false);
        }
        else
        {
            moreBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", this.gameObject, () =>
            {
                App.Notifier.SendNotification(NotificationNames.OpenOnlineDespDetailPopView, vo.data.title, vo.data.desc);
            });
        }

        purchaseButton = GetChild("PurchaseBtn", this.gameObject);

        // Free content (payment_type "0") skips purchase whether or not the user is logged in.
        // Paid content asks the server about an earlier purchase only for a logged-in user, and
        // otherwise shows the buy button straight away.
        if (Services.UserService.CheckUserLogin())
        {
            if (vo.data.payment_type.Equals("0"))
            {//免费
                purchaseButton.SetActive(false);
                PlayAndDownload(vo);
            }
            else
            {
                // Removing before adding keeps a single subscription even if SetContent runs again
                // before the answer arrives; the answer to CheckUserPayed comes back in
                // PurchaseCallBack.
                AndroidCallback.Instance.PurchasedCallback -= this.PurchaseCallBack;
                AndroidCallback.Instance.PurchasedCallback += this.PurchaseCallBack;
                // type must be integer text, or int.Parse throws FormatException before the check
                // is sent.
                Services.UserService.CheckUserPayed((int)int.Parse(vo.data.type), vo.data.res_id);
            }
        } 
        else if (vo.data.payment_type.Equals("0")) 
        {//免费
            purchaseButton.SetActive(false);
            PlayAndDownload(vo);
        }
        else 
        {
            SetPurchaseBtnState();
        }
	}

    private bool GetPurchaseFlag()
    {
        return _isPurchase;
    }

    private void PurchaseCallBack(PurchasedStatus status)
    {  
        // Unsubscribes first, so this handler reacts to one paid-status answer only, and a later
        // answer needs a fresh subscription from SetContent.
        AndroidCallback.Instance.PurchasedCallback -= this.PurchaseCallBack;

        // A confirmed purchase unlocks play and download, and a non-purchased or failed check
        // shows the buy button; any other status leaves the screen unchanged.
        switch (status)
        {
            case PurchasedStatus.Purchased:
                _isPurchase = true;
                purchaseButton.SetActive(false);
                PlayAndDownload(_vo);

                break;

            case PurchasedStatus.NonPuchased:
            case PurchasedStatus.Failed:
                _isPurchase = false;

                SetPurchaseBtnState();

                break;
        }
    }

    private void SetPurchaseBtnState()
    {
        GameObject playBtn = GetChild("PlayBtn", this.gameObject);
        playBtn.SetActive(false);

        purchaseButton.SetActive(true);
        // The label is the price followed by the unit word. For example, payment_type "1" with
        // payment_count "30" gives "30魔豆", while an unknown payment_type adds no unit and leaves
        // "30".
        string str = "{0}" + GetResTypeStr(_vo.data.payment_type);
        str = string.Format(str, _vo.data.payment_count);
        this.SetLabel(this.purchaseButton, "Text", str);
        this.SetBtnClickMethod("PurchaseBtn", this.gameObject, this.PurchaseBtnClickCallback);

        //off download btn
        GameObject downloadController = GetChild("DownloadController", this.gameObject);
        // The download button is disabled too, so unpaid content can be neither played nor
        // downloaded from this page.
        BFDownloadButton downloadButton = downloadController.GetComponent<BFDownloadButton>();
        downloadButton.SetDisable();
    }

    private void PurchaseBtnClickCallback()
    {
        // Uses the same price text as the buy button, set inside a sentence; the user's choice
        // comes back through PurchaseConfirmHandle.
        string content = "购买该资源需要支付{0}" + GetResTypeStr(_vo.data.payment_type);
        content = string.Format(content, _vo.data.payment_count);

        App.UIMgr.ShowConfirmationOkCancel("提示",
                                content,
                                false,
                                BasePopupView.PopupView_Type.OK_CANCEL, "确认购买", "取消",
                                PurchaseConfirmHandle);
    }

    private void PurchaseConfirmHandle(BasePopupView.CALLBACK_BUTTON type, object obj)
    {
        // Cancel does nothing; OK either asks the user to log in or starts payment.
        if (type == BasePopupView.CALLBACK_BUTTON.OK)
        {
            if (!Services.UserService.CheckUserLogin())
            {
                // A logged-out user can reach this point because SetContent shows the buy button
                // without a login; the warning runs as a coroutine that opens its popup one frame
                // later.
                StartCoroutine(LoginWarning("请先切换到竖屏模式进行登录"));
            }
            else
            {
                // Subscribing again before Pay keeps one handler even after repeated OK presses;
                // PurchaseResultCallback removes it when the result arrives.
                AndroidCallback.Instance.PurchaseResultCallback -= this.PurchaseResultCallback;
                AndroidCallback.Instance.PurchaseResultCallback += this.PurchaseResultCallback;

                // type, payment_type and payment_count are parsed here, so each must be numeric
                // text; a parse failure throws before any payment request is made.
                Services.UserService.Pay((int)int.Parse(_vo.data.type), //1：影视，2：正片，3：VR3D，4：360，5：直播
                    _vo.data.res_id,                    
                    _vo.data.title,
                    (int)int.Parse(_vo.data.payment_type),         //1:魔豆，2：魔币
                    (float)float.Parse(_vo.data.payment_count));
            }
        }
    }

    /// <summary>
    /// Maps payment_type "1" and "2" to their unit words; any other value, including the free "0",
    /// gives an empty string.
    /// </summary>
    private string GetResTypeStr(string type)
    {
        string str = string.Empty;
        switch (type)
        {
            case "1":
                str = "魔豆";
                break;
            case "2":
                str = "魔币";
                break;
        }

        return str;
    }

    private IEnumerator LoginWarning(string content)
    {
        // Waits one frame, so the warning popup opens only after the confirmation callback that
        // started this coroutine has returned.
        yield return null;
        App.UIMgr.ShowConfirmationOkCancel("提示",
                                content,
                                false,
                                BasePopupView.PopupView_Type.OK, "确认", string.Empty);
    }

    private void PurchaseResultCallback(PurchaseResultStatus status)
    {
        // Works one-shot like PurchaseCallBack: the handler removes itself before acting on the
        // result.
        AndroidCallback.Instance.PurchaseResultCallback -= this.PurchaseResultCallback;

        switch (status)
        {
            // A successful payment unlocks the page the same way as a confirmed earlier purchase
            // in PurchaseCallBack.
            case PurchaseResultStatus.Succeed:
                _isPurchase = true;
                purchaseButton.SetActive(false);
                PlayAndDownload(_vo);

                break;

            // This case and the ones below only show a notice, including the already-ordered case;
            // the buy button stays visible and PlayAndDownload is not called.
            case PurchaseResultStatus.MagicBeansInsufficient:
                App.UIMgr.ShowConfirmationOkCancel("提示",
                                    "您的魔豆余额不足，购买失败",
                                    false,
                                    BasePopupView.PopupView_Type.OK, "确认", string.Empty);
                break;

            case PurchaseResultStatus.MagicTokensInsufficient:
                App.UIMgr.ShowConfirmationOkCancel("提示",
                                    "您的魔币余额不足，购买失败",
                                    false,
                                    BasePopupView.PopupView_Type.OK, "确认", string.Empty);
                break;

            case PurchaseResultStatus.Purchased:
                App.UIMgr.ShowConfirmationOkCancel("提示",
                                    "该资源已订购",
                                    false,
                                    BasePopupView.PopupView_Type.OK, "确认", string.Empty);
                break;
            case PurchaseResultStatus.Failed:
                App.UIMgr.ShowConfirmationOkCancel("提示",
                                    "购买失败",
                                    false,
                                    BasePopupView.PopupView_Type.OK, "确认", string.Empty);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks one video variant, then sets the controls by operation_type. Mode "2" offers download
    /// and shows play only for a finished download, mode "3" offers online play plus download, and
    /// any other value offers online play alone.
    /// </summary>
    private void PlayAndDownload(PanoramaDetailMoviePageVO vo)
    {
        GameObject downloadController = GetChild("DownloadController", this.gameObject);
        GameObject playBtn = GetChild("PlayBtn", this.gameObject);

        BFDownloadButton bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();

        // Choosing the variant drops definition_id "7" unless GetHDAbility() is true, takes the
        // greatest remaining id by string comparison, then the first entry with that id. For
        // example, ids "1", "4", "7" give "7" when the check is true and "4" when it is false, and
        // string order ranks "4" above "10". First throws InvalidOperationException when no entry
        // matches.
        PanoramaVideoAttrs videoInfo = vo.data.video_attrs.First(p => p.definition_id.Equals(
            vo.data.video_attrs.Where(e => Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7")).Select(e => e.definition_id).Max()));

        if (vo.data.operation_type.Equals("2"))
        {
            downloadController.SetActive(true);
            playBtn.SetActive(false);
            // The download state is looked up by type, res_id, title and the chosen variant's URL,
            // so playing the file later must use the same variant.
            DownloadStateType state = Services.DownloadService.GetDownloadState(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, videoInfo.download_url);
            if (state == DownloadStateType.Unload)
            {
                bfDownloadBtn.SetNormalType();
            }
            else if (state == DownloadStateType.Downloading)
            {
                bfDownloadBtn.SetDownloadType(vo.data.res_id);
            }
            else if (state == DownloadStateType.Downloaded)
            {
                // A finished download disables the download button and shows play, bound to the
                // local file path rather than the online VO.
                bfDownloadBtn.SetDisable();
                playBtn.SetActive(true);
                SetBtnClickMethod(playBtn.name, this.gameObject, ()=>
                {
                    LocalVideoVO localVideoVO = new LocalVideoVO();
                    localVideoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);
                    localVideoVO.mVideoData.name = vo.data.title;
                    localVideoVO.mVideoData.is_panorama = int.Parse(vo.data.is_panorama);
                    localVideoVO.mVideoData.video_dimension = int.Parse(vo.data.video_dimension);
                    localVideoVO.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, videoInfo.download_url);
                    App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, localVideoVO, null, 0);
                });
            }

            // Assigning onClick replaces any handler set by an earlier call instead of adding one.
            // Without a reachable network the click only opens the network error view; otherwise
            // it queues the chosen variant and switches the button to its in-progress state.
            bfDownloadBtn.normalBtn.onClick = () =>
            {
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }

                DownloadData downloadData = new DownloadData();
                downloadData.download_url = videoInfo.download_url;
                downloadData.duration = 0;
                downloadData.icon_url = vo.data.thumb_pic_url[0];
                downloadData.res_id = vo.data.res_id;
                downloadData.size = videoInfo.size;
                downloadData.title = vo.data.title;
                downloadData.type = int.Parse(vo.data.type);
                downloadData.package_name = string.Empty;
                downloadData.is_panorama = int.Parse(vo.data.is_panorama);
                downloadData.video_dimension = int.Parse(vo.data.video_dimension);

                Services.DownloadService.StartDownload(downloadData);
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            };
        }
        else if (vo.data.operation_type.Equals("3"))
        {
            // Unlike mode "2", play is shown at once and streams the online VO; a finished
            // download rebinds it to the local file below.
            playBtn.SetActive(true);
            SetBtnClickMethod(playBtn.name, this.gameObject, ()=>
                {
                    App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, vo);
                });

            downloadController.SetActive(true);

            DownloadStateType state = Services.DownloadService.GetDownloadState(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, videoInfo.download_url);
            if (state == DownloadStateType.Unload)
            {
                bfDownloadBtn.SetNormalType();
            }
            else if (state == DownloadStateType.Downloading)
            {
                bfDownloadBtn.SetDownloadType(vo.data.res_id);
            }
            else if (state == DownloadStateType.Downloaded)
            {
                // Play is already visible in this mode, so only its handler changes to local
                // playback.
                bfDownloadBtn.SetDisable();
                SetBtnClickMethod(playBtn.name, this.gameObject, ()=>
                {
                    LocalVideoVO localVideoVO = new LocalVideoVO();
                    localVideoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);
                    localVideoVO.mVideoData.name = vo.data.title;
                    localVideoVO.mVideoData.is_panorama = int.Parse(vo.data.is_panorama);
                    localVideoVO.mVideoData.video_dimension = int.Parse(vo.data.video_dimension);
                    localVideoVO.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, videoInfo.download_url);
                    App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, localVideoVO, null, 0);
                });
            }

            bfDownloadBtn.normalBtn.onClick = () =>
            {
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }

                DownloadData downloadData = new DownloadData();
                downloadData.download_url = videoInfo.download_url;
                downloadData.duration = 0;
                downloadData.icon_url = vo.data.thumb_pic_url[0];
                downloadData.res_id = vo.data.res_id;
                downloadData.size = videoInfo.size;
                downloadData.title = vo.data.title;
                downloadData.type = int.Parse(vo.data.type);
                downloadData.package_name = string.Empty;
                downloadData.is_panorama = int.Parse(vo.data.is_panorama);
                downloadData.video_dimension = int.Parse(vo.data.video_dimension);

                Services.DownloadService.StartDownload(downloadData);
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            };

        }
        else
        {
            // For any other operation_type the video can only be streamed, so the download
            // controls are hidden.
            playBtn.SetActive(true);
            downloadController.SetActive(false);
            SetBtnClickMethod(playBtn.name, this.gameObject, ()=>
                {
                    App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, vo);
                });
        }
    }

    /// <summary>
    /// For the video shown (id is its res_id), switches the screen to local playback: play is
    /// shown and the download controls are hidden.
    /// The variant is resolved at click time with the same rule as PlayAndDownload, so the path
    /// lookup uses the same download_url.
    /// </summary>
    public void Refresh(int id)
    {
        // Ignores events for other videos or those arriving before any content is loaded; res_id
        // must parse as an integer here.
        if (_vo == null || int.Parse(_vo.data.res_id) != id)
        {
            return;
        }
        GameObject playBtn = GetChild("PlayBtn", this.gameObject);
        playBtn.SetActive(true);
        GameObject downloadController = GetChild("DownloadController", this.gameObject);
        BFDownloadButton bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        bfDownloadBtn.gameObject.SetActive(false);

        // Reading _vo when the button is clicked means a later SetContent changes which video this
        // button plays.
        SetBtnClickMethod(playBtn.name, this.gameObject, () =>
        {
            PanoramaVideoAttrs videoInfo = _vo.data.video_attrs.First(p => p.definition_id.Equals(
                _vo.data.video_attrs.Where(e => Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7")).Select(e => e.definition_id).Max()));

            LocalVideoVO localVideoVO = new LocalVideoVO();
            localVideoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);
            localVideoVO.mVideoData.name = _vo.data.title;
            localVideoVO.mVideoData.is_panorama = int.Parse(_vo.data.is_panorama);
            localVideoVO.mVideoData.video_dimension = int.Parse(_vo.data.video_dimension);
            localVideoVO.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(_vo.data.type), _vo.data.res_id, _vo.data.title, videoInfo.download_url);
            App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, localVideoVO, null, 0);
        }
        );
    }

    #endregion
}
