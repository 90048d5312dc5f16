/*
 * Fills the on-demand movie or series detail page and wires up playback. SetContent writes the
 * text labels and poster and binds the main play button to the first album's maxseq. It then
 * either builds a numbered episode menu in m_setGroup or shows a single-video info line that
 * includes the running time.
 */
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using Horizon.Logger;
public class OnlineMovieDetailView : BaseView
{
    /// <summary>
    /// Both references are dereferenced on every SetContent call, so each must be assigned before
    /// that call.
    /// </summary>
    public GroupMenuPanel m_setGroup;
    public GameObject rightList;

    #region override methods

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(OnlineMovieDetailViewAction).Name);
    }


    public override void OnOpen()
    {
        base.OnOpen();
    }

    private void OnSetChange(object setIndex)
    {
        int index = (int)setIndex;
    }

    public void SetContent(DetailMoviePageVO vo)
    {
        this.SetLabel(this.gameObject, "RealTitleText", vo.data.title);
        this.SetLabel(this.gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.description, 88));	
        
        this.SetLabel(this.gameObject, "DirectorText", "导演" + " : " + vo.data.directors);			 
        this.SetLabel(this.gameObject, "StarringActorText", "主演" + " : " + vo.data.actors, 88);

        this.SetLabel(this.gameObject, "ScoreText", vo.data.score);

        AddTexture("BigDetailIcon", this.gameObject, vo.data.pic);
        
        GameObject moreBtn = GetChild("MoveInfoBtn", this.gameObject);
        // A description under 88 characters fits its label and the more button is hidden;
        // otherwise the button sends the full text through ClickOnlineMovieDetailMoreBtn.
        if (vo.data.description.Length < 88)
        {
            moreBtn.SetActive(false);
        }
        else
        {
            moreBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", this.gameObject, ()=>
            {
                App.Notifier.SendNotification(NotificationNames.ClickOnlineMovieDetailMoreBtn, vo.data.title, vo.data.description);
            });
        }

        SetBtnClickMethod("DetailPlayBtn", this.gameObject, ()=>
            {
                // When dataEx exists, mPlaySet is updated before sending, so the play request and
                // the VO carry the same episode number.
                if (vo.dataEx != null)
                {
                    vo.dataEx.mPlaySet = vo.data.albums[0].maxseq;
                }

                App.Notifier.SendNotification(NotificationNames.OpenVideoPlayView, vo, vo.data.albums[0].maxseq);
            });



        
        m_setGroup.Clear();
        string area = null;
        
        // The series layout needs a typeid that is present, not 1, and a maxseq above 1. For
        // example, typeid "2" with maxseq 12 gives a 12-entry list, while typeid "1" or maxseq 1
        // gives the single layout. The empty check runs first, so int.Parse never sees an empty
        // string.
        if (!string.IsNullOrEmpty(vo.data.typeid) && int.Parse(vo.data.typeid) != 1 && vo.data.maxseq > 1)
        {
            area = vo.data.area + " / " + vo.data.year + " / " + vo.data.cate;
            this.SetLabel(this.gameObject, "MovieTypeText", area);
            rightList.SetActive(true);
            SetLabel(m_setGroup.gameObject, "TitleText", "剧集列表");
            m_setGroup.SetNumericMenu(vo.data.maxseq, (object setIndex) =>
            {
                int splitIndex = (int)setIndex;

                if (vo.dataEx != null)
                {
                    vo.dataEx.mPlaySet = splitIndex;
                }

                // The chosen index is sent together with the VO inside one object array.
                App.Notifier.SendNotification(NotificationNames.OpenVideoPlayView, new object[] { vo, splitIndex });
            });
        }
        else
        {
            
            // In the single layout, the first video of the first album gives the duration, scaled
            // from seconds to milliseconds, so both lists must be non-empty.
            area = vo.data.area + " / " + vo.data.year + " / "
                + UtilsTools.FormatLongToTimeStr(vo.data.albums[0].videos[0].duration * 1000) + " / " + vo.data.cate;
            this.SetLabel(this.gameObject, "MovieTypeText", area);
            rightList.SetActive(false);
        }
    }

    
    #endregion
}
