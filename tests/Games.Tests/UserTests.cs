/*
 * Drives the user, settings, skin, note, localisation and unzip-progress views through clicks,
 * gazes and App.Notifier notifications. It checks both the screen text and the state behind it:
 * PlayerPrefs keys, device brightness and cache size, and Engine.Errors. StartWithHistory gives
 * each test its own temporary device storage and writes history through
 * Android.UnityHistoryBusiness before start, so records never leak between tests. Line picks out
 * one object's line of the screen, so a test can assert that the object is absent. Some tests quit
 * and restart on the same data root to check what was persisted.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs F1–F6: the user page with the history, the settings, the skins, the notes with the
    /// keypad, the localised labels and the unzip progress; then the rules they rest on.
    /// </summary>
    public class UserTests
    {
        private const string User = "MainCanvas/ViewRoot/UserInformationView/";
        private const string Setting = "MainCanvas/ViewRoot/SettingView/";
        private const string Popup = "MainCanvas/PopupRoot/";

        /// <summary>
        /// Starts on a device whose storage is a fresh folder holding count online history
        /// records, "影片1" the oldest.
        /// </summary>
        private static Player.Session StartWithHistory(int count, System.Action prepare = null)
        {
            return Program.Start(() =>
            {
                // A new folder named by a fresh GUID on every start keeps history written by other
                // tests out of this one.
                Android.Device.StorageFolder = Path.Combine(Path.GetTempPath(), "games-tests-device-" + System.Guid.NewGuid().ToString("N"));
                for (int i = 1; i <= count; i++)
                {
                    // Record i gets video id 1000 + i, title "影片" + i and timestamp i. With count
                    // 11 the newest is 影片11 with timestamp 11 and the oldest is 影片1, and all
                    // records share one detail script.
                    Android.UnityHistoryBusiness.writeToHistory("{\"type\":1,\"videoId\":\"" + (1000 + i) + "\",\"videoTitle\":\"影片" + i +
                        "\",\"resType\":1,\"detailUrl\":\"1/detail/movie/1001.js\",\"playTimestamp\":" + i + "}");
                }
                // The extra preparation runs after the history is written but still before start,
                // so a sign-in or further records are in place when the views first load.
                if (prepare != null)
                {
                    prepare();
                }
            });
        }

        /// <summary>
        /// Returns the first line that begins with the path plus " |". The bar keeps a path from
        /// matching a longer sibling or a child, so null means the object itself is not on screen.
        /// </summary>
        private static string Line(string screen, string path)
        {
            foreach (string line in screen.Split('\n'))
            {
                if (line.StartsWith(path + " |"))
                {
                    return line;
                }
            }
            return null;
        }

        [Fact]
        public void UserPageShowsTheAccountAndTheNewestNineHistoryCardsAndACardReplaysItsItem()
        {
            Player.Session session = StartWithHistory(11, () => Android.Device.SignIn(
                "{\"uid\":\"7\",\"nickName\":\"小明\",\"logoUrl\":\"" + Program.ServerUri + "images/icon.png\"}"));
            session.Execute("click MainCanvas/BottomView/Common/PersonBtnLayout/PersonBtn");
            // Waiting for both the icon texture and the ninth card means the avatar download and
            // the history list have both finished.
            string screen = Program.Until(session, text => text.Contains(User + "LeftView/icon | texture " + Program.ServerUri + "images/icon.png")
                && text.Contains(User + "CenterView/Item8/Text | text \"影片3\""));

            Assert.Contains(User + "LeftView/Text | text \"小明\"", screen);
            Assert.Contains(User + "LeftView/icon | texture " + Program.ServerUri + "images/icon.png", screen);
            // Cards run newest first: Item0 holds 影片11 and Item8 holds 影片3, which makes nine
            // cards, so 影片2 and 影片1 fall on the next page.
            Assert.Contains(User + "CenterView/Item0/Text | text \"影片11\"", screen);
            Assert.Contains(User + "CenterView/Item8/Text | text \"影片3\"", screen);
            Assert.DoesNotContain("影片2\"", screen);
            // With records present, the empty-history background must not be on screen at all.
            Assert.Null(Line(screen, User + "CenterView/bg"));
            Assert.Empty(Engine.Errors);

            // The card is gazed at first, then its Play child is clicked through Program.Until
            // until the player's title line appears. The title is left without its closing quote,
            // so any title that starts with it matches.
            session.Execute("gaze " + User + "CenterView/Item0");
            string title = "MainCanvas/ViewRoot/VideoPlayView/Bottom/nameText | text \"星际远航";
            Assert.Contains(title, Program.Until(session, "click " + User + "CenterView/Item0/Play", title));
        }

        [Fact]
        public void SettingsSetTheBrightnessShowAndClearTheCacheAndShowTheVersions()
        {
            Player.Session session = Program.Start(() =>
            {
                // A one-mebibyte file (1024 × 1024 bytes) in the device cache folder is expected
                // to show as "1.00M".
                Android.Device.StorageFolder = Path.Combine(Path.GetTempPath(), "games-tests-device-" + System.Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(Android.Device.StorageFolder, "cache"));
                File.WriteAllBytes(Path.Combine(Android.Device.StorageFolder, "cache", "a.bin"), new byte[1024 * 1024]);
            });
            session.Execute("click MainCanvas/BottomView/Common/SettingBtnLayout/SettingBtn");
            session.Execute("gaze " + Setting + "LightItem");
            Assert.Contains(Popup + "LightDetailView/Panel/Value | text \"50\"", session.Execute("screen"));
            session.Execute("click " + Popup + "LightDetailView/Panel/LightController/Level80");
            Assert.Contains(Popup + "LightDetailView/Panel/Value | text \"80\"", session.Execute("screen"));
            // Level80 sets the device brightness to 204, which is 80 × 255 / 100.
            Assert.Equal(204, Android.UnityPublicBusiness.getBrightness());

            session.Execute("gaze " + Setting + "CacheItem");
            Assert.Contains(Popup + "CacheDetailView/Panel/CacheText | text \"1.00M\"", session.Execute("screen"));
            session.Execute("click " + Popup + "CacheDetailView/Panel/ClearBtn");
            Assert.Contains(Popup + "CacheDetailView/Panel/CacheText | text \"0B\"", session.Execute("screen"));
            // After clearing, the popup shows "0B" while the device call reports "0.00M".
            Assert.Equal("0.00M", Android.UnityPublicBusiness.getApplicationCacheSize());

            session.Execute("gaze " + Setting + "AboutItem");
            string screen = session.Execute("screen");
            Assert.Contains(Popup + "AboutDetailView/Panel/VersionText | text \"头戴设备固件版本：MCU（1）BLE（1）\"", screen);
            Assert.Contains(Popup + "AboutDetailView/Panel/ChannelText | text \"1(local)\"", screen);
            // By the time About is shown, the cache popup's text is no longer on screen.
            Assert.Null(Line(screen, Popup + "CacheDetailView/Panel/CacheText"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AChosenSkinIsShownOnTheBackdropAndKeptAcrossARestart()
        {
            Player.Session session = Program.Start();
            // launch06 is the backdrop before any skin is chosen.
            Assert.Contains("SceneObject/Skin | texture launch06", Program.Until(session, text => text.Contains("SceneObject/Skin | texture launch06")));
            session.Execute("click MainCanvas/ViewRoot/RecommandView/RecommandRightView/Btn9");
            string screen = Program.Until(session, "click MainCanvas/ViewRoot/SkinPeelerView/Skin2/Btn", "SceneObject/Skin | texture familyCinema");
            Assert.Contains("SceneObject/Skin | texture familyCinema", screen);
            Assert.Contains("MainCanvas/ViewRoot/SkinPeelerView/Skin2/typeImage", screen);
            // Choosing Skin2 stores 2 under the PlayerPrefs key "skin", which the restarted
            // session shows again as familyCinema.
            Assert.Equal(2, PlayerPrefs.GetInt("skin"));

            // The data root, the parent of persistentDataPath, is read before Quit so the new
            // session starts on the same stored prefs.
            string dataRoot = Path.GetDirectoryName(Application.persistentDataPath);
            session.Quit();
            session = Player.Session.Start(dataRoot);
            Assert.Contains("SceneObject/Skin | texture familyCinema", Program.Until(session, text => text.Contains("SceneObject/Skin | texture familyCinema")));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheKeypadTypesIntoTheNoteAndASavedNoteIsShownAgain()
        {
            Player.Session session = Program.Start();
            string keys = "MainCanvas/PersistentRoot/KeypadView/CommonKeyPadPanel/";
            App.Notifier.SendNotification("OpenNoteView");
            Program.Until(session, text => text.Contains(keys + "H"));
            session.Execute("click " + keys + "H");
            session.Execute("click " + keys + "I");
            session.Execute("click " + keys + "X");
            session.Execute("click " + keys + "Backspace");
            Assert.Contains("NoteView/InputField/ContentText | text \"hi<color=#727272FF>|</color>\"", session.Execute("screen"));

            session.Execute("click MainCanvas/ViewRoot/NoteView/SaveBtn");
            // Saving writes the bare text under NoteView.NotePersistKey, and the keypad leaves the
            // screen.
            Assert.Equal("hi", PlayerPrefs.GetString(NoteView.NotePersistKey));
            Assert.DoesNotContain(keys, session.Execute("screen"));
            session.Execute("click MainCanvas/ViewRoot/NoteView/CloseBtn");

            App.Notifier.SendNotification("OpenNoteView");
            // Reopening waits for both the restored text and the keypad, so the saved note is on
            // screen before the asserts run.
            string screen = Program.Until(session, text => text.Contains("NoteView/InputField/ContentText | text \"hi") && text.Contains(keys + "H"));
            Assert.Contains("NoteView/InputField/ContentText | text \"hi<color=#727272FF>|</color>\"", screen);
            Assert.Contains(keys + "H", screen);
            Assert.Empty(Engine.Errors);

            // A note over 350 characters is saved cut to them.
            for (int i = 0; i < 360; i++)
            {
                session.Execute("click " + keys + "H");
            }
            session.Execute("click MainCanvas/ViewRoot/NoteView/SaveBtn");
            // The 360 extra keys make 362 characters, and the stored value is the first 350: "hi"
            // followed by 348 h.
            Assert.Equal("hi" + new string('h', 348), PlayerPrefs.GetString(NoteView.NotePersistKey));
        }

        [Fact]
        public void LabelsAreShownInTheAppLanguage()
        {
            Player.Session session = Program.Start();
            session.Execute("click MainCanvas/BottomView/Common/SettingBtnLayout/SettingBtn");
            string screen = session.Execute("screen");
            Assert.Contains(Setting + "LightItem/nameText | text \"亮度调节\"", screen);
            Assert.Contains(Setting + "AboutItem/nameText | text \"关于我们\"", screen);
        }

        [Fact]
        public void TheUnzipProgressViewShowsThePercentUntilItCloses()
        {
            Player.Session session = Program.Start();
            App.Notifier.SendNotification("OpenLoadingActionView");
            // 0.456 is shown as " 46%": 45.6 rounded to the nearest whole percent, with a leading
            // space.
            App.Notifier.SendNotification("PostUnZippingProgress", 0.456f);
            string path = "MainCanvas/PersistentRoot/InsideUnzipLoadingView/ProgressText";
            Assert.Contains(path + " | text \" 46%\"", session.Execute("screen"));
            App.Notifier.SendNotification("CloseLoadingActionView");
            Assert.DoesNotContain(path, session.Execute("screen"));
        }

        [Fact]
        public void HistoryPagesHoldNineRecordsAndTheLastPageHidesTheRest()
        {
            Player.Session session = StartWithHistory(11);
            Program.Until(session, "click MainCanvas/BottomView/Common/PersonBtnLayout/PersonBtn", User + "CenterView/Item8/Text | text \"影片3\"");
            // Page two holds the two oldest records, 影片2 in Item0 and 影片1 in Item1. Item2 has no
            // text line, so cards past the last record are not on screen.
            string screen = Program.Until(session, "click " + User + "PageView/NextBtn", User + "CenterView/Item1/Text | text \"影片1\"");
            Assert.Contains(User + "CenterView/Item0/Text | text \"影片2\"", screen);
            Assert.Contains(User + "CenterView/Item1/Text | text \"影片1\"", screen);
            Assert.Null(Line(screen, User + "CenterView/Item2/Text"));
        }

        [Fact]
        public void ALocalRecordWithoutAnOnlineOneReplaysNothingAndItsCardStays()
        {
            // A type 0 record with a local file path and no video id, and with count 0 it is the
            // only record.
            Player.Session session = StartWithHistory(0, () => Android.UnityHistoryBusiness.writeToHistory(
                "{\"type\":0,\"videoTitle\":\"本地片\",\"videoPlayUrl\":\"/sdcard/a.mp4\",\"playTimestamp\":1}"));
            Program.Until(session, "click MainCanvas/BottomView/Common/PersonBtnLayout/PersonBtn", User + "CenterView/Item0/Text | text \"本地片\"");
            session.Execute("gaze " + User + "CenterView/Item0");
            // Play is clicked twice and given half a second, yet no player view opens, the card
            // stays and no exception is logged.
            session.Execute("click " + User + "CenterView/Item0/Play");
            session.Execute("click " + User + "CenterView/Item0/Play");
            session.Execute("wait 0.5");
            string screen = session.Execute("screen");
            Assert.DoesNotContain("VideoPlayView", screen);
            Assert.Contains(User + "CenterView/Item0/Text | text \"本地片\"", screen);
            Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception"));
        }

        [Fact]
        public void AnEmptyHistoryShowsTheEmptyBackground()
        {
            Player.Session session = StartWithHistory(0);
            // With no records, CenterView/bg shows the history_empty sprite and no card text
            // exists.
            string screen = Program.Until(session, "click MainCanvas/BottomView/Common/PersonBtnLayout/PersonBtn", User + "CenterView/bg | sprite history_empty");
            Assert.Contains(User + "CenterView/bg | sprite history_empty", screen);
            Assert.Null(Line(screen, User + "CenterView/Item0/Text"));
        }

        [Fact]
        public void TheBrightnessBarLightsTheLevelsUpToTheDeviceValueAndKeepsThemLitAfterTheGaze()
        {
            // A device brightness of 77 shows as "30", since 77 × 100 / 255 is about 30.2.
            Player.Session session = Program.Start(() => Android.UnityPublicBusiness.setBrightness(77));
            session.Execute("click MainCanvas/BottomView/Common/SettingBtnLayout/SettingBtn");
            session.Execute("gaze " + Setting + "LightItem");
            string bar = Popup + "LightDetailView/Panel/LightController/";
            Assert.Contains(Popup + "LightDetailView/Panel/Value | text \"30\"", session.Execute("screen"));
            // Gazing over Level30 and Level40 and then back to the panel must leave the fill at
            // the device value: Level30 full and Level40 empty.
            session.Execute("gaze " + bar + "Level30");
            session.Execute("gaze " + bar + "Level40");
            session.Execute("gaze " + Popup + "LightDetailView/Panel");
            Assert.Equal(1f, GameObject.Find(bar + "Level30/Fill").GetComponent<UnityEngine.UI.Image>().fillAmount);
            Assert.Equal(0f, GameObject.Find(bar + "Level40/Fill").GetComponent<UnityEngine.UI.Image>().fillAmount);
            // The brightness ends at 76, which is 30 × 255 / 100 = 76.5 cut to a whole number, not
            // the 77 set at start.
            Assert.Equal(76, Android.UnityPublicBusiness.getBrightness());
        }

        [Fact]
        public void APreviewedSkinIsNotKeptAndResetGoesBackToTheKeptOne()
        {
            Player.Session session = Program.Start();
            // SkinPeeler with only an index changes the backdrop, but no "skin" key is stored.
            App.Notifier.SendNotification("SkinPeeler", 3);
            Assert.Contains("SceneObject/Skin | texture Theater", Program.Until(session, text => text.Contains("SceneObject/Skin | texture Theater")));
            Assert.False(PlayerPrefs.HasKey("skin"));

            // Reset returns to the stored skin, here the default launch06.
            App.Notifier.SendNotification("SkinPeelerReset");
            Assert.Contains("SceneObject/Skin | texture launch06", Program.Until(session, text => text.Contains("SceneObject/Skin | texture launch06")));

            App.Notifier.SendNotification("SkinPeeler", 4);
            Program.Until(session, text => text.Contains("SceneObject/Skin | texture bigScreen"));
            // The call with index 0 and a second argument of true brings back launch06 after the
            // bigScreen preview.
            App.Notifier.SendNotification("SkinPeeler", 0, true);
            Assert.Contains("SceneObject/Skin | texture launch06", Program.Until(session, text => text.Contains("SceneObject/Skin | texture launch06")));
        }

        [Fact]
        public void ALanguageWithoutTheTextFallsBackToEnglishAndAnUnknownKeyShowsItself()
        {
            Player.Session session = Program.Start();
            // The language is set after start but before Settings opens, so the labels read on
            // opening use "fr". Its text is missing, so they fall back to English.
            PlayerPrefs.SetString(SystemLanguage.APP_LANG, "fr");
            session.Execute("click MainCanvas/BottomView/Common/SettingBtnLayout/SettingBtn");
            Assert.Contains(Setting + "LightItem/nameText | text \"Brightness\"", session.Execute("screen"));
            // A key with no text in any language comes back as "@_" followed by the key.
            Assert.Equal("@_no_such_key", DataStr.getLocalString("no_such_key"));
        }
    }
}
