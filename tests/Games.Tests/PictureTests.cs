using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs G1–G2: the panorama picture and the roaming tour, and the rules they rest on.
    /// </summary>
    public class PictureTests
    {
        /// <summary>
        /// Unpacks the catalogue's tour where the device keeps the downloaded tour "故宫漫游" and
        /// has the device open it at start.
        /// </summary>
        private static void OpenTourAtStart()
        {
            string folder = Path.Combine(Android.Device.StorageFolder, "download", "type3", "故宫漫游");
            ZipFile.ExtractToDirectory(Path.Combine(AppContext.BaseDirectory, "ContentServer", "data", "media", "4001.zip"), folder, true);
            Android.Device.SetHierarchy("[{\"type\":\"-1\",\"subType\":\"33\",\"local\":{\"download_url\":\"" + Program.ServerUri
                + "media/4001.zip\",\"localPath\":\"" + folder + "\"}}]");
        }

        [Fact]
        public void ATourShowsSceneOneAndGazingAtAHotspotLoadsTheNextSceneAndBackClosesIt()
        {
            Player.Session session = Program.Start(OpenTourAtStart);
            Assert.Contains("panos/1.png", session.Execute("screen"));

            session.Execute("gaze 0");
            Assert.Contains("text \"前往太和殿\"", session.Execute("screen"));
            session.Execute("wait 3");
            string screen = session.Execute("screen");
            Assert.Contains("panos/2.png", screen);
            Assert.Contains("\n0 | texture (none)", screen);
            Assert.Empty(UnityEngine.Engine.Errors);

            session.Execute("click MainCanvas/ViewRoot/PicturePlayView/BackBtn/Button");
            session.Execute("wait 0.1");
            screen = session.Execute("screen");
            Assert.DoesNotContain("hotspot", screen);
            Assert.DoesNotContain("HotSpotShowText", screen);
            Assert.Null(UnityEngine.Object.FindObjectOfType<ICode.ICodeBehaviour>());
        }
    }
}
