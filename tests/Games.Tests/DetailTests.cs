/*
 * Drives the running program as a user would and checks the detail page of each kind of content.
 * Each test starts a new session with its own device storage folder. It sends commands such as
 * click, gaze and wait through the session and reads the screen as text lines of the form "path |
 * component ...". Program.Until or Program.WaitFor holds the test until an expected line or
 * condition appears. Recorder catches the notifications that open a player, so their Data can be
 * checked. Android.Device stands for the phone side: sign-in, purchases, installed packages and
 * the messages the app sends.
 */
using System.IO;
using DorvaRo;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs C1–C8: the detail pages, their popups and their download buttons, then the rules they
    /// rest on: the episode menu, the purchase gate, operation_type and the live state by the clock.
    /// </summary>
    public class DetailTests
    {
        private const string Root = "MainCanvas/ViewRoot/";
        private const string Popup = "MainCanvas/PopupRoot/";
        /// <summary>
        /// Tiles plus an index, such as Tiles + "5", names one tile of the recommended page that
        /// the program shows first.
        /// </summary>
        private const string Tiles = "MainCanvas/ViewRoot/RecommandView/MainDetailsView/NormalRoot/Tile";
        private const string Back = "MainCanvas/BottomView/Common/BackBtnLayout/BackBtn";

        /// <summary>
        /// A fresh device with its own storage; prepare sets more of its state.
        /// </summary>
        private static Player.Session Start(System.Action prepare = null)
        {
            return Program.Start(() =>
            {
                // The folder under the temp path gets a new GUID each time, so downloads and
                // purchases made in one test never show in another. prepare runs after this line
                // and already sees the new folder.
                Android.Device.StorageFolder = Path.Combine(Path.GetTempPath(), "games-tests-device-" + System.Guid.NewGuid().ToString("N"));
                if (prepare != null)
                {
                    prepare();
                }
            });
        }

        /// <summary>
        /// Opens a detail page with the tile data that the tile of that URL hands on.
        /// </summary>
        private static string Open(Player.Session session, string notification, string url, string expect)
        {
            // The item holds only url.contents, the server path, which is all the detail pages
            // read from the tile data here.
            CommonListItemVO item = new CommonListItemVO();
            item.url = new CommonNavItemUrlVO();
            item.url.contents = url;
            App.Notifier.SendNotification(notification, item);
            return Program.Until(session, screen => screen.Contains(expect));
        }

        /// <summary>
        /// Clicks and looks away, so the gaze does not click the button again.
        /// </summary>
        private static string Click(Player.Session session, string path, string expect = null)
        {
            session.Execute("click " + path);
            session.Execute("gaze none");
            // With expect null the condition is true at once, so the first screen text is
            // returned.
            return Program.Until(session, screen => expect == null || screen.Contains(expect));
        }

        [Fact]
        public void C1TileShowsTheLabelsAndTheEpisodesAndPlayOpensTheFlatPlayer()
        {
            Player.Session session = Start();
            // Received[i].Data holds the arguments of the i-th OpenVideoPlayView notification.
            Recorder player = new Recorder("OpenVideoPlayView");
            // The test waits for the poster's texture line, so that the page is filled in before
            // the asserts run.
            string screen = Click(session, Tiles + "0", "BigDetailIcon | texture http");
            Assert.Contains("OnlineMovieDetailView/RealTitleText | text \"星际远航\"", screen);
            Assert.Contains("导演 : 李远", screen);
            Assert.Contains("主演 : 王星, 赵航", screen);
            Assert.Contains("OnlineMovieDetailView/ScoreText | text \"8.6\"", screen);
            Assert.Contains("中国 / 2016 / 科幻", screen);
            Assert.Contains("OnlineMovieDetailView/BigDetailIcon | texture " + Program.ServerUri + "images/poster.png", screen);
            Assert.Contains("RightList/SetGroup/TitleText | text \"剧集列表\"", screen);
            Assert.Contains("RightList/SetGroup/Content/set2/Text | text \"2\"", screen);
            // Episode entries are named set1, set2 and so on. set2 present and set3 absent means
            // this title has exactly two episodes.
            Assert.DoesNotContain("set3", screen);

            screen = Click(session, Root + "OnlineMovieDetailView/DetailPlayBtn", Root + "VideoPlayView");
            // Data[0] is the page's VO and Data[1] is the episode handed to the player. The play
            // button hands on episode 2 here.
            DetailMoviePageVO vo = (DetailMoviePageVO)player.Received[0].Data[0];
            Assert.Equal("星际远航", vo.data.title);
            Assert.Equal(2, player.Received[0].Data[1]);
            Assert.Contains(Root + "VideoPlayView", screen);
        }

        [Fact]
        public void AFilmShowsItsRunningTimeInsteadOfEpisodesAndAChosenEpisodeIsPlayed()
        {
            Player.Session session = Start();
            Recorder player = new Recorder("OpenVideoPlayView");
            // A film lists its running time in the info line where a series would have the episode
            // menu.
            string screen = Open(session, "OpenOnlineMovieDetailView", "1/detail/movie/1002.js", "01:30:00");
            Assert.Contains("中国 / 2017 / 01:30:00 / 纪录片", screen);
            Assert.DoesNotContain("RightList", screen);
            Click(session, Back);

            Click(session, Tiles + "0", "set1");
            Click(session, Root + "OnlineMovieDetailView/RightList/SetGroup/Content/set1");
            Assert.Equal(1, player.Received[0].Data[1]);
            // The chosen episode is handed to the player as Data[1] and is also stored in the VO's
            // dataEx.mPlaySet.
            Assert.Equal(1, ((DetailMoviePageVO)player.Received[0].Data[0]).dataEx.mPlaySet);
        }

        [Fact]
        public void AMovieDetailThatIsNotThereIsAnsweredWithNothing()
        {
            Player.Session session = Start();
            bool answered = false;
            // reply starts non-null, so Assert.Null can pass only if the callback really ran and
            // handed on null for the missing 1999.js.
            DetailMoviePageVO reply = new DetailMoviePageVO();
            App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo("1/detail/movie/1999.js", vo =>
            {
                answered = true;
                reply = vo;
            }, new VideoViewparam());
            Program.WaitFor(session, () => answered);
            Assert.True(answered);
            Assert.Null(reply);
        }

        [Fact]
        public void C2FreeVideoPlaysOnlineAndDownloadsToTheDevice()
        {
            Player.Session session = Start();
            Recorder player = new Recorder("OpenPanoramaVideoPlayView");
            // Waits on the first characters of the info line, which the page fills in once the
            // detail has loaded.
            string screen = Click(session, Tiles + "1", "InfoText | text \"全");
            Assert.Contains("Online360MovieDetailView/TitleText | text \"长城日出360°\"", screen);
            Assert.Contains("全景视频 / 00:02:05 / 0.1M / 全景工作室", screen);
            // A free video has no purchase button.
            Assert.DoesNotContain("PurchaseBtn", screen);

            Click(session, Root + "Online360MovieDetailView/PlayBtn");
            // Online play hands the player the page VO itself.
            Assert.IsType<PanoramaDetailMoviePageVO>(player.Received[0].Data[0]);
            Click(session, "MainCanvas/ViewRoot/PanoramaVideoPlayView/ButtonPanel/BackBtn");

            // C8: the device reports the finished download and the page plays the local file.
            Click(session, Root + "Online360MovieDetailView/DownloadController/NormalBtn");
            // The download controller leaves the page once the download has finished, so its
            // absence marks the end of the download.
            screen = Program.Until(session, text => !text.Contains("DownloadController"));
            Assert.DoesNotContain("DownloadController", screen);
            Click(session, Root + "Online360MovieDetailView/PlayBtn");
            // The second play is the local one: it hands a LocalVideoVO whose videoPath must exist
            // on disk.
            LocalVideoVO local = (LocalVideoVO)player.Received[1].Data[0];
            Assert.True(File.Exists(local.mVideoData.videoPath));
            // Looked up again on every call, so each read takes the player's current position.
            System.Func<int> position = () => UnityEngine.GameObject.Find("PanoramaVideoPlayView").transform.Find("Player").GetComponent<OLVideoPlayerManager>().GetCurrentPosition();
            // A position above zero shows the local file is really playing, not only that the
            // player was opened.
            Program.WaitFor(session, () => position() > 0);
            Assert.True(position() > 0);
        }

        [Fact]
        public void C2PaidVideoShowsItsPriceAndStaysLockedWhenNotSignedIn()
        {
            Player.Session session = Start();
            // Tile 8 is paid: its purchase button shows the price.
            string screen = Click(session, Tiles + "8", "PurchaseBtn/Text | text \"30魔豆\"");
            Assert.Contains("PurchaseBtn/Text | text \"30魔豆\"", screen);
            Assert.DoesNotContain("Online360MovieDetailView/PlayBtn", screen);
            // The download button is shown but is not clickable until the video is bought.
            Assert.Contains("DownloadController/NormalBtn | BFButton[Clickable=false", screen);

            screen = Click(session, Root + "Online360MovieDetailView/PurchaseBtn");
            Assert.Contains("购买该资源需要支付30魔豆", screen);
            // Confirming a purchase while no one is signed in gives the sign-in prompt, and the
            // page stays locked.
            screen = Click(session, Popup + "ConfirmationView/OkBtn", "请先切换到竖屏模式进行登录");
            Assert.Contains("请先切换到竖屏模式进行登录", screen);
            Assert.DoesNotContain("Online360MovieDetailView/PlayBtn", screen);
        }

        [Fact]
        public void ASignedInUserWhoHasNotPaidStaysLockedAndOneWhoHasPaidMayPlay()
        {
            // prepare signs a user in before the app starts reading the device, so the page sees a
            // signed-in user from the start.
            Player.Session session = Start(() => Android.Device.SignIn("{\"uid\":\"7\",\"nickName\":\"小明\"}"));
            string screen = Open(session, "OpenOnline360MovieDetailView", "1/detail/vr/2002.js", "PurchaseBtn/Text | text \"30魔豆\"");
            Assert.Contains("PurchaseBtn/Text | text \"30魔豆\"", screen);
            Click(session, Root + "Online360MovieDetailView/PurchaseBtn");
            // The signed-in user has too little balance, so the purchase fails and the play button
            // stays hidden.
            screen = Click(session, Popup + "ConfirmationView/OkBtn", "您的魔豆余额不足");
            Assert.Contains("您的魔豆余额不足，购买失败", screen);
            Assert.DoesNotContain("Online360MovieDetailView/PlayBtn", screen);
            // SingleBtn dismisses the failure popup before the test leaves the page.
            Click(session, Popup + "ConfirmationView/SingleBtn");
            Click(session, Back);

            // Marks resource 2002 as bought on the device, then opens the same page again.
            Android.Device.SetPurchased("2002", true);
            Open(session, "OpenOnline360MovieDetailView", "1/detail/vr/2002.js", "TitleText | text \"极限滑雪360°\"");
            // The title can appear before the purchase check ends, so the test waits for the
            // purchase button to go.
            screen = Program.Until(session, text => !text.Contains("PurchaseBtn"));
            Assert.Contains("Online360MovieDetailView/PlayBtn", screen);
            Assert.DoesNotContain("PurchaseBtn", screen);
        }

        [Fact]
        public void OperationTypeTwoPlaysOnlyAfterTheDownloadAndOtherTypesOnlyStream()
        {
            Player.Session session = Start();
            string screen = Open(session, "OpenOnline360MovieDetailView", "1/detail/vr/2003.js", "TitleText | text \"深海探秘360°\"");
            Assert.DoesNotContain("Online360MovieDetailView/PlayBtn", screen);
            // With operation_type two there is no play button at first, only a clickable download.
            Assert.Contains("DownloadController/NormalBtn | BFButton[Clickable=true", screen);
            Click(session, Root + "Online360MovieDetailView/DownloadController/NormalBtn");
            // The play button appears only after the download ends.
            Assert.Contains("Online360MovieDetailView/PlayBtn", Program.Until(session, text => text.Contains("Online360MovieDetailView/PlayBtn")));
            Click(session, Back);

            screen = Open(session, "OpenOnline360MovieDetailView", "1/detail/vr/2005.js", "TitleText | text \"草原奔马360°\"");
            Assert.Contains("Online360MovieDetailView/PlayBtn", screen);
            // Another operation_type streams only: a play button and no download controller.
            Assert.DoesNotContain("DownloadController", screen);
        }

        [Fact]
        public void A360VideoDownloadedFromACardFinishesWhileItsDetailPageWasNeverOpened()
        {
            Player.Session session = Start();
            string card = Root + "HomeVideoView/MainDetailsView/BannerRoot/Tile1/DownloadController/";
            // This overload sends the command and then waits for the card's download button. Tab1
            // opens the home video view, whose banner holds the card.
            Program.Until(session, "click MainCanvas/PersistentRoot/MainHeadView/Tab1", card + "NormalBtn");
            // The download is started from the card, and its open button appears although no
            // detail page was ever opened.
            Assert.Contains(card + "OpenBtn", Click(session, card + "NormalBtn", card + "OpenBtn"));
            // Engine.Errors collects the errors logged so far. None of them may be a
            // NullReferenceException.
            Assert.DoesNotContain(UnityEngine.Engine.Errors, error => error.Contains("NullReferenceException"));
        }

        [Fact]
        public void C3LiveWatchesTheStreamAndAnEndedLiveItsReplay()
        {
            Player.Session session = Start();
            Recorder player = new Recorder("OpenPanoramaVideoPlayView");
            string screen = Click(session, Tiles + "4", "立即查看直播");
            Assert.Contains("OnlineLiveDetailView/PlayBtn/Text | text \"立即查看直播\"", screen);
            Click(session, Root + "OnlineLiveDetailView/PlayBtn");
            // For a live, Data[0] is the detail path as a string, not a VO.
            Assert.Equal("1/detail/live/5001.js", player.Received[0].Data[0]);
            Click(session, "MainCanvas/ViewRoot/PanoramaVideoPlayView/ButtonPanel/BackBtn");
            Click(session, Back);

            screen = Open(session, "OpenLiveDetailView", "1/detail/live/5003.js", "观看直播回放");
            Assert.Contains("PlayBtn/Text | text \"观看直播回放\"", screen);
            // Uses a bare click and then waits on the recorder, since the replay opens the player
            // instead of changing the page text.
            session.Execute("click " + Root + "OnlineLiveDetailView/PlayBtn");
            Program.WaitFor(session, () => player.Received.Count > 1);
            // The replay hands on the page VO of the free 360 video from tile 1, the same title as
            // in the C2 test.
            Assert.Equal("长城日出360°", ((PanoramaDetailMoviePageVO)player.Received[1].Data[0]).data.title);
        }

        [Fact]
        public void BeforeItsStartAndAfterItsEndWithoutReplayALiveCannotBeWatched()
        {
            Player.Session session = Start();
            Recorder player = new Recorder("OpenPanoramaVideoPlayView");
            string screen = Open(session, "OpenLiveDetailView", "1/detail/live/5002.js", "等待直播开始");
            // Before its start the live's button is not clickable and shows the waiting text.
            Assert.Contains("PlayBtn | BFButton[Clickable=false", screen);
            Assert.Contains("PlayBtn/Text | text \"等待直播开始\"", screen);
            Click(session, Root + "OnlineLiveDetailView/PlayBtn");
            Click(session, Back);

            screen = Open(session, "OpenLiveDetailView", "1/detail/live/5004.js", "直播已结束");
            Assert.Contains("PlayBtn | BFButton[Clickable=false", screen);
            Assert.Contains("PlayBtn/Text | text \"直播已结束\"", screen);
            Click(session, Root + "OnlineLiveDetailView/PlayBtn");
            // Both pages were clicked, yet no player was opened.
            Assert.Empty(player.Received);
        }

        [Fact]
        public void ALiveWhoseDetailCannotBeLoadedLeavesItsPageAsItIs()
        {
            Player.Session session = Start();
            Open(session, "OpenLiveDetailView", "1/detail/live/5999.js", "OnlineLiveDetailView");
            // Waits until the failed load of 5999.js is logged, so the check below runs after the
            // failure has been handled.
            Program.WaitFor(session, () => string.Join("\n", UnityEngine.Engine.Errors).Contains("5999.js failed"));
            Assert.DoesNotContain(UnityEngine.Engine.Errors, error => error.Contains("NullReferenceException"));
        }

        [Fact]
        public void C4PanoramaPictureShowsItsLabelsAndOpensThePicturePlayer()
        {
            Player.Session session = Start();
            string screen = Click(session, Tiles + "2", "InfoText | text \"全");
            Assert.Contains("PanoramaPictureDetailView/TitleText | text \"桂林山水全景\"", screen);
            Assert.Contains("全景图片 / 0.1M / 全景工作室", screen);
            // The play button of a picture opens the picture player.
            screen = Click(session, Root + "PanoramaPictureDetailView/PlayBtn", Root + "PicturePlayView");
            Assert.Contains(Root + "PicturePlayView", screen);
        }

        [Fact]
        public void C5RoamDownloadsTheTourThenOpensItFromTheDevice()
        {
            Player.Session session = Start();
            string screen = Click(session, Tiles + "3", "InfoText | text \"全");
            Assert.Contains("全景漫游 / 0.1M / 全景工作室", screen);
            // Before the download the tour cannot be opened.
            Assert.DoesNotContain("DownloadController/OpenBtn", screen);
            // The download is done when the open button appears.
            Click(session, Root + "PanoramaRoamDetailView/DownloadController/NormalBtn", "DownloadController/OpenBtn");
            // Opening reads the tour from the device and shows its first panorama in the picture
            // player.
            screen = Click(session, Root + "PanoramaRoamDetailView/DownloadController/OpenBtn", "panos/1.png");
            Assert.Contains(Root + "PicturePlayView", screen);
            Assert.Contains("panos/1.png", screen);
        }

        [Fact]
        public void C6GameShowsItsScreenshotsInTheGallery()
        {
            Player.Session session = Start();
            // Waiting for ContentItem2's texture means at least three screenshots have loaded.
            string screen = Click(session, Tiles + "5", "ContentItem2 | texture " + Program.ServerUri);
            Assert.Contains("GameDetailView/TypeText | text \"单手柄 , 头控    星游工作室    冒险\"", screen);
            Assert.Contains("TextureList/ContentItem1 | texture " + Program.ServerUri + "images/banner.png", screen);

            screen = Click(session, Root + "GameDetailView/TextureList/ContentItem1", "TopicPopView/BigDetailIcon | texture " + Program.ServerUri);
            Assert.Contains("TopicPopView/BigDetailIcon | texture " + Program.ServerUri + "images/banner.png", screen);
            // RightBtn moves to the next picture. This is the last one, so the right arrow is gone
            // afterwards.
            screen = Click(session, Popup + "TopicPopView/RightBtn", "images/icon.png");
            Assert.Contains("TopicPopView/BigDetailIcon | texture " + Program.ServerUri + "images/icon.png", screen);
            Assert.DoesNotContain("TopicPopView/RightBtn", screen);
            screen = Click(session, Popup + "TopicPopView/CloseBtn");
            Assert.DoesNotContain("TopicPopView", screen);
        }

        [Fact]
        public void AGalleryOfOnePictureShowsNoArrows()
        {
            Player.Session session = Start();
            // Tile 6 is a game with a single screenshot.
            Click(session, Tiles + "6", "ContentItem0 | texture");
            string screen = Click(session, Root + "GameDetailView/TextureList/ContentItem0", "TopicPopView/BigDetailIcon | texture");
            Assert.Contains("TopicPopView/BigDetailIcon", screen);
            Assert.DoesNotContain("LeftBtn", screen);
            Assert.DoesNotContain("RightBtn", screen);
        }

        [Fact]
        public void C6GameDownloadsThenAsksToInstallAndAnInstalledGameStarts()
        {
            Player.Session session = Start();
            Click(session, Tiles + "5", "TypeText | text");
            // The download is done when the install button appears.
            Click(session, Root + "GameDetailView/DownloadController/NormalBtn", "DownloadController/InstallBtn");
            string screen = Click(session, Root + "GameDetailView/DownloadController/InstallBtn", "InstallConfirmView");
            Assert.Contains(Popup + "InstallConfirmView", screen);
            // The popup on top of the view stack was opened for this game, resource 6001.
            Assert.Equal("6001", App.UIMgr.GetTopStackView().HorizonalVersionData.jaData.resId);
            Click(session, Popup + "InstallConfirmView/OkBtn");
            Click(session, Back);

            // Marks the game's package as installed on the device, so that reopening the page
            // shows the open button.
            Android.Device.InstallPackage("com.vrlauncher.app6001", true);
            Click(session, Tiles + "5", "DownloadController/OpenBtn");
            Click(session, Root + "GameDetailView/DownloadController/OpenBtn");
            // Opening an installed game sends the device a startPlayApk message with the package
            // name.
            Assert.Contains("startPlayApk com.vrlauncher.app6001", Android.Device.Messages);
        }

        [Fact]
        public void C7DescriptionPopupShowsTheWholeTextAndCloseRunsTheCallback()
        {
            Player.Session session = Start();
            Click(session, Tiles + "0", "RealTitleText | text");
            // MoveInfoBtn opens the description popup with the title and the whole text.
            string screen = Click(session, Root + "OnlineMovieDetailView/MoveInfoBtn", "OnlineDespDetailPopView/TitleText");
            Assert.Contains("OnlineDespDetailPopView/TitleText | text \"星际远航\"", screen);
            Assert.Contains("寻找新的家园。画面清晰", screen);
            Click(session, Popup + "OnlineDespDetailPopView/CloseBtn");

            // closed starts as a non-null string, so Assert.Null shows that the close callback ran
            // and passed null.
            object closed = "not yet";
            App.Notifier.SendNotification("OpenOnlineDespDetailPopView", new object[] { "标题", "内容" }, (object obj) => { closed = obj; });
            // Gives the popup time to appear before its close button is clicked.
            session.Execute("wait 0.2");
            screen = Click(session, Popup + "OnlineDespDetailPopView/CloseBtn");
            Assert.DoesNotContain("OnlineDespDetailPopView", screen);
            Assert.Null(closed);
        }
    }
}
