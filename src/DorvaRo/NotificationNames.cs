/*
 * Gathers the string keys of the detail-page notifications, each valued as its own name. Matching
 * is done on the string. The constants that share a value with GlobalUIVariables therefore name
 * the same notification from either class.
 */
namespace DorvaRo
{
    /// <summary>
    /// Names of the notifications of the detail pages.
    /// </summary>
    public static class NotificationNames
    {
        public const string OpenOnlineMovieDetailView = "OpenOnlineMovieDetailView";
        public const string SetOnlineMovieDetailData = "SetOnlineMovieDetailData";
        public const string ClickOnlineMovieDetailMoreBtn = "ClickOnlineMovieDetailMoreBtn";
        public const string ClickPlayOnlineMovieDetailBtn = "ClickPlayOnlineMovieDetailBtn";
        public const string OpenOnline360MovieDetailView = "OpenOnline360MovieDetailView";
        public const string SetOnline360MovieDetailViewData = "SetOnline360MovieDetailViewData";
        public const string ClickOnline360MovieDetailMoreBtn = "ClickOnline360MovieDetailMoreBtn";
        public const string ClickPlayOnline360MovieDetailBtn = "ClickPlayOnline360MovieDetailBtn";
        public const string OpenLiveDetailView = "OpenLiveDetailView";
        public const string SetLiveDetailViewData = "SetLiveDetailViewData";
        public const string OpenOnlineDespDetailPopView = "OpenOnlineDespDetailPopView";
        /// <summary>
        /// A notification under this name reaches VideoPlayerAction. It expects an object[] whose
        /// first item is the movie detail or local file to play.
        /// </summary>
        public const string OpenVideoPlayView = "OpenVideoPlayView";
        public const string OpenPanoramaVideoPlayView = "OpenPanoramaVideoPlayView";
        public const string RefreshDownloadBtn = "RefreshDownloadBtn";
    }
}
