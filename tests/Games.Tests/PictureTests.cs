/*
 * Drives the app through a Player.Session to check panorama pictures and the roaming tour. Each
 * test starts the app with Program.Start, often with a setup action that points
 * Android.Device.StorageFolder at a fresh temp folder and sets a start hierarchy. It then waits on
 * screen text with Program.Until and asserts on the screen dump, on files on disk and on
 * UnityEngine.Engine.Errors. The helpers share state only through the static Android.Device
 * settings, so FreshStorage must run before anything reads storage. Tour tests unpack the bundled
 * 4001.zip either into the device's download folder, where the app opens it at start, or into a
 * separate temp folder to borrow its first panorama as a plain picture file.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs G1–G2: the panorama picture and the roaming tour, and the rules they rest on: the
    /// kept picture, the heading, the progress on a failed fetch, the dwell time and an unknown
    /// next scene.
    /// </summary>
    public class PictureTests
    {
        /// <summary>
        /// Command that clicks the picture player's back button; both the picture test and the tour
        /// test send it to close the player.
        /// </summary>
        private const string Back = "click MainCanvas/ViewRoot/PicturePlayView/BackBtn/Button";

        /// <summary>
        /// A fresh device storage, so no picture is kept from another test.
        /// </summary>
        private static string FreshStorage()
        {
            // A new GUID on each call gives every test its own empty folder, so a picture kept by
            // an earlier test cannot make a fetch look unneeded. The folder is only named here;
            // callers that write into it create the subfolders themselves.
            Android.Device.StorageFolder = Path.Combine(Path.GetTempPath(), "games-tests-storage-" + Guid.NewGuid().ToString("N"));
            return Android.Device.StorageFolder;
        }

        /// <summary>
        /// Has the device open the picture at url at start, as for a picture of the device.
        /// </summary>
        private static Action OpenPictureAtStart(string url)
        {
            // Returns the setup as a delegate instead of running it, so it can be passed straight
            // to Program.Start or invoked inside a larger setup. The url is concatenated into the
            // JSON without escaping, so it must contain no double quote or backslash.
            return () => Android.Device.SetHierarchy("[{\"type\":\"-1\",\"subType\":\"37\",\"local\":{\"download_url\":\"" + url + "\"}}]");
        }

        /// <summary>
        /// Unpacks the catalogue's tour where the device keeps the downloaded tour "故宫漫游" and
        /// has the device open it at start.
        /// </summary>
        private static void OpenTourAtStart()
        {
            // The start entry's localPath points at download/type3 under the fresh storage, so the
            // app finds the tour already unpacked there.
            string folder = Path.Combine(FreshStorage(), "download", "type3", "故宫漫游");
            // The third argument true overwrites existing files; a fresh storage leaves the folder
            // empty anyway.
            ZipFile.ExtractToDirectory(Path.Combine(AppContext.BaseDirectory, "ContentServer", "data", "media", "4001.zip"), folder, true);
            // Unlike the picture entry's subType 37, this entry uses subType 33 and adds a
            // localPath to the unpacked folder, while download_url names the same zip on the test
            // server.
            Android.Device.SetHierarchy("[{\"type\":\"-1\",\"subType\":\"33\",\"local\":{\"download_url\":\"" + Program.ServerUri
                + "media/4001.zip\",\"localPath\":\"" + folder + "\"}}]");
        }

        /// <summary>
        /// Unpacks the tour zip into its own temp folder and returns the path of panos/1.png, a
        /// ready picture file that leaves device storage untouched. Tests expect it to show as a
        /// 40x20 texture, which tells it apart from the 32x12 banner fetched from the server.
        /// </summary>
        private static string TourPicture()
        {
            string folder = Path.Combine(Path.GetTempPath(), "games-tests-tour-" + Guid.NewGuid().ToString("N"));
            ZipFile.ExtractToDirectory(Path.Combine(AppContext.BaseDirectory, "ContentServer", "data", "media", "4001.zip"), folder);
            return Path.Combine(folder, "panos", "1.png");
        }

        [Fact]
        public void APictureIsFetchedKeptInThePictureFolderAndBackClosesIt()
        {
            // storage is captured inside the start action so the test can check afterwards where
            // the fetched picture was kept.
            string storage = null;
            Player.Session session = Program.Start(() => storage = FreshStorage());
            Program.Until(session, "click MainCanvas/ViewRoot/RecommandView/MainDetailsView/NormalRoot/Tile2", "PanoramaPictureDetailView/TitleText | text \"桂林山水全景\"");
            string screen = Program.Until(session, "click MainCanvas/ViewRoot/PanoramaPictureDetailView/PlayBtn", "SceneObject/PlayEnvironment | texture (32x12)");
            // The 32x12 size identifies the fetched banner; it must also be kept under
            // download/type2 with the url's file name.
            Assert.Contains("SceneObject/PlayEnvironment | texture (32x12)", screen);
            Assert.DoesNotContain("Loading(Clone)/Root", screen);
            Assert.True(File.Exists(Path.Combine(storage, "download", "type2", "banner.png")));
            Assert.Empty(UnityEngine.Engine.Errors);

            session.Execute(Back);
            // After back, the player's scene objects are gone and the detail page it was opened
            // from is on screen again.
            screen = session.Execute("screen");
            Assert.DoesNotContain("PlayEnvironment", screen);
            Assert.Contains("ViewRoot/PanoramaPictureDetailView/TitleText | text \"桂林山水全景\"", screen);
        }

        [Fact]
        public void AKeptPictureIsShownWithoutFetchingIt()
        {
            Player.Session session = Program.Start(() =>
            {
                // Puts the 40x20 tour picture where a fetched banner.png would be kept; the start
                // entry then asks for images/banner.png, so seeing 40x20 instead of the server's
                // 32x12 proves the kept file was shown without a fetch.
                string folder = Path.Combine(FreshStorage(), "download", "type2");
                Directory.CreateDirectory(folder);
                File.Copy(TourPicture(), Path.Combine(folder, "banner.png"));
                // The trailing () invokes the returned delegate inside this setup, after the kept
                // file is in place.
                OpenPictureAtStart(Program.ServerUri + "images/banner.png")();
            });
            Assert.Contains("SceneObject/PlayEnvironment | texture (40x20)", Program.Until(session, text => text.Contains("PlayEnvironment | texture (40x20)")));
        }

        [Fact]
        public void AFilePictureIsReadAsItIsAndFacesItsHeadingInAnyCulture()
        {
            Player.Session session = Program.Start(() => FreshStorage());
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so a heading of "90.5" parsed with the current
            // culture would go wrong; the finally block restores the thread's culture for other
            // tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                PanoramaPictureDetailPageData data = new PanoramaPictureDetailPageData();
                data.download_url = "file://" + TourPicture();
                data.pov_heading = "90.5";
                // As a detail page's play button sends it.
                App.Notifier.SendNotification("PicturePlayView", "PicturePlayView_Normal", data);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Contains("SceneObject/PlayEnvironment | texture (40x20)", Program.Until(session, text => text.Contains("PlayEnvironment | texture (40x20)")));
            // The heading turns the parent of the head transform to a yaw of 90.5 degrees, matched
            // to two decimal places.
            Assert.Equal(90.5f, HeadRaycast.Instance.m_AlroliaVRHead.transform.parent.localEulerAngles.y, 2);
        }

        [Fact]
        public void AFollowerTurnsWithTheHeadsYawAndStaysUpright()
        {
            Player.Session session = Program.Start(() => FreshStorage());
            // A bare object two units ahead carries the follow component; the waits give it frames
            // to run before and after the head turns.
            UnityEngine.GameObject follower = new UnityEngine.GameObject("Follower");
            follower.transform.position = new UnityEngine.Vector3(0, 0, 2);
            follower.AddComponent<PicturePlayFllow>();
            session.Execute("wait 0.1");
            // The head turns to yaw 90 with a roll of 10; the follower must take the yaw, ending
            // at 90, but not the roll, so its z angle stays 0.
            HeadRaycast.Instance.m_AlroliaHead.transform.eulerAngles = new UnityEngine.Vector3(0, 90, 10);
            session.Execute("wait 0.1");
            Assert.Equal(90f, follower.transform.eulerAngles.y, 2);
            Assert.Equal(0f, follower.transform.eulerAngles.z, 2);
        }

        [Fact]
        public void AFailedFetchHidesTheProgress()
        {
            Player.Session session = Program.Start(() =>
            {
                FreshStorage();
                OpenPictureAtStart(Program.ServerUri + "images/missing.png")();
            });
            // The fetch of missing.png fails; the loading overlay must still be removed while the
            // environment is left with no texture.
            string screen = Program.Until(session, text => !text.Contains("Loading(Clone)/Root"));
            Assert.DoesNotContain("Loading(Clone)/Root", screen);
            Assert.Contains("PlayEnvironment | texture (none)", screen);
        }

        [Fact]
        public void ATourShowsSceneOneAndGazingAtAHotspotLoadsTheNextSceneAndBackClosesIt()
        {
            Player.Session session = Program.Start(OpenTourAtStart);
            Assert.Contains("panos/1.png", Program.Until(session, text => text.Contains("panos/1.png")));

            // Gazing at the hotspot listed as 0 shows its text at once; the next scene loads only
            // after the dwell time.
            session.Execute("gaze 0");
            Assert.Contains("text \"前往太和殿\"", session.Execute("screen"));
            string screen = Program.Until(session, text => text.Contains("panos/2.png"));
            Assert.Contains("panos/2.png", screen);
            // The leading newline anchors the match to an entry named exactly 0, so a longer name
            // ending in 0 does not match.
            Assert.Contains("\n0 | texture (none)", screen);
            Assert.Empty(UnityEngine.Engine.Errors);

            session.Execute(Back);
            session.Execute("wait 0.1");
            screen = session.Execute("screen");
            Assert.DoesNotContain("hotspot", screen);
            Assert.DoesNotContain("HotSpotShowText", screen);
            // No ICode.ICodeBehaviour object may remain once the tour is closed.
            Assert.Null(UnityEngine.Object.FindObjectOfType<ICode.ICodeBehaviour>());
        }

        [Fact]
        public void OnlyAGazeThatStaysForTheDwellTimeLoadsTheNextScene()
        {
            Player.Session session = Program.Start(OpenTourAtStart);
            Program.Until(session, text => text.Contains("panos/1.png"));
            // The first 1.2-second gaze ends before the dwell time, so the text disappears and
            // nothing loads. A second 1.2-second gaze still shows scene 1, so the timer restarted
            // rather than adding up to 2.4; the scene changes only later, which puts the dwell
            // time above 1.2 seconds.
            session.Execute("gaze 0");
            session.Execute("wait 1.2");
            session.Execute("gaze none");
            Assert.DoesNotContain("text \"前往太和殿\"", session.Execute("screen"));
            session.Execute("gaze 0");
            session.Execute("wait 1.2");
            Assert.Contains("panos/1.png", session.Execute("screen"));
            Assert.Contains("panos/2.png", Program.Until(session, text => text.Contains("panos/2.png")));
        }

        [Fact]
        public void AnUnknownNextSceneKeepsTheSceneAndItsHotspots()
        {
            Player.Session session = Program.Start(OpenTourAtStart);
            Program.Until(session, text => text.Contains("panos/1.png"));
            // Scene 9 does not exist in the tour; a second later scene 1 and its hotspot 0 must
            // still be shown, with the failure logged as an engine error instead of thrown.
            RoamingStart.Instance.Loading(9);
            session.Execute("wait 1");
            string screen = session.Execute("screen");
            Assert.Contains("panos/1.png", screen);
            Assert.Contains("\n0 | texture (none)", screen);
            Assert.Contains("RoamingStart: no scene 9", string.Join("\n", UnityEngine.Engine.Errors));
        }
    }
}
