/*
 * Checks the flat and the panorama video players by driving the app through a Player.Session.
 * Tests open a player the way the detail pages do, through CommonDetailViewProxy and App.Notifier,
 * wait with Program.Until or Program.WaitFor, and then compare the screen dump, the
 * OLVideoPlayerManager behind the view and the static AlvoMex managers. OpenMovie is the shared
 * entry for the flat player and returns only once the length text is shown and the loading tip is
 * gone, so later steps can rely on playback having started. Several tests call
 * AlvoMex.BraneTroManager.Instance directly to check error reporting, file lookup and the rendered
 * texture.
 */
using System.IO;
using DorvaRo;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs D1–D4: the flat and the panorama player, quality, decoder, subtitles and audio tracks,
    /// and the theatre ads.
    /// </summary>
    public class PlaybackTests
    {
        /// <summary>
        /// Path prefix of the flat player view in the screen dump; checks and click commands append
        /// a child path to it.
        /// </summary>
        private const string Flat = "MainCanvas/ViewRoot/VideoPlayView/";

        /// <summary>
        /// Opens the flat player as the movie detail page does: the detail, then the episode
        /// number when one is given; done once the video has its length and plays.
        /// </summary>
        private static void OpenMovie(Player.Session session, int? episode)
        {
            // Fetches the movie detail 1/detail/movie/1001.js and sends the page data on; the
            // episode is added as an extra argument only when given, and a null episode sends the
            // page data alone, as the history test does for both of its opens.
            App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo("1/detail/movie/1001.js", vo =>
            {
                if (episode.HasValue)
                {
                    App.Notifier.SendNotification("OpenVideoPlayView", vo, episode.Value);
                }
                else
                {
                    App.Notifier.SendNotification("OpenVideoPlayView", vo);
                }
            }, new VideoViewparam());
            // The 00:10:00 total shows the length is known and the missing Tips/Loading shows
            // playback is under way; waiting for only one of them could return while the player is
            // still opening.
            Program.Until(session, screen => screen.Contains(Flat + "Bottom/totalTimeText | text \"/00:10:00\"")
                && !screen.Contains(Flat + "Tips/Loading"));
        }

        private static OLVideoPlayerManager FlatPlayer()
        {
            // Looks the manager up on the live VideoPlayView at each call, so it follows the view
            // when it is opened again.
            return UnityEngine.GameObject.Find("VideoPlayView").GetComponent<VideoPlayerView>().m_videoPlayMgr;
        }

        [Fact]
        public void TheFlatPlayerPlaysAnEpisodeAndPausesOnThePlayButton()
        {
            Player.Session session = Program.Start();
            OpenMovie(session, 2);
            string screen = session.Execute("screen");
            Assert.Contains(Flat + "Bottom/nameText | text \"星际远航<color=#AAAAAAFF> | 高清</color>\"", screen);
            Assert.Contains(Flat + "Bottom/totalTimeText | text \"/00:10:00\"", screen);
            // Episode 2 leaves its list entry set2 clickable and selectable, and no tip is shown
            // once it plays.
            Assert.Contains(Flat + "RightList/list/set2 | BFButton[Clickable=true _isSelectable=true", screen);
            Assert.DoesNotContain(Flat + "Tips/", screen);

            // Clicking play pauses the running video; the position read 0.6 seconds later must
            // equal the one read a second after that, showing it no longer advances.
            session.Execute("click " + Flat + "Bottom/commonPanel/PlayBtn");
            session.Execute("wait 0.6");
            int paused = FlatPlayer().GetCurrentPosition();
            session.Execute("wait 1");
            screen = session.Execute("screen");
            Assert.Contains(Flat + "Tips/PauseState | text \"暂停\"", screen);
            Assert.Equal(paused, FlatPlayer().GetCurrentPosition());
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void TheFlatPlayerShowsTheVideoOnItsScreen()
        {
            Player.Session session = Program.Start();
            OpenMovie(session, 1);
            UnityEngine.UI.RawImage left = UnityEngine.GameObject.Find("VideoPlayView").transform.Find("Player/Left").GetComponent<UnityEngine.UI.RawImage>();
            // WaitFor polls until the raw image the view draws into has a texture assigned.
            Program.WaitFor(session, () => left.texture != null);
            // The image must hold the very texture of the current screen, compared by reference,
            // and be as wide as the current player's frames.
            Assert.Same(AlvoMex.BFScreenManager.CurrentScreen.TextureInstance, left.texture);
            Assert.Equal(AlvoMex.BraneTroManager.Instance.GetCurPlayer().TextureWidth, left.texture.width);
        }

        [Fact]
        public void AManagerPlacedInTheScenePlaysTheMovie()
        {
            Player.Session session = Program.Start();
            // A BraneTroManager is placed in the scene before the movie opens; the movie must
            // still reach a positive duration with no engine error logged.
            new UnityEngine.GameObject("BraneTroManager").AddComponent<AlvoMex.BraneTroManager>();
            OpenMovie(session, 1);
            Assert.True(AlvoMex.BraneTroManager.Instance.GetDuration() > 0);
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void AFileThatCannotBeReadIsReportedOnce()
        {
            Player.Session session = Program.Start();
            System.Collections.Generic.List<int> codes = new System.Collections.Generic.List<int>();
            AlvoMex.BraneTroManager.Instance.OnErrorCallback = code => codes.Add(code);
            AlvoMex.BraneTroManager.Instance.Play(AlvoMex.BraneTroType.CPU_PLAYER, Path.Combine(Path.GetTempPath(), "missing.mp4"));
            // After the first error code arrives, another half second passes so a repeated report
            // would be caught; the list must hold exactly one MediaErrorUnknown.
            Program.WaitFor(session, () => codes.Count > 0);
            session.Execute("wait 0.5");
            Assert.Equal(new[] { Android.SurfacelessPlayer.MediaErrorUnknown }, codes);
        }

        [Fact]
        public void AStreamThePeerServiceCannotStartIsReportedAsAnError()
        {
            Player.Session session = Program.Start();
            System.Collections.Generic.List<int> codes = new System.Collections.Generic.List<int>();
            AlvoMex.BraneTroManager.Instance.OnErrorCallback = code => codes.Add(code);
            AlvoMex.BraneTroManager.Instance.Play(AlvoMex.BraneTroType.CPU_PLAYER, "qstp://1001");
            Program.WaitFor(session, () => codes.Count > 0);
            Assert.Equal(new[] { -1 }, codes);
        }

        [Fact]
        public void ABundledVideoInAFolderIsCopiedOutAndPlays()
        {
            Player.Session session = Program.Start();
            string bundled = Path.Combine(UnityEngine.Application.streamingAssetsPath, "Data", "trip.mp4");
            Directory.CreateDirectory(Path.GetDirectoryName(bundled));
            File.Copy(Path.Combine(System.AppContext.BaseDirectory, "ContentServer", "data", "media", "local.mp4"), bundled);
            // The video is copied under streamingAssetsPath/Data and played by its relative path
            // Data/trip.mp4; a positive duration shows the manager found and opened it.
            AlvoMex.BraneTroManager.Instance.Play(AlvoMex.BraneTroType.CPU_PLAYER, "Data/trip.mp4", 0, 0, false);
            Program.WaitFor(session, () => AlvoMex.BraneTroManager.Instance.GetDuration() > 0);
            Assert.True(AlvoMex.BraneTroManager.Instance.GetDuration() > 0);
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void LeavingTheFlatPlayerSavesTheHistoryAndTheNextPlayResumesThere()
        {
            Player.Session session = Program.Start();
            OpenMovie(session, null);
            // Playback runs past 1.5 seconds before back is clicked, so the saved history must
            // hold at least 1000 ms and the 720 quality. Reopening must resume between that
            // position and 3 seconds after it: a saved 1600 allows 1600 to 4600.
            Program.WaitFor(session, () => FlatPlayer().GetCurrentPosition() >= 1500);
            session.Execute("click " + Flat + "Bottom/BackButton");
            session.Execute("wait 1");
            Assert.DoesNotContain(Flat, session.Execute("screen"));
            // The history is read by 1001, the same id as the detail file.
            HistoryData history = Services.HistoryService.ReadOnlineHistoryById("1001");
            Assert.True(history.playDuration >= 1000);
            Assert.Equal("720", history.videoClarity);

            OpenMovie(session, null);
            Assert.InRange(FlatPlayer().GetCurrentPosition(), history.playDuration, history.playDuration + 3000);
        }

        [Fact]
        public void AQualityTheHardwareDecoderRefusesRestartsAtTheSamePositionOnTheSoftwareDecoder()
        {
            Player.Session session = Program.Start();
            OpenMovie(session, 1);
            session.Execute("wait 1");
            int before = FlatPlayer().GetCurrentPosition();
            // node3 picks the quality that ends as 1080, which the hardware decoder refuses;
            // WaitFor holds until the manager has moved to CPU_PLAYER. The position must not go
            // back: a start of 1200 allows 1200 to 5200.
            session.Execute("click " + Flat + "Bottom/commonPanel/QualityBtn/quality/node3");
            Program.WaitFor(session, () => FlatPlayer().DecodeType == AlvoMex.BraneTroType.CPU_PLAYER);
            Assert.Equal("1080", FlatPlayer().CurQuality);
            Assert.Equal(AlvoMex.BraneTroType.CPU_PLAYER, FlatPlayer().DecodeType);
            Assert.InRange(FlatPlayer().GetCurrentPosition(), before, before + 4000);
            Assert.Contains(Flat + "Bottom/commonPanel/QualityBtn/Title | text \"超清\"", session.Execute("screen"));
        }

        [Fact]
        public void ALocalFileListsItsSubtitleTracksAndFilesAndItsAudioTracksAndShowsTheChosenFile()
        {
            // A private temp folder holds the video with a matching trip.srt and an unrelated
            // other.srt.
            string folder = Path.Combine(Path.GetTempPath(), "games-media-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string media = Path.Combine(System.AppContext.BaseDirectory, "ContentServer", "data", "media");
            File.Copy(Path.Combine(media, "local.mp4"), Path.Combine(folder, "trip.mp4"));
            File.Copy(Path.Combine(media, "local.srt"), Path.Combine(folder, "trip.srt"));
            File.Copy(Path.Combine(media, "local.srt"), Path.Combine(folder, "other.srt"));
            Player.Session session = Program.Start();
            LocalData file = new LocalData();
            file.name = "trip";
            file.videoPath = Path.Combine(folder, "trip.mp4");
            // The null third argument takes the place where OpenMovie passes an episode number.
            App.Notifier.SendNotification("OpenVideoPlayView", new LocalVideoVO(file, new VideoViewparam()), null);
            string screen = Program.Until(session, "click " + Flat + "Bottom/commonPanel/SceneBtn/node1",
                Flat + "LeftMenu/MenuAudio/subList/nodeTemplate(Clone)[1]/text | text \"English\"");
            Assert.Contains(Flat + "LeftMenu/MenuSubtitle/subList/nodeTemplate(Clone)/text | text \"无字幕\"", screen);
            Assert.Contains(Flat + "LeftMenu/MenuAudio/subList/nodeTemplate(Clone)[1]/text | text \"English\"", screen);
            // The list must be the two leading entries and then the full path of trip.srt, so only
            // the file named like the video is picked up and other.srt is left out.
            Assert.Equal(new[] { "无字幕", "中文", Path.Combine(folder, "trip.srt") },
                AlvoMex.SubTitleUtils.Instance.GetSubTitleList().ConvertAll(t => t.name));

            // Index [2] is the third subtitle entry, trip.srt, whose first cue must then appear in
            // the subtitle text.
            screen = Program.Until(session, "click " + Flat + "LeftMenu/MenuSubtitle/subList/nodeTemplate(Clone)[2]", Flat + "subTitleText | text \"第一句字幕\"");
            Assert.Contains(Flat + "subTitleText | text \"第一句字幕\"", screen);
            session.Execute("click " + Flat + "LeftMenu/MenuAudio/subList/nodeTemplate(Clone)[1]");
            // English is the file's third track.
            Assert.Equal(3, FlatPlayer().AudioSteamIndex);
        }

        [Fact]
        public void TheTheatreSkinShowsTheAdsOfItsSceneAndReportsTheirImpressions()
        {
            Player.Session session = Program.Start();
            OpenMovie(session, 1);
            session.Execute("click " + Flat + "Bottom/commonPanel/SceneBtn/node3");
            // node3 switches to the theatre skin; Until waits until both ad panels show the
            // banner, and a third panel must not exist.
            string screen = Program.Until(session, text => text.Contains(Flat + "Ads/Panel0/RawImage | texture http://ads.example/images/banner.png")
                && text.Contains(Flat + "Ads/Panel1/RawImage | texture http://ads.example/images/banner.png"));
            Assert.Contains(Flat + "Bottom/commonPanel/SceneBtn/Title | text \"豪华影院\"", screen);
            Assert.Contains(Flat + "Ads/Panel0/RawImage | texture http://ads.example/images/banner.png", screen);
            Assert.Contains(Flat + "Ads/Panel1/RawImage | texture http://ads.example/images/banner.png", screen);
            Assert.DoesNotContain(Flat + "Ads/Panel2", screen);
            // Impressions for both shown ads, 101 and 103, must reach the ad server.
            Program.WaitFor(session, () => Program.Ads.Impressions.Contains("ad=101") && Program.Ads.Impressions.Contains("ad=103"));
            Assert.Contains("ad=101", Program.Ads.Impressions);
            Assert.Contains("ad=103", Program.Ads.Impressions);
            Assert.Empty(UnityEngine.Engine.Errors);

            // node4 leaves the theatre skin, and every ad panel must be gone on the very next
            // screen.
            session.Execute("click " + Flat + "Bottom/commonPanel/SceneBtn/node4");
            Assert.DoesNotContain(Flat + "Ads/", session.Execute("screen"));
        }

        /// <summary>
        /// Path prefix of the panorama player view in the screen dump.
        /// </summary>
        private const string Pano = "MainCanvas/ViewRoot/PanoramaVideoPlayView/";

        [Fact]
        public void ThePanoramaPlayerPlaysAnOnlineVideoOnAHalfSphereAndSeeksWithTheKeys()
        {
            Player.Session session = Program.Start();
            // Fetches the panorama detail 2001.js and opens the panorama view with it, as its
            // detail page would.
            App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo("1/detail/vr/2001.js",
                vo => App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo), new VideoViewparam());
            // The view unlocks its controls a frame after the player starts; a second of play is past that.
            Program.WaitFor(session, () => UnityEngine.GameObject.Find("PanoramaVideoPlayView") != null && PanoramaPlayer().GetCurrentPosition() >= 1000);
            OLVideoPlayerManager player = PanoramaPlayer();
            // The online video must play on the 360 sphere model at 1080, with the matching mode
            // button selectable.
            Assert.Equal(VideoModelType.Mode_Sphere360, player.mModelType);
            Assert.Equal("1080", player.CurQuality);
            Assert.Contains(Pano + "SettingView/Pattern/Video2D_Mode_Sphere360 | BFButton[Clickable=true _isSelectable=true", session.Execute("screen"));

            int before = player.GetCurrentPosition();
            // RightArrow seeks forward; the new position must lie 5 to 9 seconds past the earlier
            // one, so a start of 1200 ends between 6200 and 10200.
            session.Execute("key RightArrow");
            // The position stays at the seek's target until the player has done the seek.
            int target = player.GetCurrentPosition();
            Program.WaitFor(session, () => player.GetCurrentPosition() != target);
            Assert.InRange(player.GetCurrentPosition(), before + 5000, before + 9000);
            Assert.Contains(Pano + "AllPanel/NormalObj/totalTimeText | text \"/00:05:00\"", session.Execute("screen"));
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void AQualityWithoutAnAddressBeforeThePlayableOnesLeavesTheFirstPlayableOneFirst()
        {
            Player.Session session = Program.Start();
            App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo("1/detail/vr/2001.js", vo =>
            {
                // A 720 entry with id 3 and no address is put before the two real qualities. The
                // view must still select the first playable one, shown first in the highlight
                // colour, with 4K next in white.
                PanoramaVideoAttrs none = new PanoramaVideoAttrs();
                none.definition_id = "3";
                none.definition_name = "720";
                vo.data.video_attrs = new PanoramaVideoAttrs[] { none, vo.data.video_attrs[0], vo.data.video_attrs[1] };
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo);
            }, new VideoViewparam());
            Program.WaitFor(session, () => UnityEngine.GameObject.Find("PanoramaVideoPlayView") != null && PanoramaPlayer().GetCurrentPosition() >= 1000);
            string screen = session.Execute("screen");
            Assert.Contains(Pano + "SettingView/Definition/List/Item/Text | text \"<color=#4680CBFF>超清</color>\"", screen);
            Assert.Contains(Pano + "SettingView/Definition/List/Item(Clone)/Text | text \"<color=#FFFFFFFF>4K</color>\"", screen);
        }

        private static OLVideoPlayerManager PanoramaPlayer()
        {
            // Chains through the view found by name, so WaitFor checks that the view exists before
            // calling this; the && stops the call while the view is missing.
            return UnityEngine.GameObject.Find("PanoramaVideoPlayView").transform.Find("Player").GetComponent<OLVideoPlayerManager>();
        }
    }
}
