/*
 * Holds string constants whose values equal their own names, so a notification or view can be
 * named by a constant instead of a repeated literal. Receivers match on the string itself.
 * OpenVideoPlayView, OpenPanoramaVideoPlayView and OpenOnlineDespDetailPopView have the same
 * values as the like-named NotificationNames constants, so either class names the same
 * notification.
 */
namespace DorvaRo
{
    /// <summary>
    /// Names of the notifications and views that the routing code shares.
    /// </summary>
    public static class GlobalUIVariables
    {
        public const string RecevieVerticalVersionRedirectMsg = "RecevieVerticalVersionRedirectMsg";
        public const string VerticalRedirectOneMsg = "VerticalRedirectOneMsg";
        public const string CallHeadNavProxyStart = "CallHeadNavProxyStart";
        public const string SetHeadNavSelectNavID = "SetHeadNavSelectNavID";
        public const string OpenHomeHeadView = "OpenHomeHeadView";
        public const string OpenRecommandView = "OpenRecommandView";
        public const string OpenHomeVideoView = "OpenHomeVideoView";
        public const string OpenHomeLocalView = "OpenHomeLocalView";
        public const string OpenUserInformationView = "OpenUserInformationView";
        public const string DetailViewCenterProcess = "DetailViewCenterProcess";
        public const string ListViewCenterProcess = "ListViewCenterProcess";
        public const string InputJoystickConnect = "InputJoystickConnect";
        public const string LocalViewInitLocalData = "LocalViewInitLocalData";
        /// <summary>
        /// This is the exact string VideoPlayerAction switches on. Posting under this name with an
        /// object[] payload opens the flat player.
        /// </summary>
        public const string OpenVideoPlayView = "OpenVideoPlayView";
        public const string OpenPanoramaVideoPlayView = "OpenPanoramaVideoPlayView";
        public const string OpenOnlineDespDetailPopView = "OpenOnlineDespDetailPopView";
        public const string OnlineMovieDetailView = "OnlineMovieDetailView";
        public const string Online360MovieDetailView = "Online360MovieDetailView";
        public const string OnlineLiveDetailView = "OnlineLiveDetailView";
        public const string PicturePlayView = "PicturePlayView";
        public const string PicturePlayView_Normal = "PicturePlayView_Normal";
        public const string PicturePlayView_Roaming = "PicturePlayView_Roaming";
    }
}
