/*
 * Fills the panorama roam detail page and wires its download controller. SetContent sets the
 * labels and images and asks the BFDownloadButton which state to show for this resource. It then
 * assigns two handlers: the normal button starts a download, and the open button sends the
 * downloaded file's location to the picture player. The page object is kept in _vo so Refresh can
 * reassign the open handler later without new data.
 */
using Horizon;
using DorvaRo;
using UnityEngine;

public class PanoramaRoamDetailView : BaseView
{
    /// <summary>
    /// Last page object passed to SetContent; Refresh reads it, so SetContent must have run first.
    /// </summary>
    private PanoramaRoamDetailPageVO _vo;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PanoramaRoamDetailViewAction).Name);
    }

    public void SetContent(PanoramaRoamDetailPageVO vo)
    {
        _vo = vo;
        SetLabel(gameObject, "TitleText", vo.data.title);
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, 88));
        SetLabel(gameObject, "VideoSpecText", "免费");
        SetLabel(gameObject, "InfoText", "全景漫游 / " + vo.data.size + " / " + vo.data.source);
        SetLabel(gameObject, "ScoreText", vo.data.score);

        AddTexture("BigDetailIcon", gameObject, vo.data.thumb_pic_url[0]);
        var moreInfoBtn = GetChild("MoveInfoBtn", gameObject);

        // Descriptions of 88 or more characters show MoveInfoBtn for the full text, matching the
        // 88-character limit above.
        if (vo.data.desc.Length < 88)
        {
            moreInfoBtn.SetActive(false);
        }
        else
        {
            moreInfoBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", gameObject, () =>
            {
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", vo.data.title, vo.data.desc);
            });
        }

        GameObject downloadController = GetChild("DownloadController", gameObject);
        var bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        // type is a numeric string; int.Parse throws on anything else.
        bfDownloadBtn.CheckDownloadType(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, vo.data.download_url);

        bfDownloadBtn.normalBtn.onClick = () =>
        {
            // With no network, an error view is requested and no download starts.
            if (!Services.PublicService.IsNetWorkReachable()){/*网络不可用保护判断*/
                App.Notifier.SendNotification("OpenNetErrorViewAction");
                return;
            }
            else
            {
                // The download record copies the title, size, ID, URL and first thumbnail from the
                // page data; package_name is left empty.
                DownloadData downloadData = new DownloadData();
                downloadData.download_url = vo.data.download_url;
                downloadData.icon_url = vo.data.thumb_pic_url[0];
                downloadData.res_id = vo.data.res_id;
                downloadData.size = vo.data.size;
                downloadData.title = vo.data.title;
                downloadData.type = int.Parse(vo.data.type);
                downloadData.package_name = string.Empty;

                Services.DownloadService.StartDownload(downloadData);

                // After the download starts, the button is switched for this res_id with false.
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            }
        };
        bfDownloadBtn.openBtn.onClick = () =>
        {
            // The downloaded file's location is looked up when the button is clicked, not when
            // SetContent runs, and is sent with the mode name and page data in a nested array.
            App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Roaming", vo.data, Services.DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, vo.data.download_url) } });
        };
    }

    /// <summary>
    /// id is not read; the handler is rebuilt from _vo and looks up the downloaded file again when
    /// clicked.
    /// </summary>
    public void Refresh(int id)
    {
        GameObject downloadController = GetChild("DownloadController", gameObject);
        var bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        
        bfDownloadBtn.openBtn.onClick = () =>
        {
            App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Roaming", _vo.data, Services.DownloadService.GetDownloadedDataURL(int.Parse(_vo.data.type), _vo.data.res_id, _vo.data.title, _vo.data.download_url) } });
        };
    }
}
