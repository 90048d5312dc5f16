/*
 * Fills the panorama picture detail page from a fetched page object. It sets the labels and score
 * and loads the first thumbnail. It shows a button that opens the full description pop-up when the
 * text is long. A play button sends the item data to "PicturePlayView".
 */
using Horizon;
using DorvaRo;

public class PanoramaPictureDetailView : BaseView
{
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PanoramaPictureDetailViewAction).Name);
    }

    public void SetContent(PanoramaPictureDetailPageVO vo)
    {
        SetLabel(gameObject, "TitleText", vo.data.title);
        // The text is limited to 88 characters; descriptions of 88 or more also show MoveInfoBtn
        // so the full text can be read.
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, 88));
        SetLabel(gameObject, "VideoSpecText", "免费");
        SetLabel(gameObject, "InfoText", "全景图片 / " + vo.data.size + " / " + vo.data.source);
        SetLabel(gameObject, "ScoreText", vo.data.score);

        // thumb_pic_url must hold at least one entry.
        AddTexture("BigDetailIcon", gameObject, vo.data.thumb_pic_url[0]);
        var moreInfoBtn = GetChild("MoveInfoBtn", gameObject);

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
        // Play sends the mode name and the page data to the player view in one object array.
        SetBtnClickMethod("PlayBtn", gameObject, "PicturePlayView", new object[] { "PicturePlayView_Normal", vo.data });
    }
}
