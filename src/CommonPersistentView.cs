/*
 * Wires the buttons on content list cards to each card's content, and rewires some of them later
 * through Refresh. CheckFunction resets a card's play and detail buttons. Then, by the card's
 * type, it either hides the play button or asks CommonDetailViewProxy for detail data and sets the
 * click handlers in the callback. For roaming pictures, panorama movies and apps, the callback
 * also records the detail data against the play button in one of three pending maps. Refresh,
 * driven by CommonPersistentViewAction, finds the pending entry by resource id, repoints the open
 * button at the downloaded file or installed app, and drops the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DorvaRo;
using DG.Tweening;

/// <summary>
/// common persistent view.
/// </summary>
public class CommonPersistentView : BaseView
{
    /// <summary>
    /// Pending roaming-picture cards (type 3): the detail data is keyed to the card's
    /// DownloadController object. An entry is added when the detail arrives in CheckFunction and
    /// removed by Refresh or when the same card is set up again.
    /// </summary>
    private Dictionary<PanoramaRoamDetailPageVO, GameObject> _panoramaRoamDetailPageVO = new Dictionary<PanoramaRoamDetailPageVO, GameObject>();
    /// <summary>
    /// Same pending role as the roaming map, for panorama movie cards (type 4).
    /// </summary>
    private Dictionary<PanoramaDetailMoviePageVO, GameObject> _panoramaDetailMoviePageVO = new Dictionary<PanoramaDetailMoviePageVO, GameObject>();
    /// <summary>
    /// Same pending role, for app cards of types 6 and 7.
    /// </summary>
    private Dictionary<DetailAppPageVO, GameObject> _detailAppPageVO = new Dictionary<DetailAppPageVO, GameObject>();
    
    public override void ViewBind()
    {
        base.ViewBind();

        // Hooks up CommonPersistentViewAction by its type name; that action calls CheckFunction
        // and Refresh on this view.
        RegisterAction(typeof(CommonPersistentViewAction).Name);
    }

    #region 刷新

    /// <summary>
    /// Handles RefreshDownloadBtn for one resource id; type uses the same card kinds as
    /// CheckFunction. Only the first pending entry whose res_id parses to id is handled, and a
    /// res_id that is not an integer makes int.Parse throw. Types other than 3, 4, 6 and 7 do
    /// nothing.
    /// </summary>
    public void Refresh(int type, int id)
    {
        switch (type)
        {
            case 3:
                PanoramaRoamDetailPageVO detailOver360Pic = _panoramaRoamDetailPageVO.Keys.FirstOrDefault(p => int.Parse(p.data.res_id) == id);

                if (detailOver360Pic != null)
                {
                    // Replaces the open handler so it shows the roaming picture from the URL the
                    // download service gives for the downloaded file.
                    _panoramaRoamDetailPageVO[detailOver360Pic].GetComponent<BFDownloadButton>().openBtn.onClick = () =>
                    {
                        App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Roaming", detailOver360Pic.data, Services.DownloadService.GetDownloadedDataURL(int.Parse(detailOver360Pic.data.type), detailOver360Pic.data.res_id, detailOver360Pic.data.title, detailOver360Pic.data.download_url) } });
                    };

                    // Once the entry is removed, a second Refresh for the same id finds nothing
                    // until CheckFunction sets the card up again.
                    _panoramaRoamDetailPageVO.Remove(detailOver360Pic);
                }
                break;
            case 4:
                PanoramaDetailMoviePageVO detailVideo = _panoramaDetailMoviePageVO.Keys.FirstOrDefault(p => int.Parse(p.data.res_id) == id);

                if (detailVideo != null)
                {
                    // Builds a local-video request for the downloaded panorama movie; the
                    // definition is chosen when the button is clicked, not now.
                    _panoramaDetailMoviePageVO[detailVideo].GetComponent<BFDownloadButton>().openBtn.onClick = () =>
                    {
                        LocalVideoVO vo = new LocalVideoVO();
                        vo.mPlayParam.SetReportData(string.Empty, "detail", 0);
                        vo.mVideoData.name = detailVideo.data.title;
                        vo.mVideoData.is_panorama = int.Parse(detailVideo.data.is_panorama);
                        vo.mVideoData.video_dimension = int.Parse(detailVideo.data.video_dimension);

                        // Picks the highest definition_id by number, skipping "7" when HD is not
                        // supported; First throws if no attribute is left.
                        PanoramaVideoAttrs videoAttr = detailVideo.data.video_attrs.Where(p => p.definition_id.Equals(detailVideo.data.video_attrs.Where(e => (Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7"))).Max(e => int.Parse(e.definition_id)).ToString())).First();
                        vo.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVideo.data.type), detailVideo.data.res_id, detailVideo.data.title, videoAttr.download_url);

                        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo, null, 0);
                    };

                    _panoramaDetailMoviePageVO.Remove(detailVideo);
                }
                break;
            case 6:
            case 7:
                DetailAppPageVO detailAppPageVO = _detailAppPageVO.Keys.FirstOrDefault(p => int.Parse(p.data.res_id) == id);

                if (detailAppPageVO != null)
                {
                    // Rechecks the app's download state on the card's button before its open
                    // handler is replaced.
                    _detailAppPageVO[detailAppPageVO].GetComponent<BFDownloadButton>().CheckGameDownloadType(detailAppPageVO.data.res_id, int.Parse(detailAppPageVO.data.type), detailAppPageVO.data.title, detailAppPageVO.data.download_url, detailAppPageVO.data.package_name, int.Parse(detailAppPageVO.data.versioncode));
                    BFDownloadButton appDownloadBtn = _detailAppPageVO[detailAppPageVO].GetComponent<BFDownloadButton>();
                    // Unlike the handler set in CheckFunction, this one only starts an installed
                    // app on Android and has no install-confirm branch.
                    appDownloadBtn.openBtn.onClick = () =>
                    {
                        // The button is taken before the entry is removed just below.
                        if (Application.platform == RuntimePlatform.Android && appDownloadBtn.gameDownloadType == GameDownloadStateType.Play && Services.GameService.GetApplicationInstalledByPackageName(detailAppPageVO.data.package_name))
                        {
                            App.Notifier.SendNotification("StartApp", detailAppPageVO.data.package_name);
                        }
                    };

                    _detailAppPageVO.Remove(detailAppPageVO);
                }
                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// 检查按钮功能.
    /// </summary>
    /// <param name="item">The list card.</param>
    /// <param name="vo">Vo.</param>
    public void CheckFunction(GameObject item, CommonListItemVO vo)
    {
        // The MoreContentItem card is left untouched; every other card gets the reset below before
        // its type is handled.
        BFButton btn = item.GetComponent<BFButton>();
        if (btn.name.Equals("MoreContentItem"))
        {
            return;
        }

		GameObject playBtn = GetChild("DownloadController", item);
        // A pooled card drops what it waited on for its earlier content.
        RemovePending(_panoramaRoamDetailPageVO, playBtn);
        RemovePending(_panoramaDetailMoviePageVO, playBtn);
        RemovePending(_detailAppPageVO, playBtn);
		// Each card starts as an open-type button; the type cases below may switch it to a
		// download state.
		BFDownloadButton playBtnData = playBtn.GetComponent<BFDownloadButton>();
		playBtnData.SetOpenType();
        RectTransform playBtnRect = playBtn.GetComponent<RectTransform>();
        // Play and detail buttons sit side by side at x -70 and 70; types without a play button
        // move the detail button to 0.
        playBtnRect.anchoredPosition = new Vector2(-70f, playBtnRect.anchoredPosition.y);

        GameObject detailBtn = GetChild("DetailBtn", item);
        RectTransform detailBtnRect = detailBtn.GetComponent<RectTransform>();
        detailBtnRect.anchoredPosition = new Vector2(70f, detailBtnRect.anchoredPosition.y);

        // Shows the icon and hides the install caption on the open button, so a reused card does
        // not keep an app card's look.
        InitOpenBtn(playBtnData.openBtn.gameObject);

        SetImageState(playBtn, true);
        // The payment badge starts hidden and is shown again only for paid panorama movies.
        SetPaymentImageState(item, false);

        VideoViewparam viewParam = new VideoViewparam();

        // vo.type selects the card kind. The proxy calls take callbacks, so the handlers are set
        // when the detail data arrives, using the captured item and playBtn.
        switch (Convert.ToInt16(vo.type))
        {
            case 1:
                viewParam.SetReportData(vo.url.contents, "detail", 0);
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo(vo.url.contents, (detailVo) =>
                {
                    if (detailVo != null)
                    {
                        // Regular movie: the open button sends OpenVideoPlayView with the detail.
                        // If no detail arrives, the click setup is left unchanged and only an
                        // error is logged.
                        SetBtnClickMethod(playBtn.GetComponent<BFDownloadButton>().openBtn.name, item, "OpenVideoPlayView", new object[] { detailVo });
                    }
                    else
                    {
                        Debug.LogError("url = " + vo.url.contents + ", detailVo is null, if url is right, check data type");
                    }
                }, viewParam);
                break;
            case 2:
                playBtn.GetComponent<BFDownloadButton>().SetOpenType();
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaPicturePageInfo(vo.url.contents, (detailVo) =>
                {
                    // Panorama picture: the open button shows it in PicturePlayView's normal mode,
                    // with no download flow.
                    SetBtnClickMethod(playBtn.GetComponent<BFDownloadButton>().openBtn.name, item, "PicturePlayView", new object[] { "PicturePlayView_Normal", detailVo.data });
                });
                break;
            case 3:
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaRoamPageInfo(vo.url.contents, (detailVo) =>
                {
                    // Registers the card as waiting so Refresh can rewire it for this res_id;
                    // indexing overwrites any existing entry for the same key.
                    _panoramaRoamDetailPageVO[detailVo] = playBtn;
                    BFDownloadButton bfDownloadBtn = playBtn.GetComponent<BFDownloadButton>();
                    // Sets the button's download state from the resource's type, id, title and
                    // URL.
                    bfDownloadBtn.CheckDownloadType(int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, detailVo.data.download_url);

                    bfDownloadBtn.normalBtn.onClick = () =>
                    {
                        DownloadData downloadData = new DownloadData();
                        downloadData.download_url = detailVo.data.download_url;
                        downloadData.duration = 0;
                        // Only the first thumbnail is used as the download icon, so thumb_pic_url
                        // must hold at least one entry.
                        downloadData.icon_url = detailVo.data.thumb_pic_url[0];
                        downloadData.res_id = detailVo.data.res_id;
                        downloadData.size = detailVo.data.size;
                        downloadData.title = detailVo.data.title;
                        downloadData.type = int.Parse(detailVo.data.type);
                        downloadData.package_name = string.Empty;

                        Services.DownloadService.StartDownload(downloadData);
                        Debug.LogError("Services.DownloadService.StartDownload : " + detailVo.data.res_id);
                        bfDownloadBtn.SetDownloadType(detailVo.data.res_id, false);
                    };

                    // Shows the roaming picture from the downloaded-file URL; Refresh installs the
                    // same handler.
                    bfDownloadBtn.openBtn.onClick = () =>
                    {
                        App.Notifier.SendNotification("PicturePlayView", new object[]{new object[]{"PicturePlayView_Roaming", detailVo.data,
								Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVo.data.type), detailVo.data.res_id, 
								detailVo.data.title, detailVo.data.download_url)}});
                    };
                });
                break;
            case 4:
                viewParam.SetReportData(vo.url.contents, "detail", 0);

				App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(vo.url.contents, (detailVo) =>
                {
                    BFDownloadButton bfDownloadBtn = playBtn.GetComponent<BFDownloadButton>();

                    // Same definition choice as in Refresh, made once here. With ids 3, 5 and 7,
                    // HD support picks 7; otherwise 7 is skipped and 5 is picked.
                    PanoramaVideoAttrs videoAttr = detailVo.data.video_attrs.Where(p => p.definition_id.Equals(detailVo.data.video_attrs.Where(e => (Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7"))).Max(e => int.Parse(e.definition_id)).ToString())).First();
                    _panoramaDetailMoviePageVO[detailVo] = playBtn;

                    // Any payment_type other than "0" marks the movie as paid: the badge shows its
                    // price and the download button is disabled.
                    if (!detailVo.data.payment_type.Equals("0"))
                    {
                        SetPaymentImageState(item, true, detailVo.data.payment_type, detailVo.data.payment_count);
                        bfDownloadBtn.SetDisable();
                    }
                    else
                    {
						// For free movies the badge stays hidden and the extra arguments are
						// ignored. operation_type "2" takes the download-then-play path; any other
						// value plays directly.
						SetPaymentImageState(item, false, detailVo.data.operation_type, detailVo.data.payment_count);

						if (detailVo.data.operation_type.Equals("2"))
						{
							bfDownloadBtn.CheckDownloadType(int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, videoAttr.download_url);

							bfDownloadBtn.normalBtn.onClick = () =>
							{
								// Without a network the download is not started, and the network
								// error view is opened instead.
								if (Services.PublicService.IsNetWorkReachable())
								{
									DownloadData downloadData = new DownloadData();
									// The chosen definition's URL and size are downloaded, not the
									// movie's top-level fields.
									downloadData.download_url = videoAttr.download_url;
									downloadData.duration = 0;
									downloadData.icon_url = detailVo.data.thumb_pic_url[0];
									downloadData.res_id = detailVo.data.res_id;
									downloadData.size = videoAttr.size;
									downloadData.title = detailVo.data.title;
									downloadData.type = int.Parse(detailVo.data.type);
									downloadData.package_name = string.Empty;
									downloadData.is_panorama = int.Parse(detailVo.data.is_panorama);
									downloadData.video_dimension = int.Parse(detailVo.data.video_dimension);

									Services.DownloadService.StartDownload(downloadData);
									Debug.LogError("Services.DownloadService.StartDownload : " + detailVo.data.res_id);
									bfDownloadBtn.SetDownloadType(detailVo.data.res_id, false);
								}
								else
								{
									App.Notifier.SendNotification("OpenNetErrorViewAction");
								}
							};

							// Plays the downloaded file of the chosen definition as a local
							// panorama video, with the movie's panorama and dimension flags.
							bfDownloadBtn.openBtn.onClick = () =>
							{
								LocalVideoVO vo = new LocalVideoVO();
								vo.mPlayParam.SetReportData(string.Empty, "detail", 0);
								vo.mVideoData.name = detailVo.data.title;
								vo.mVideoData.is_panorama = int.Parse(detailVo.data.is_panorama);
								vo.mVideoData.video_dimension = int.Parse(detailVo.data.video_dimension);
								vo.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVo.data.type), detailVo.data.res_id, detailVo.data.title, videoAttr.download_url);

								App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo, null, 0);
							};
						}
						else
						{
							playBtn.GetComponent<BFDownloadButton>().SetOpenType();
							// The open button sends the whole detailVo with
							// OpenPanoramaVideoPlayView, with no download step.
							SetBtnClickMethod(playBtn.GetComponent<BFDownloadButton>().openBtn.name, item, "OpenPanoramaVideoPlayView", detailVo);
						}
                    }
                }, viewParam);
                break;
			case 8:
            case 11:
			case 13:
			case 14:
			case 15:
                // These types have no play action: the play button is hidden and the detail button
                // is centred.
                SetImageState(playBtn, false);
                detailBtnRect.anchoredPosition = new Vector2(0, detailBtnRect.anchoredPosition.y);
                break;
			
			case 5:
                // Type 5 gets the same layout as the group above.
                SetImageState(playBtn, false);
                detailBtnRect.anchoredPosition = new Vector2(0, detailBtnRect.anchoredPosition.y);
                break;

            case 6:
            case 7:
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailAppPageInfo(vo.url.contents, (detailVo) =>
                {
                    _detailAppPageVO[detailVo] = playBtn;
                    BFDownloadButton bfDownloadBtn = playBtn.GetComponent<BFDownloadButton>();

                    // An empty versioncode is set to "1" on the data itself. This keeps int.Parse
                    // from throwing on it, and later reads see "1".
                    if (detailVo.data.versioncode == string.Empty)
                    {
                        detailVo.data.versioncode = "1";
                    }

                    int versioncode = int.Parse(detailVo.data.versioncode);
                    // Sets the app button's state from the package name and the version.
                    bfDownloadBtn.CheckGameDownloadType(detailVo.data.res_id, int.Parse(detailVo.data.type), detailVo.data.title, detailVo.data.download_url, detailVo.data.package_name, versioncode);

                    bfDownloadBtn.normalBtn.onClick = () =>
                    {
                        if (Services.PublicService.IsNetWorkReachable())
                        {
                            DownloadData downloadData = new DownloadData();
                            downloadData.download_url = detailVo.data.download_url;
                            downloadData.duration = 0;
                            downloadData.icon_url = detailVo.data.icon_url;
                            downloadData.res_id = detailVo.data.res_id;
                            downloadData.size = detailVo.data.size;
                            downloadData.title = detailVo.data.title;
                            downloadData.type = int.Parse(detailVo.data.type);
                            downloadData.package_name = detailVo.data.package_name;
                            // The stored versioncode is the string above, possibly defaulted to
                            // "1".
                            downloadData.versioncode = detailVo.data.versioncode;

                            Services.DownloadService.StartDownload(downloadData);
                            bfDownloadBtn.SetDownloadType(detailVo.data.res_id, false);
                        }
						else
						{
							App.Notifier.SendNotification("OpenNetErrorViewAction");
						}
                    };

                    // Open only acts on Android. Play with the package installed starts the app,
                    // Install asks for confirmation, and other states do nothing.
                    bfDownloadBtn.openBtn.onClick = () =>
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Play && Services.GameService.GetApplicationInstalledByPackageName(detailVo.data.package_name))
                            {
                                App.Notifier.SendNotification("StartApp", detailVo.data.package_name);
                            }
                            else if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Install)
                            {
                                App.Notifier.SendNotification("OpenInstallConfirmView", new object[] { detailVo.data.res_id, detailVo.data.type, detailVo.data.title });
                            }
                        }
                    };
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows or hides a card's play button.
    /// </summary>
    private void SetImageState(GameObject playBtn, bool show)
    {
        playBtn.SetActive(show);
    }

    /// <summary>
    /// Removes the pending entries that wait on the given card button.
    /// </summary>
    private void RemovePending<T>(Dictionary<T, GameObject> pending, GameObject playBtn)
    {
        // The keys are copied with ToList first, because removing from a Dictionary while
        // enumerating it throws.
        foreach (T key in pending.Where(p => p.Value == playBtn).Select(p => p.Key).ToList())
        {
            pending.Remove(key);
        }
    }

    #region 付费

    private void SetPaymentImageState(GameObject item, bool show, string paymentType = null, string paymentCount = null)
    {
        // Cards without a PaymentImageBg child are skipped.
        GameObject paymentBg = GetChild("PaymentImageBg", item);

        if (paymentBg == null)
        {
            return;
        }

        if (show)
        {
            paymentBg.SetActive(true);
            // The label is the count followed by the currency name. For example, count "30" with
            // type "1" gives "30魔豆"; unknown types add nothing.
            SetLabel(paymentBg, "Text", paymentCount + GetResTypeStr(paymentType), -1);
        }
        else
        {
            paymentBg.SetActive(false);
        }
    }

    #endregion

    #region 打开方式统一

    private void InitOpenBtn(GameObject openBtn)
    {
        // Hides the install caption and shows the icon; either child may be absent.
        Transform child = openBtn.transform.FindChild("InstallText");
        if (child != null)
        {
            child.gameObject.SetActive(false);
        }

        child = openBtn.transform.FindChild("BtnIcon");
        if (child != null)
        {
            child.gameObject.SetActive(true);
        }
    }

    private string GetResTypeStr(string type)
    {
        string str = string.Empty;
        // Maps "1" and "2" to the two currency names; any other value, null included, gives an
        // empty string.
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
    #endregion
}
