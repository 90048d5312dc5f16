/*
 * Game detail page. SetContent fills the title, description, counts, play modes, screenshots,
 * icons and download button from a detail page object. Refresh later re-checks the download state
 * of that same stored object, so SetContent has to run first. The download button's state comes
 * from BFDownloadButton.CheckGameDownloadType. Its click handlers start a download, open an
 * install prompt or launch the installed app, depending on that state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DorvaRo;

/// <summary>
/// String codes for play modes as they appear in the play_mode array.
/// </summary>
public class GameOperatorModel
{
    public const string SingleShoubing = "0";
    public const string DoubleShoubing = "1";
    public const string HeadControl = "3";
    public const string TouchControl = "4";
    public const string GestureControl = "5";
}


public class GameDetailView : BaseView
{
    public const int maxTextNum = 10; // 截取字体，中文一个， 英文2个

    /// <summary>
    /// Kept from the last SetContent call for use by Refresh.
    /// </summary>
    private DetailAppPageVO _vo;

    public override void ViewBind()
    {
        RegisterAction(typeof(GameDetailViewAction).Name);
    }

    public void SetContent(DetailAppPageVO vo)
    {
        _vo = vo;

        SetLabel(this.gameObject, "TitleText", vo.data.title);
        // The description is cut to 88 via FormatStringByMaxNum; the same 88 decides below whether
        // the more-info button shows.
        SetLabel(this.gameObject, "DetailText", UtilsTools.FormatStringByMaxNum(vo.data.desc, 88));
        SetLabel(this.gameObject, "EvaluationCountText", vo.data.score_count + "条评价");
        // The count is converted with Convert.ToInt32 and printed as a plain integer with the D
        // format.
        SetLabel(this.gameObject, "DownloadCountText", string.Format("下载：{0:D}次", Convert.ToInt32(vo.data.download_count)));
        SetLabel(this.gameObject, "SizeText", vo.data.size);
        string playModes = string.Empty;
        if (vo.data.play_mode != null)
        {
            // Joins one label per code with " , ", e.g. {"0", "3"} gives the single-controller and
            // head-control labels. Codes outside GameOperatorModel get the unknown label, and a
            // null array leaves the string empty.
            for (int i = 0; i < vo.data.play_mode.Length; i++)
            {
                string key = vo.data.play_mode[i];
                if (i > 0)
                {
                    playModes += " , ";
                }
                if (key == GameOperatorModel.SingleShoubing)
                {
                    playModes += "单手柄";
                }
                else if (key == GameOperatorModel.DoubleShoubing)
                {
                    playModes += "双手柄";
                }
                else if (key == GameOperatorModel.HeadControl)
                {
                    playModes += "头控";
                }
                else if (key == GameOperatorModel.TouchControl)
                {
                    playModes += "触控";
                }
                else if (key == GameOperatorModel.GestureControl)
                {
                    playModes += "手势";
                }
                else
                {
                    playModes += "未知";
                }
            }
        }
        string source = string.Empty;
        if (string.IsNullOrEmpty(vo.data.source))
        {
            source = "未知";
        }
        else
        {
            source = vo.data.source;
        }
        // Play modes, source (or the unknown label when the source is empty) and type name,
        // separated by four spaces.
        SetLabel(this.gameObject, "TypeText", string.Format("{0}    {1}    {2}", playModes, source, vo.data.typename));

        GameObject texList = GetChild("TextureList");
        // Every RawImage under TextureList is hidden first, then one is shown per screenshot, up
        // to the number of slots; e.g. 5 URLs and 3 slots show the first 3.
        if (vo.data.bigimages.Length > 0)
        {
            texList.SetActive(true);
            RawImage[] children = GetChild("TextureList").GetComponentsInChildren<RawImage>();
            foreach (RawImage c in children)
            {
                c.gameObject.SetActive(false);
            }
            for (int i = 0; i < vo.data.bigimages.Length; i++)
            {
                if (i >= children.Length)
                {
                    break;
                }
                children[i].gameObject.SetActive(true);
                this.AddTexture(children[i].gameObject, vo.data.bigimages[i], null, false, false, true);

                // Copied per iteration so each click handler sends its own index with the full URL
                // list, e.g. the second slot sends 1.
                int index = i;
                children[i].GetComponent<BFButton>().onClick = delegate()
                {
                    App.Notifier.SendNotification("TopicPop", new List<string>(vo.data.bigimages), index);
                };
            }
        }
        else
        {
            texList.SetActive(false);
        }

        this.AddTexture("SmallIcon", this.gameObject, vo.data.icon_url, null, false, false, true);

        
        GameObject moreButton = GetChild("MoveInfoBtn", this.gameObject);

        // Shown only when the description reaches the 88-character cut used above.
        if (vo.data.desc.Length < 88)
        {
            moreButton.SetActive(false);
        }
        else
        {
            moreButton.SetActive(true);
            this.SetBtnClickMethod("MoveInfoBtn", this.gameObject, delegate()
            {
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", vo.data.title, vo.data.desc);
            });
        }
        
        // BFDownloadButton is read from the DownloadController child, and both of its buttons get
        // new handlers below.
        GameObject downloadControllerObj = GetChild("DownloadController", this.gameObject);
        GameObject downloadInfoText = GetChild("DownloadInfoText", this.gameObject);

        BFDownloadButton bfDownloadBtn = downloadControllerObj.GetComponent<BFDownloadButton>();
        // int.Parse throws on a non-numeric versioncode or type, before any download state is set.
        int versionCode = int.Parse(vo.data.versioncode);
        GameDownloadStateType type = bfDownloadBtn.CheckGameDownloadType(vo.data.res_id,
                                                                        int.Parse(vo.data.type),
                                                                        vo.data.title,
                                                                        vo.data.download_url,
                                                                        vo.data.package_name,
                                                                        versionCode);
        if (type.Equals(GameDownloadStateType.Install) || type.Equals(GameDownloadStateType.Unzip))
        {
            downloadInfoText.SetActive(false);
        }
        else
        {
            downloadInfoText.SetActive(false);
        }
        // Offline taps show the network error view. Otherwise a DownloadData is filled from the
        // page data, handed to DownloadService.StartDownload, and the button state is set for
        // res_id.
        bfDownloadBtn.normalBtn.onClick = delegate()
        {
            if (!Services.PublicService.IsNetWorkReachable())
            {
                App.Notifier.SendNotification("OpenNetErrorViewAction");
            }
            else
            {

                DownloadData data = new DownloadData();
                data.download_url = vo.data.download_url;
                data.duration = 0;
                data.icon_url = vo.data.icon_url;
                data.res_id = vo.data.res_id;
                data.size = vo.data.size;
                data.title = vo.data.title;
                data.type = int.Parse(vo.data.type);
                data.package_name = vo.data.package_name;
                data.versioncode = vo.data.versioncode;
                Services.DownloadService.StartDownload(data);
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            }
        };
        // Acts only on Android: it launches the app when the state is Play and the package is
        // installed, or opens the install prompt when the state is Install.
        bfDownloadBtn.openBtn.onClick = delegate()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (bfDownloadBtn.gameDownloadType == GameDownloadStateType.Play && Services.GameService.GetApplicationInstalledByPackageName(vo.data.package_name))
                {
                    App.Notifier.SendNotification("StartApp", vo.data.package_name);
                }
                else if(bfDownloadBtn.gameDownloadType == GameDownloadStateType.Install)
                {
                    App.Notifier.SendNotification("OpenInstallConfirmView", vo.data.res_id, vo.data.type, vo.data.title);
                }
            }
        };

        // The background image is loaded last, after the download handlers are bound.
        this.AddTexture("BigDetailIcon", this.gameObject, vo.data.background_url, null, false, false, true);
    }

    public void Refresh(int id)
    {
        GameObject downloadControllerObj = GetChild("DownloadController", this.gameObject);
        BFDownloadButton bfDownloadBtn = downloadControllerObj.GetComponent<BFDownloadButton>();
        GameObject downloadInfoText = GetChild("DownloadInfoText", this.gameObject);

     
        // Reads _vo stored by SetContent; int.Parse throws on a non-numeric versioncode or type.
        int versionCode = int.Parse(_vo.data.versioncode);
        GameDownloadStateType type = bfDownloadBtn.CheckGameDownloadType(_vo.data.res_id,
                                                                        int.Parse(_vo.data.type),
                                                                        _vo.data.title,
                                                                        _vo.data.download_url,
                                                                        _vo.data.package_name,
                                                                        versionCode);
        if (type.Equals(GameDownloadStateType.Install) || type.Equals(GameDownloadStateType.Unzip))
        {
            downloadInfoText.SetActive(false);
            // Wired only while the state is Install or Unzip.
            this.SetBtnClickMethod("InstallBtn", downloadControllerObj, delegate()
            {
                App.Notifier.SendNotification("OpenInstallConfirmView", _vo.data.res_id, _vo.data.type, _vo.data.title);
            });
        }
        else
        {
            downloadInfoText.SetActive(false);
        }

        // Replaces the handler set by SetContent with one that only launches an installed app in
        // the Play state, with no Install branch.
        bfDownloadBtn.openBtn.onClick = delegate()
        {
            if (Application.platform == RuntimePlatform.Android && bfDownloadBtn.gameDownloadType == GameDownloadStateType.Play && Services.GameService.GetApplicationInstalledByPackageName(_vo.data.package_name))
            {
                    App.Notifier.SendNotification("StartApp", _vo.data.package_name);
            }
        };
    }

}
