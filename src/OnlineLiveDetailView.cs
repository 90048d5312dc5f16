/*
 * Fills the live-broadcast detail page and sets its play button by comparing the current time with
 * the broadcast's start and end times. SetContent writes the labels and poster and binds play to
 * open the stream URL. It then disables or rebinds that button when the broadcast has not started
 * yet or has already ended.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DorvaRo;
using Horizon.Logger;
public class OnlineLiveDetailView : BaseView {

    #region override methods

    public override void ViewBind()
    {
        RegisterAction(typeof(OnlineLiveDetailViewAction).Name);
    }

    public void SetContent(DetailLivePageVO vo, string url)
    {
        this.SetLabel(this.gameObject, "TitleText", vo.data.title);
        // Spaces are removed before the 88-character cut, while the more-button test below uses
        // the unmodified description length.
        string desc = vo.data.desc.Replace(" ", string.Empty);
        this.SetLabel(this.gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(desc, 88));
        AddTexture("BigDetailIcon", this.gameObject, vo.data.screenshot[0]);
        
        // Clickable and the caption are reset on every call, so a page reused for another
        // broadcast starts in the live state.
        GameObject button = GetChild("PlayBtn", this.gameObject);
        button.GetComponent<BFButton>().Clickable = true;
        Text text = button.GetComponentInChildren<Text>();
        text.text = "立即查看直播";

        GameObject moreBtn = GetChild("MoveInfoBtn", this.gameObject);
        if (vo.data.desc.Length < 88)
        {
            moreBtn.SetActive(false);
        }
        else
        {
            moreBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", this.gameObject, 
                () => {
                    App.Notifier.SendNotification(NotificationNames.ClickOnlineMovieDetailMoreBtn, vo.data.title, vo.data.desc);
                });
        }

        SetBtnClickMethod("PlayBtn", this.gameObject, ()=>
            {
                App.Notifier.SendNotification(NotificationNames.OpenPanoramaVideoPlayView, url);
            });

        // Times are compared as millisecond values. Before live_start_time play is disabled, and
        // after live_end_time a replay is offered only if review_url is set. Between the two, the
        // stream binding above stays in place.
        if (UtilsTools.getMillTime() < long.Parse(vo.data.live_start_time))
        {
            //直播尚未开始
            button.GetComponent<BFButton>().Clickable = false;
            text.text = "等待直播开始";
        }
        else if (UtilsTools.getMillTime() > long.Parse(vo.data.live_end_time))
        {
            //直播结束
            if (!string.IsNullOrEmpty(vo.data.review_url))
            {//有回放
                VideoViewparam viewparam = new VideoViewparam();
                viewparam.SetReportData(vo.data.review_url, "detail", 0);
                // The replay binding is made only when the detail request answers; until then play
                // keeps the live-stream handler set above.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(vo.data.review_url, (PanoramaDetailMoviePageVO detailVo) =>
                {
                    SetBtnClickMethod("PlayBtn", this.gameObject, NotificationNames.OpenPanoramaVideoPlayView, detailVo);
                }, viewparam);
                text.text = "观看直播回放";

                button.GetComponent<BFButton>().Clickable = true;
            }
            else
            {//无回放
                button.GetComponent<BFButton>().Clickable = false;
                text.text = "直播已结束";
            }
        }

    }
    
    #endregion

}
