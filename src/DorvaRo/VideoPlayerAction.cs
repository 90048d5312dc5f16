/*
 * Opens the flat video player and passes remote-control input to it. OpenVideoPlayView closes all
 * popups and opens VideoPlayView. It then takes the player from ViewComponent and fills it before
 * starting playback, so the view must exist as soon as OpenView returns. Seek and volume
 * notifications reach the view only while it is active in the hierarchy. Before the first open,
 * _view is null and they are dropped.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// 平面播放视图. Opens the flat player for what Data[0] holds: a movie detail, with the episode
    /// number from 1 in Data[1] when one was chosen, or a local file as LocalVideoVO or LocalData,
    /// with its play parameters in Data[1] when given. The input cases act only while the player
    /// is showing.
    /// </summary>
    public class VideoPlayerAction : BaseViewAction
    {
        private VideoPlayerView _view;

        public override void HandleNotification(NotificationData notification)
        {
            object[] data = notification.Data as object[];
            switch (notification.Name)
            {
                case "OpenVideoPlayView":
                    App.UIMgr.CloseAllPopups();
                    App.UIMgr.OpenView("VideoPlayView", null, false, false);
                    _view = (VideoPlayerView)ViewComponent;
                    if (data[0] is DetailMoviePageVO)
                    {
                        _view.m_olData = (DetailMoviePageVO)data[0];
                        _view.m_param = _view.m_olData.dataEx;
                        int? setIndex = null;
                        if (data.Length > 1 && data[1] is int)
                        {
                            // Data[1] counts episodes from 1, but StartPlayOLVideo takes an index
                            // from 0. For example, episode 3 becomes index 2. A missing or non-int
                            // Data[1] leaves the index null.
                            setIndex = (int)data[1] - 1;
                        }
                        _view.StartPlayOLVideo(setIndex);
                        break;
                    }
                    LocalVideoVO localVideo = data[0] as LocalVideoVO;
                    // Anything in Data[0] that is neither a movie detail nor a LocalVideoVO is
                    // cast to LocalData. Any other type throws here.
                    _view.m_localData = localVideo != null ? localVideo.mVideoData : (LocalData)data[0];
                    // A non-null Data[1] wins over the parameters carried by a LocalVideoVO. A
                    // bare LocalData with no Data[1] plays with null parameters.
                    _view.m_param = data.Length > 1 && data[1] != null ? (VideoViewparam)data[1] : (localVideo != null ? localVideo.mPlayParam : null);
                    _view.StartPlayLocalVideo();
                    break;

                case "InputLeftDown":
                case "InputRightDown":
                    if (IsShowing())
                    {
                        _view.StartSeek(notification.Name == "InputRightDown");
                    }
                    break;

                case "InputLeftUp":
                case "InputRightUp":
                    if (IsShowing())
                    {
                        _view.StopSeek();
                    }
                    break;

                case "InputVolumeUp":
                case "InputVolumeDown":
                    if (IsShowing())
                    {
                        _view.UpdateVolume();
                    }
                    break;
            }
        }

        private bool IsShowing()
        {
            return _view != null && _view.gameObject.activeInHierarchy;
        }

        public override List<string> ListNotificationString()
        {
            return new List<string> { "OpenVideoPlayView", "InputLeftDown", "InputRightDown", "InputLeftUp", "InputRightUp", "InputVolumeUp", "InputVolumeDown" };
        }
    }
}
