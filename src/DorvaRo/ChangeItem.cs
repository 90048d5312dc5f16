/*
 * When shown, this menu item reopens the video player on the current video. It copies the name and
 * url from PlayViewDataController.VideoParameter into a new LocalVideoVO and runs ChangeCallback
 * if one is set. It then closes the settings view before sending OpenVideoPlayView with that
 * object.
 */
using AlvoMex;

namespace DorvaRo
{
    public class ChangeItem : PopItem
    {
        private OLVideoPlayerManager _videoPlayerManager;
        private PlayViewDataController _playViewDataController;
        protected override void OnLoad()
        {
            base.OnLoad();
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
            if (null == _videoPlayerManager)
            {

            }
        }

        protected override void Show()
        {
            base.Show();

            // An item whose Param is this view name only runs the base Show and opens nothing.
            if (Param.Equals("OpenPanoramaVideoPlayView"))
            {
                return;
            }

            LocalVideoVO localVideoVO = new LocalVideoVO();
            localVideoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);
            localVideoVO.mVideoData.name = _playViewDataController.VideoParameter.Name;
            localVideoVO.mVideoData.videoPath = _playViewDataController.VideoParameter.Url;

            if (_playViewDataController.ChangeCallback != null)
            {
                _playViewDataController.ChangeCallback();
            }
                
            App.Notifier.SendNotification("CloseSettingView");
            App.Notifier.SendNotification("OpenVideoPlayView", localVideoVO);
        }
    }
}
