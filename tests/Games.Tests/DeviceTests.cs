/*
 * Drives the app through text commands on a Player.Session (click, gaze, wait, screen, device,
 * button) and checks both the returned screen dump and the state of the services behind it.
 * Storage builds a temp folder of dummy videos, OpenLocalPage starts the program pointed at that
 * folder and switches to the local page, and Open points at a list row, clicks one of its buttons
 * and polls the screen. PlayerCatcher on App.Notifier and ProgressWatcher on
 * DownloadProgressSubject record what the app sends, and the tests inspect those records
 * afterwards. Screen lines are matched as "path | property value" text, so every expected string
 * must match the dump exactly, spaces and quotes included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorvaRo;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs E1–E7: the local page, local videos, downloads, casting, games, firmware and the
    /// device's status; then the rules they rest on.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Every list row path is built as Rows + tab name + "/ItemN", where N counts from zero in
        /// display order.
        /// </summary>
        private const string Local = "MainCanvas/ViewRoot/HomeLocalView/";
        private const string Rows = Local + "DetailsView/";

        /// <summary>
        /// Takes the notifications that open the players.
        /// </summary>
        private class PlayerCatcher : BaseViewAction
        {
            /// <summary>
            /// Notifications are kept in arrival order; tests cast Received[n].Data to object[] and
            /// take a LocalVideoVO from its first element.
            /// </summary>
            public List<NotificationData> Received = new List<NotificationData>();

            public override void HandleNotification(NotificationData notification)
            {
                Received.Add(notification);
            }

            /// <summary>
            /// Only these two names reach this action, so notifications that open other views never
            /// enter Received.
            /// </summary>
            public override List<string> ListNotificationString()
            {
                return new List<string> { "OpenVideoPlayView", "OpenPanoramaVideoPlayView" };
            }
        }

        /// <summary>
        /// A fresh storage folder holding the named videos, each older and smaller than the next.
        /// </summary>
        private static string Storage(params string[] names)
        {
            // The Guid makes each folder unique, so every test starts from its own storage with
            // only the files it names.
            string folder = Path.Combine(Path.GetTempPath(), "games-device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < names.Length; i++)
            {
                string path = Path.Combine(folder, names[i]);
                // The file at index i gets (i + 1) * 1000 bytes: with three names the sizes are
                // 1000, 2000 and 3000 bytes.
                File.WriteAllBytes(path, new byte[(i + 1) * 1000]);
                // Each write time is one day later than the one before, so the time order and the
                // size order are the same as the argument order.
                File.SetLastWriteTimeUtc(path, new DateTime(2020, 1, 1).AddDays(i));
            }
            return folder;
        }

        private static Player.Session OpenLocalPage(string storage, Action prepare = null)
        {
            // The folder and the optional prepare step are set inside Start's callback, the point
            // Start gives for setting up the device.
            Player.Session session = Program.Start(() =>
            {
                Android.Device.StorageFolder = storage;
                if (prepare != null)
                {
                    prepare();
                }
            });
            // Tab3 in the header opens the local page, and the one-second wait lets the page load
            // before the caller reads the screen.
            session.Execute("click MainCanvas/PersistentRoot/MainHeadView/Tab3");
            session.Execute("wait 1");
            return session;
        }

        /// <summary>
        /// Points at a row, which shows its buttons, and clicks the row's first button.
        /// </summary>
        private static string Open(Player.Session session, string row, string button = "PlayBtn", string expect = null)
        {
            // The row is pointed at before the click because its buttons show only while it is
            // gazed at.
            session.Execute("gaze " + Rows + row);
            session.Execute("click " + Rows + row + "/" + button);
            session.Execute("wait 0.3");
            string screen = session.Execute("screen");
            // With expect set, the screen is read up to 40 more times at 0.25 s apart, about 10 s
            // at most, stopping as soon as expect appears; with expect null nothing is polled. The
            // last screen is returned either way, so a caller's assert is what fails on a timeout.
            for (int i = 0; i < 40 && expect != null && !screen.Contains(expect); i++)
            {
                session.Execute("wait 0.25");
                screen = session.Execute("screen");
            }
            return screen;
        }

        /// <summary>
        /// The type given here is the same number the tests later pass to GetDownloadState, and the
        /// package name "com.example.game" + resId is the one the install and start checks look
        /// for.
        /// </summary>
        private static DownloadData Download(string resId, int type, string file)
        {
            DownloadData data = new DownloadData();
            data.res_id = resId;
            data.type = type;
            data.title = "Title" + resId;
            data.download_url = Program.ServerUri + file;
            data.package_name = "com.example.game" + resId;
            data.versioncode = "1";
            return data;
        }

        [Fact]
        public void ADownloadShowsItsProgressPausesResumesAndOnCompletionPlaysFromTheDownloadedTab()
        {
            Player.Session session = OpenLocalPage(Storage());
            PlayerCatcher players = new PlayerCatcher();
            App.Notifier.RegisterAction(players);
            Services.DownloadService.StartDownload(Download("2001", 1, "media/download.mp4"));
            session.Execute("wait 0.2");
            // The test waits for the Downloading state before opening the Download tab, so the row
            // exists when the tab is shown.
            Program.WaitFor(session, () => Services.DownloadService.GetDownloadState(1, "2001", "Title2001", null) == DownloadStateType.Downloading);
            string row = Rows + "Download/Item0/nameText | text \"Title2001\"";
            Assert.Contains(row, Program.Until(session, "click " + Local + "LeftView/DownloadBtn", row));
            Assert.Equal(DownloadStateType.Downloading, Services.DownloadService.GetDownloadState(1, "2001", "Title2001", null));

            // On a row that is downloading, PlayBtn works as pause and resume. The state is
            // asserted right after the click with no wait, so the pause must take effect within
            // the click itself.
            session.Execute("gaze " + Rows + "Download/Item0");
            session.Execute("click " + Rows + "Download/Item0/PlayBtn");
            Assert.Equal(DownloadStateType.Pause, Services.DownloadService.GetDownloadState(1, "2001", "Title2001", null));
            session.Execute("click " + Rows + "Download/Item0/PlayBtn");
            Program.WaitFor(session, () => Services.DownloadService.GetDownloadState(1, "2001", "Title2001", null) == DownloadStateType.Downloaded);
            // When the download ends its row leaves the Download tab; Until returns once the path
            // is gone from the screen.
            Assert.DoesNotContain(Rows + "Download/Item0", Program.Until(session, screen => !screen.Contains(Rows + "Download/Item0")));

            Program.Until(session, "click " + Local + "LeftView/DownloadedBtn", Rows + "Downloaded/Item0/nameText | text \"Title2001\"");
            Open(session, "Downloaded/Item0");
            Program.WaitFor(session, () => players.Received.Count > 0);
            LocalVideoVO video = (LocalVideoVO)((object[])players.Received[0].Data)[0];
            // The length is checked on the file the player is handed, so the path played must be
            // the completed download.
            Assert.Equal(524288, new FileInfo(video.mVideoData.videoPath).Length);
        }

        [Fact]
        public void ADownloadedGameAsksToInstallAndIsInstalledWhenTheUserLeavesTheHeadset()
        {
            Player.Session session = OpenLocalPage(Storage());
            Services.DownloadService.StartDownload(Download("6001", 6, "images/icon.png"));
            Program.WaitFor(session, () => Services.DownloadService.GetDownloadState(6, "6001", "Title6001", null) == DownloadStateType.Downloaded);
            Program.Until(session, "click " + Local + "LeftView/DownloadedBtn", Rows + "Downloaded/Item0/nameText | text \"Title6001\"");
            // A downloaded game asks to install instead of playing, so Open waits for the confirm
            // popup's OK button.
            Open(session, "Downloaded/Item0", expect: "InstallConfirmView/OkBtn");
            session.Execute("click MainCanvas/PopupRoot/InstallConfirmView/OkBtn");
            // Pressing OK does not install at once; the install only happens after the tracker
            // goes off, meaning the headset is taken off.
            Assert.False(Services.GameService.GetApplicationInstalledByPackageName("com.example.game6001"));

            session.Execute("device tracker off");
            Program.WaitFor(session, () => Services.GameService.GetApplicationInstalledByPackageName("com.example.game6001"));
            Assert.True(Services.GameService.GetApplicationInstalledByPackageName("com.example.game6001"));
        }

        [Fact]
        public void CastingListsTheDeviceBrowsesItsFoldersGoesBackAndPlaysAFile()
        {
            Player.Session session = OpenLocalPage(Storage());
            PlayerCatcher players = new PlayerCatcher();
            App.Notifier.RegisterAction(players);
            // The casting list shows this machine, under its own name, as its first row.
            string device = Rows + "Fly/Item0/nameText | text \"" + Environment.MachineName + "\"";
            Assert.Contains(device, Program.Until(session, "click " + Local + "LeftView/FlyBtn", device));

            // Opening the device lists its folders, with "Movies" as the second row. Opening
            // Movies puts a fixed go-back row at Item0 with the folder's files after it.
            Assert.Contains(Rows + "Fly/Item1/nameText | text \"Movies\"", Open(session, "Fly/Item0", expect: "\"Movies\""));
            string screen = Open(session, "Fly/Item1", expect: "\"sea.mp4\"");
            Assert.Contains(Rows + "Fly/Item0/nameText | text \"返回上级\"", screen);
            Assert.Contains(Rows + "Fly/Item1/nameText | text \"sea.mp4\"", screen);
            // Opening Item0 again goes back up a level, where pano_cube.mp4 is the third row.
            Assert.Contains(Rows + "Fly/Item2/nameText | text \"pano_cube.mp4\"", Open(session, "Fly/Item0", expect: "\"pano_cube.mp4\""));

            Open(session, "Fly/Item2");
            Program.WaitFor(session, () => players.Received.Count > 0);
            // Both files in these tests that open the panorama player carry _cube in their names.
            // The path handed to the player is the server URL under fly/, not a local file.
            Assert.Equal("OpenPanoramaVideoPlayView", players.Received[0].Name);
            Assert.Equal(Program.ServerUri + "fly/pano_cube.mp4", ((LocalVideoVO)((object[])players.Received[0].Data)[0]).mVideoData.videoPath);
        }

        [Fact]
        public void DeviceChangesReachTheStatusBarAndALostNetworkShowsThePopup()
        {
            Player.Session session = Program.Start();
            // These device commands are sent without opening the local page. The status bar shows
            // them within the Until below, which waits for all three to appear at once.
            session.Execute("device battery 20");
            session.Execute("device wifi 1");
            session.Execute("device joystick on");
            string screen = Program.Until(session, text => text.Contains("TopStatusView/Network/WifiGood") && text.Contains("TopStatusView/Mode/Joystick")
                && text.Contains("TopStatusView/Battery | value 20 |"));
            Assert.Contains("TopStatusView/Network/WifiGood", screen);
            Assert.Contains("TopStatusView/Mode/Joystick", screen);
            Assert.Contains("TopStatusView/Battery | value 20 |", screen);
            // The popup text must be absent while the network is up, so the later check shows it
            // was caused by losing the network.
            Assert.DoesNotContain("当前网络不可用", screen);

            session.Execute("device network off");
            screen = Program.Until(session, text => text.Contains("TopStatusView/Network/None") && text.Contains("当前网络不可用"));
            Assert.Contains("TopStatusView/Network/None", screen);
            Assert.Contains("当前网络不可用", screen);
        }

        [Fact]
        public void AnOfferedFirmwareUploadsWithItsProgressAndIsAppliedWhenTheHeadsetIsTakenOff()
        {
            // The firmware setting is made in Start's callback, so the upgrade offer is already
            // waiting when the app starts.
            Player.Session session = Program.Start(() => Android.Device.Set("firmware", "ble"));
            string offer = "检测到新的头戴设备固件版本（输入设备）是否升级？";
            Assert.Contains(offer, Program.Until(session, screen => screen.Contains(offer)));

            // The expected progress text includes the leading space exactly as the view writes it.
            string uploaded = "PopFirewareUpdateView/ProgressText | text \" 100%\"";
            Assert.Contains(uploaded, Program.Until(session, "click MainCanvas/PopupRoot/ConfirmationView/OkBtn", uploaded));
            Assert.Equal(UpgradeStatus.Uplaoded, FirewareUpgrade.CurrentUpgradeStatus);

            // The headset holds the firmware once its upload has ended, a moment after the last report.
            Program.WaitFor(session, () => !Services.FirewareService.GetUpgrageProgress(FirewareType.BLE));
            // Taking the headset off applies the uploaded firmware. After that the popup closes
            // and the BLE firmware version reads 2.
            session.Execute("device tracker off");
            Assert.DoesNotContain("PopFirewareUpdateView", Program.Until(session, screen => !screen.Contains("PopFirewareUpdateView")));
            Assert.Equal(2, Services.FirewareService.GetFirewareVersion(FirewareType.BLE));
        }

        [Fact]
        public void TheLocalListShowsSixRowsAPageAndSortsBySizeLargestFirst()
        {
            // Eight files a to h, where h is the newest and largest. The default time sort puts h
            // at Item0, and six rows fit on a page: page one holds h to c and page two holds b and
            // a. So a is Item1 and no Item2 exists.
            Player.Session session = OpenLocalPage(Storage("a.mp4", "b.mp4", "c.mp4", "d.mp4", "e.mp4", "f.mp4", "g.mp4", "h.mp4"));
            Program.Until(session, text => text.Contains(Rows + "Local/Item0/nameText | text \"h\""));
            string screen = Program.Until(session, "click " + Local + "PageView/NextBtn", Rows + "Local/Item1/nameText | text \"a\"");
            Assert.Contains(Rows + "Local/Item1/nameText | text \"a\"", screen);
            Assert.DoesNotContain(Rows + "Local/Item2", screen);

            // Sizes rise in the same order as times, so sorting by size, largest first, gives h at
            // Item0 and c at Item5 again. It also shows that sorting returns the list to the first
            // page.
            screen = Program.Until(session, "click " + Local + "CategoryView/SortBySizeBtn", Rows + "Local/Item0/nameText | text \"h\"");
            Assert.Contains(Rows + "Local/Item0/nameText | text \"h\"", screen);
            Assert.Contains(Rows + "Local/Item5/nameText | text \"c\"", screen);
        }

        [Fact]
        public void TheFirmwareHintNamesTheFirmwareAndOnlyAnUnforcedOneCanBeDeclined()
        {
            Player.Session session = Program.Start();
            // With the arguments 1, 3 the hint names one device kind, offers a single button and
            // reports the update to the device as forced. With 2, 4 it names the other kind and
            // has a cancel button.
            App.Notifier.SendNotification("OpenFirewareUpdateHintView", 1, 3);
            string screen = session.Execute("screen");
            Assert.Contains("检测到新的头戴设备固件版本（传感器设备）立即升级", screen);
            Assert.DoesNotContain("ConfirmationView/CancelBtn", screen);
            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/SingleBtn");
            Assert.Contains("updateFireware type 1 forced True", Android.Device.Messages);

            App.Notifier.SendNotification("OpenFirewareUpdateHintView", 2, 4);
            Assert.Contains("检测到新的头戴设备固件版本（输入设备）是否升级？", session.Execute("screen"));
            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/CancelBtn");
            // Declining an unforced update records the firmware versions on the device instead of
            // starting an upgrade.
            Assert.Contains("recordFirewareVersion MCU 1 BLE 1", Android.Device.Messages);
        }

        [Fact]
        public void DecliningAnUnforcedFirmwareGivesBackTheOtherKeys()
        {
            Player.Session session = Program.Start();
            // After the unforced hint is declined, VOLUME_UP reaches the volume again and raises
            // it by 10.
            App.Notifier.SendNotification("OpenFirewareUpdateHintView", 1, 4);
            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/CancelBtn");
            int volume = Services.PublicService.GetVolumeCurrent();
            session.Execute("button VOLUME_UP");
            Program.WaitFor(session, () => Services.PublicService.GetVolumeCurrent() != volume);
            Assert.Equal(volume + 10, Services.PublicService.GetVolumeCurrent());
        }

        [Fact]
        public void AGameInstalledInAnEarlierRunStartsFromTheDownloadedTab()
        {
            // The device keeps its installed apps in its storage across the start's reset.
            string storage = Storage();
            Android.Device.StorageFolder = storage;
            Android.Device.InstallPackage("com.example.game6002", true);
            Player.Session session = OpenLocalPage(storage);
            Services.DownloadService.StartDownload(Download("6002", 7, "images/icon.png"));
            Program.WaitFor(session, () => Services.DownloadService.GetDownloadState(7, "6002", "Title6002", null) == DownloadStateType.Downloaded);
            Program.Until(session, "click " + Local + "LeftView/DownloadedBtn", Rows + "Downloaded/Item0/nameText | text \"Title6002\"");
            // For a game that is already installed, opening its downloaded row starts it
            // (startPlayApk) instead of asking to install.
            Open(session, "Downloaded/Item0");
            Program.WaitFor(session, () => Android.Device.Messages.Contains("startPlayApk com.example.game6002"));
            Assert.Contains("startPlayApk com.example.game6002", Android.Device.Messages);
        }

        /// <summary>
        /// Records the last progress table and the res_id of each finished download. OnUpdate
        /// copies the table it is given, so Progress keeps it as it was at that update.
        /// </summary>
        private class ProgressWatcher : IObserver
        {
            public Dictionary<string, DownloadingData> Progress;
            public List<string> Finished = new List<string>();

            public void OnUpdate(object obj)
            {
                Progress = new Dictionary<string, DownloadingData>((Dictionary<string, DownloadingData>)obj);
            }

            public void OnFinish(object obj)
            {
                Finished.Add(((DownLoadCompletedData)obj).res_id);
            }
        }

        [Fact]
        public void TheProgressTableHoldsTheRunningDownloadsAndAFinishedOneLeavesItForTheDownloadedState()
        {
            Player.Session session = Program.Start(() => Android.Device.StorageFolder = Storage());
            ProgressWatcher watcher = new ProgressWatcher();
            DownloadProgressSubject.Instance.Attach(watcher);
            DownloadData slow = Download("2001", 1, "media/download.mp4");
            DownloadData quick = Download("2002", 1, "images/icon.png");
            // The slow download starts 0.3 s ahead of the quick one, so the quick file can finish
            // while the slow one is still in progress.
            Services.DownloadService.StartDownload(slow);
            session.Execute("wait 0.3");
            Services.DownloadService.StartDownload(quick);
            // The wait ends when 2002 has finished and dropped out of the table while 2001 is
            // still listed with some progress.
            Program.WaitFor(session, () => watcher.Finished.Contains("2002") && watcher.Progress != null && !watcher.Progress.ContainsKey("2002")
                && watcher.Progress.ContainsKey("2001") && watcher.Progress["2001"].download_progress > 0);
            // The watcher is detached before the asserts, so no later update can replace the table
            // being checked.
            DownloadProgressSubject.Instance.Detach(watcher);

            Assert.Equal(new[] { "2002" }, watcher.Finished);
            Assert.Equal(new[] { "2001" }, new List<string>(watcher.Progress.Keys));
            // A running download in the table is between 1 and 99 percent; a finished one is no
            // longer in the table and reports Downloaded instead.
            Assert.InRange(watcher.Progress["2001"].download_progress, 1, 99);
            Assert.Equal(DownloadStateType.Downloaded, Services.DownloadService.GetDownloadState(1, "2002", quick.title, quick.download_url));

            Services.DownloadService.PauseDownload(slow);
            Services.DownloadService.DeleteDownload(quick);
            Assert.Equal(DownloadStateType.Pause, Services.DownloadService.GetDownloadState(1, "2001", slow.title, slow.download_url));
            // Pausing keeps the slow download as Pause. Deleting the finished one puts it back to
            // Unload, the same state as something never downloaded.
            Assert.Equal(DownloadStateType.Unload, Services.DownloadService.GetDownloadState(1, "2002", quick.title, quick.download_url));
        }

        [Fact]
        public void TheHeaderLocalTabOpensTheLocalPageWhoseTabsSwitchTheList()
        {
            Player.Session session = OpenLocalPage(Storage("a.mp4"));
            string screen = Program.Until(session, text => text.Contains(Rows + "Local/Item0/nameText | text \"a\""));
            // The local tab shows as chosen once the header tab has opened the page.
            Assert.Contains(Local + "LeftView/LocalBtn | BFButton[Clickable=true _isSelectable=true", screen);
            Assert.Contains(Rows + "Local/Item0/nameText | text \"a\"", screen);

            screen = Program.Until(session, "click " + Local + "LeftView/DownloadedBtn", Rows + "Text | text \"当前无内容\"");
            Assert.DoesNotContain(Rows + "Local/Item0", screen);
            Assert.Contains(Rows + "Text | text \"当前无内容\"", screen);
            // An empty Downloaded tab shows the empty-list text, and the view on top of the stack
            // reports subType "34".
            Assert.Equal("34", App.UIMgr.GetTopStackView().HorizonalVersionData.subType);
        }

        [Fact]
        public void AnEmptyLocalListShowsTheTimeSortAsChosen()
        {
            Player.Session session = OpenLocalPage(Storage());
            // Even with no videos, the time sort button shows as the chosen sort.
            string chosen = Local + "CategoryView/SortByTimeBtn | BFButton[Clickable=true _isSelectable=true";
            Assert.Contains(chosen, Program.Until(session, text => text.Contains(chosen)));
        }

        [Fact]
        public void TheLocalTabLeftForTheDownloadedTabAndOpenedAgainHasOneHandlerForTheLocalList()
        {
            Player.Session session = OpenLocalPage(Storage("a.mp4"));
            Program.Until(session, text => text.Contains(Rows + "Local/Item0/nameText | text \"a\""));
            Program.Until(session, "click " + Local + "LeftView/DownloadedBtn", Rows + "Text | text \"当前无内容\"");
            Program.Until(session, "click " + Local + "LeftView/LocalBtn", Rows + "Local/Item0/nameText | text \"a\"");
            // Leaving the local tab and opening it again must leave exactly one handler on
            // LocalVideoCallback; a second one would mean it was added again without the first
            // being removed.
            Assert.Single(AndroidCallback.Instance.LocalVideoCallback.GetInvocationList());
        }

        [Fact]
        public void LocalVideosAreListedSortedDeletedAfterConfirmationAndPlayedByTheirType()
        {
            // The files get 1000, 2000 and 3000 bytes and are newest in reverse of the argument
            // order, so the time sort lists a, c_cube, b and the name sort lists a, b, c_cube.
            string storage = Storage("b.mp4", "c_cube.mp4", "a.mp4");
            Player.Session session = OpenLocalPage(storage);
            PlayerCatcher players = new PlayerCatcher();
            App.Notifier.RegisterAction(players);
            Assert.Contains(Rows + "Local/Item0/nameText | text \"a\"", Program.Until(session, text => text.Contains(Rows + "Local/Item0/nameText | text \"a\"")));

            session.Execute("click " + Local + "CategoryView/SortByNameBtn");
            Assert.Contains(Rows + "Local/Item2/nameText | text \"c_cube\"", session.Execute("screen"));

            // c_cube has _cube in its name and opens the panorama player; a plain file opens the
            // normal video player.
            Open(session, "Local/Item2", expect: "MainCanvas/ViewRoot/PanoramaVideoPlayView");
            Program.Until(session, "click MainCanvas/ViewRoot/PanoramaVideoPlayView/ButtonPanel/BackBtn", Rows + "Local/Item0/nameText | text \"a\"");
            Open(session, "Local/Item0", expect: "MainCanvas/ViewRoot/VideoPlayView");
            Assert.Equal(new[] { "OpenPanoramaVideoPlayView", "OpenVideoPlayView" }, players.Received.ConvertAll(n => n.Name));
            Assert.Equal(Path.Combine(storage, "a.mp4"), ((LocalVideoVO)((object[])players.Received[1].Data)[0]).mVideoData.videoPath);
            Program.Until(session, "click MainCanvas/ViewRoot/VideoPlayView/Bottom/BackButton", Rows + "Local/Item0/nameText | text \"a\"");
            // The pointer is moved off the list before the delete step points at the row again.
            session.Execute("gaze none");

            Open(session, "Local/Item0", "DeleteBtn", "ConfirmationView/OkBtn");
            // After a is deleted, b becomes Item0. That shows the name sort chosen earlier is
            // still in use after the player was opened and closed, since the time sort would put
            // c_cube first.
            string screen = Program.Until(session, "click MainCanvas/PopupRoot/ConfirmationView/OkBtn", Rows + "Local/Item0/nameText | text \"b\"");
            Assert.False(File.Exists(Path.Combine(storage, "a.mp4")));
            Assert.Contains(Rows + "Local/Item0/nameText | text \"b\"", screen);
        }
    }
}
