/*
 * Drives input and device behaviour through a started program. It covers volume and brightness
 * popups on the head, keys and controller buttons becoming notifications, and Left and Right
 * moving between confirmation buttons. It also covers controller-only mode with its reminder and
 * disconnect alert, light-sensor power saving, taking the headset off, gyro reset, glasses
 * detection on resume, stick turning of the camera, and quality chosen from device hardware. Tests
 * set the device state with "device" commands or Android.Device setters, advance frames with
 * "wait", and read back the screen dump, the volume, the brightness or the camera state.
 */
using System.Collections.Generic;
using Services;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs H1–H3: controller and keys, the VR head and handle, the device's quality at start.
    /// </summary>
    public class InputTests
    {
        /// <summary>
        /// Screen path of the volume and brightness popup while it hangs on the head. In
        /// controller-only mode it appears under the VR head's input canvas instead.
        /// </summary>
        private const string Popup = "HeadCtrl/head/GALVETIXInputView";

        /// <summary>
        /// Writes down every notification of the names it is made with.
        /// </summary>
        private class Recorder : BaseViewAction
        {
            /// <summary>
            /// Names this recorder lists. It registers itself in its constructor, so it hears only
            /// notifications sent after it is created, in the order they arrive.
            /// </summary>
            private readonly List<string> _names;
            public readonly List<string> Heard = new List<string>();

            public Recorder(params string[] names)
            {
                _names = new List<string>(names);
                App.Notifier.RegisterAction(this);
            }

            public override void HandleNotification(NotificationData notification)
            {
                Heard.Add(notification.Name);
            }

            public override List<string> ListNotificationString()
            {
                return _names;
            }
        }

        /// <summary>
        /// A command and the frames after it, as the Player runs them.
        /// </summary>
        private static void Run(Player.Session session, string command)
        {
            session.Execute(command);
            // The short wait lets frame-driven input handling finish before the test reads any
            // state.
            session.Execute("wait 0.1");
        }

        private static int Bars(string screen, string popup)
        {
            // Counts the popup's power bars by splitting the screen dump on their path. A dump
            // holding the path 7 times splits into 8 pieces, and subtracting 1 gives 7 bars.
            return screen.Split(popup + "/Power/PowerItem(Clone)").Length - 1;
        }

        [Fact]
        public void VolumeKeysStepTheVolumePopupByTenPercentAndItHidesItself()
        {
            Player.Session session = Program.Start();
            // Volume starts at 50. Two steps of 10 give 70, which the popup draws as 7 bars.
            Run(session, "button VOLUME_UP");
            Run(session, "button VOLUME_UP");
            string screen = session.Execute("screen");
            Assert.Contains(Popup + "/Volume/Open", screen);
            Assert.Equal(7, Bars(screen, Popup));
            Assert.Equal(70, PublicService.GetVolumeCurrent());
            // While the popup is open, the head's gaze click indicator is absent from the screen.
            // It returns once the popup hides after its timeout.
            Assert.DoesNotContain("HeadCtrl/head/Container/click", screen);

            session.Execute("wait 6");
            screen = session.Execute("screen");
            Assert.DoesNotContain(Popup, screen);
            Assert.Contains("HeadCtrl/head/Container/click", screen);

            // Back closes the open popup and stays on the page.
            Run(session, "button VOLUME_DOWN");
            Run(session, "button B");
            screen = session.Execute("screen");
            Assert.DoesNotContain(Popup, screen);
            Assert.Contains("MainCanvas/ViewRoot/RecommandView", screen);
            Assert.Equal(60, PublicService.GetVolumeCurrent());
        }

        [Fact]
        public void KeysAndButtonsBecomeTheirNotifications()
        {
            Player.Session session = Program.Start();
            // Listens for every input name, including the two controller-only names. In normal
            // mode those two must stay silent while the presses produce the twelve other names in
            // order.
            Recorder recorder = new Recorder("InputMenuUp", "InputUp", "InputDown", "InputLeftDown", "InputLeft", "InputLeftUp",
                "InputRightDown", "InputRight", "InputRightUp", "InputCDown", "InputVolumeDown", "UpdateGALVETIXInputVolume",
                "OnlyHandleInputUp", "OnlyHandleInputLeft");
            foreach (string press in new[] { "button MENU", "key UpArrow", "button DOWN", "button LEFT", "key RightArrow", "button B", "key KeypadMinus" })
            {
                Run(session, press);
            }
            // Each press maps to its own names. LEFT and RIGHT yield a down, a plain and an up
            // notification; B yields InputCDown; KeypadMinus yields both the volume-down input and
            // the popup volume update.
            Assert.Equal(new[] { "InputMenuUp", "InputUp", "InputDown", "InputLeftDown", "InputLeft", "InputLeftUp",
                "InputRightDown", "InputRight", "InputRightUp", "InputCDown", "InputVolumeDown", "UpdateGALVETIXInputVolume" }, recorder.Heard);

            // With the controller alone steering the view, arrows send their own notifications.
            recorder.Heard.Clear();
            // Control mode 1 together with a connected joystick switches to controller-only
            // steering. In that mode UP and LeftArrow raise only their OnlyHandle notifications.
            Run(session, "device controlmode 1");
            Run(session, "device joystick on");
            Run(session, "button UP");
            Run(session, "key LeftArrow");
            Assert.Equal(new[] { "OnlyHandleInputUp", "OnlyHandleInputLeft" }, recorder.Heard);
        }

        [Fact]
        public void LeftAndRightMoveBetweenTheButtonsOfAConfirmationAndOkClicks()
        {
            Player.Session session = Program.Start();
            // Starts at a value other than OK, so the final check proves the callback ran with OK.
            BasePopupView.CALLBACK_BUTTON answer = BasePopupView.CALLBACK_BUTTON.BUTTON_CANCEL_OK;
            App.UIMgr.ShowConfirmationOkCancel(string.Empty, "?", false, BasePopupView.PopupView_Type.OK_CANCEL, "OK", "Cancel",
                (button, data) => answer = button);
            // After RIGHT, RIGHT, LEFT, the screen line shows OkBtn as the selected button. The OK
            // key then clicks the selected button and closes the confirmation.
            Run(session, "button RIGHT");
            Run(session, "button RIGHT");
            Run(session, "button LEFT");
            Assert.Contains("ConfirmationView/OkBtn | BFButton[Clickable=true _isSelectable=false _isSelected=true enabled=true isParentKeepSelected=false isSelected=true]",
                session.Execute("screen"));
            Run(session, "button OK");
            Assert.Equal(BasePopupView.CALLBACK_BUTTON.OK, answer);
            Assert.DoesNotContain("ConfirmationView", session.Execute("screen"));
        }

        [Fact]
        public void VolumeAndBrightnessStayWithinTheirBounds()
        {
            Player.Session session = Program.Start();
            // Finds the inactive popup under HeadCtrl and activates it, so its methods can be
            // called directly without any key presses.
            GALVETIXInputView view = GameObject.Find("HeadCtrl").transform.Find("head/GALVETIXInputView").GetComponent<GALVETIXInputView>();
            view.gameObject.SetActive(true);

            // From 95, one step up is capped at 100 and fills all 10 bars. After setting 57
            // directly, AddVolume leaves the volume at 57.
            PublicService.SetVolumeCurrent(95);
            view.InitView(PopViewType.Volume);
            view.AddVolume();
            Assert.Equal(100, PublicService.GetVolumeCurrent());
            Assert.Equal(10, Bars(session.Execute("screen"), Popup));
            PublicService.SetVolumeCurrent(57);
            view.AddVolume();
            Assert.Equal(57, PublicService.GetVolumeCurrent());

            // From 10, two steps down stop at 0 instead of going negative, and the popup then
            // shows its Close icon.
            PublicService.SetVolumeCurrent(10);
            view.InitView(PopViewType.Volume);
            view.ReduceVolume();
            view.ReduceVolume();
            Assert.Equal(0, PublicService.GetVolumeCurrent());
            Assert.Contains(Popup + "/Volume/Close", session.Execute("screen"));

            // Brightness runs from 0 to 255. From 100, one step up reads 126 with 4 bars, and one
            // step down from there reads 76. From 240, a step up is capped at 255 with 10 bars.
            PublicService.SetBrightnessUser(100);
            view.InitView(PopViewType.Brightness);
            view.AddBrightness();
            Assert.Equal(126, PublicService.GetBrightnessUser());
            Assert.Equal(4, Bars(session.Execute("screen"), Popup));
            view.ReduceBrightness();
            Assert.Equal(76, PublicService.GetBrightnessUser());
            PublicService.SetBrightnessUser(240);
            view.InitView(PopViewType.Brightness);
            view.AddBrightness();
            Assert.Equal(255, PublicService.GetBrightnessUser());
            Assert.Equal(10, Bars(session.Execute("screen"), Popup));
        }

        [Fact]
        public void OnlyControllerModeRemindsOnceAndAlertsWhenTheControllerGoes()
        {
            // The hook sets control mode 1 before start. Connecting the joystick then shows the
            // controller-only reminder, without the gaze-dot hint text, and turns OnlyGameHandle
            // on.
            Player.Session session = Program.Start(() => Android.Device.Set("controlmode", "1"));
            Run(session, "device joystick on");
            string screen = session.Execute("screen");
            Assert.Contains("MainCanvas/PopupRoot/OnlyHandleControlRemindView", screen);
            Assert.DoesNotContain("当头控小圆点对准目标对象时", screen);
            Assert.True(GALVETIXInputManager.Instance.OnlyGameHandle);

            // The volume popup now hangs in front of the eyes, not on the head.
            Run(session, "button VOLUME_UP");
            Assert.Contains("HeadCtrl/AlroliaVrHead/InputCanvas/GALVETIXInputView/Volume/Open", session.Execute("screen"));

            // Disconnecting shows the disconnect alert, puts the volume popup back on the head
            // path, ends controller-only mode and writes control mode 0 back to the device.
            Run(session, "device joystick off");
            screen = session.Execute("screen");
            Assert.Contains("MainCanvas/PopupRoot/DisConnectHandleRemindView", screen);
            Assert.Contains(Popup + "/Volume/Open", screen);
            Assert.False(GALVETIXInputManager.Instance.OnlyGameHandle);
            Assert.Equal(0, PublicService.GetControlMode());
        }

        [Fact]
        public void TheLightSensorSavesPowerAndRestoresTheView()
        {
            Player.Session session = Program.Start();
            BFMJVRHeadManager head = BFMJVRHeadManager.Instance;
            // Saves the camera mask so it can be compared after power saving ends.
            int leftMask = head.LeftCamera.cullingMask;

            // Without power saving first there is no brightness to go back to.
            Run(session, "device light off");
            session.Execute("wait 0.3");
            Assert.Equal(128, PublicService.GetBrightnessUser());

            // Light on enters power saving. Brightness drops to 0, both camera masks to 0 and the
            // time scale to 0, and the head UI leaves the screen. Volume keys are ignored, so
            // volume stays at 50.
            Run(session, "device light on");
            Assert.Equal(0, PublicService.GetBrightnessUser());
            Assert.Equal(0, head.LeftCamera.cullingMask);
            Assert.Equal(0, head.RightCamera.cullingMask);
            Assert.Equal(0f, Time.timeScale);
            Assert.DoesNotContain("HeadCtrl/head", session.Execute("screen"));
            Run(session, "button VOLUME_UP");
            Assert.Equal(50, PublicService.GetVolumeCurrent());

            Run(session, "device light off");
            // Restoring takes several frames, so the loop polls up to 60 times at 0.25 s each, 15
            // s in all, until brightness is back at 128.
            for (int i = 0; i < 60 && PublicService.GetBrightnessUser() != 128; i++)
            {
                session.Execute("wait 0.25");
            }
            Assert.Equal(128, PublicService.GetBrightnessUser());
            Assert.Equal(leftMask, head.LeftCamera.cullingMask);
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("HeadCtrl/head/Container/ResetGyro/ResetBtn", session.Execute("screen"));
        }

        [Fact]
        public void TakingTheHeadsetOffReturnsToThePortraitLauncher()
        {
            Player.Session session = Program.Start();
            // Removing the tracker closes the launcher views and sends Android a message whose
            // text starts with type=0 subType=1.
            Run(session, "device tracker off");
            string screen = session.Execute("screen");
            Assert.DoesNotContain("MainCanvas/ViewRoot/RecommandView", screen);
            Assert.DoesNotContain("MainHeadView", screen);
            Assert.Contains(Android.Device.Messages, m => m.StartsWith("unityToAndroid type=0 subType=1"));
        }

        [Fact]
        public void TheResetButtonTurnsTheHeadStraight()
        {
            Player.Session session = Program.Start();
            AlroliaVRHead head = BFMJVRHeadManager.Instance.BFMJVRHead;
            // Tilts the head 10 degrees in pitch and 50 in yaw. The reset click must bring it back
            // to identity, within three decimal places of angle.
            head.transform.localRotation = Quaternion.Euler(10f, 50f, 0f);
            session.Execute("click HeadCtrl/head/Container/ResetGyro/ResetBtn");
            Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, head.transform.localRotation), 3);
        }

        [Fact]
        public void OnResumeTheGlassesOfTheDeviceAreRead()
        {
            Player.Session session = Program.Start();
            // A pause and resume with no glasses set must log no engine errors and not report the
            // M5 glasses. Once the device names them, resume reads the key and the check becomes
            // true.
            Run(session, "pause");
            Run(session, "resume");
            Assert.Empty(Engine.Errors);
            Assert.False(BFMJVRHeadManager.Instance.IsAlrolia5Glasses());

            Run(session, "device glasses ALROLIA_M5");
            Run(session, "pause");
            Run(session, "resume");
            Assert.Equal("ALROLIA_M5", Alrolia.SDK.GlassesKey);
            Assert.True(BFMJVRHeadManager.Instance.IsAlrolia5Glasses());
        }

        [Fact]
        public void TheControllerStickTurnsTheViewWithinTheGlassesFieldOfView()
        {
            Player.Session session = Program.Start(() => Android.Device.Set("controlmode", "1"));
            Run(session, "device joystick on");
            Transform camera = BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform;
            // In controller-only mode the camera does not sit directly under the head transform,
            // so it can turn apart from the head.
            Assert.NotSame(BFMJVRHeadManager.Instance.BFMJVRHead.transform, camera.parent);

            Run(session, "button RIGHT");
            // One RIGHT press turns the view a little, between 0.001 and 2 degrees of yaw.
            Assert.InRange(camera.rotation.eulerAngles.y, 0.001f, 2f);

            // The default glasses see 90 degrees: the view turns at most 90 / 2 - 8 from the head.
            Input.SetAxis("Horizontal", 1f);
            session.Execute("wait 3");
            Input.SetAxis("Horizontal", 0f);
            // Holding the axis at full for three seconds reaches the limit of 90 / 2 - 8 = 37
            // degrees, checked to one decimal place.
            Assert.Equal(37f, camera.rotation.eulerAngles.y, 1);
        }

        [Fact]
        public void StartAppliesTheQualityOfTheDevice()
        {
            Program.Start();
            // On the default hardware the automatic choice is Beautiful, while the applied level
            // is Fantastic. That gives antiAliasing 4, a shader LOD of 600, particles on and a
            // mask of -1, which shows every layer.
            Assert.Equal(QualityLevel.Beautiful, App.DataMgr.QualitySettingData.AutoChooseQualityLevel());
            Assert.Equal(QualityLevel.Fantastic, App.QualityMgr.quality_level());
            Assert.Equal(4, QualitySettings.antiAliasing);
            Assert.Equal(600, Shader.globalMaximumLOD);
            Assert.True(GameObject.Find("SceneObject").transform.Find("ParticleRoot").gameObject.activeSelf);
            Assert.Equal(-1, BFMJVRHeadManager.Instance.LeftCamera.cullingMask);
        }

        [Fact]
        public void AListedModelTakesItsOwnSettingsAndHidesWhatIsAboveThem()
        {
            // A listed model gets its own Fast and Low_Default settings. It also gets particles
            // off, a shader LOD of 200, and a camera mask that drops the effect and decoration
            // layers but keeps UI and Default.
            Program.Start(() => Android.Device.SetHardware("VR-LITE-1", 3072, 1920, 1080));
            Assert.Equal(QualityLevel.Fast, App.QualityMgr.quality_level());
            Assert.Equal(PQualityLevel.Low_Default, App.QualityMgr.script_qs());
            Assert.False(GameObject.Find("SceneObject").transform.Find("ParticleRoot").gameObject.activeSelf);
            Assert.Equal(200, Shader.globalMaximumLOD);

            int mask = BFMJVRHeadManager.Instance.LeftCamera.cullingMask;
            Assert.Equal(0, mask & (1 << LayerMask.NameToLayer("SceneEffectLayer")));
            Assert.Equal(0, mask & (1 << LayerMask.NameToLayer("SceneDecorationLayer")));
            Assert.NotEqual(0, mask & (1 << LayerMask.NameToLayer("UI")));
            Assert.NotEqual(0, mask & (1 << LayerMask.NameToLayer("Default")));
        }

        [Fact]
        public void TheAutomaticLevelsFollowMemoryAndScreen()
        {
            Program.Start();
            QualitySettingData data = App.DataMgr.QualitySettingData;

            // The automatic choice follows memory and screen. Memory 2048 at 2560x1440 gives Good
            // and High; 700 at 3840x2160 gives Fast and Mid; 300 at 1920x1080 gives Fastest and
            // Low_Default.
            Android.Device.SetHardware("Other", 2048, 2560, 1440);
            Assert.Equal(QualityLevel.Good, data.AutoChooseQualityLevel());
            Assert.Equal(PQualityLevel.High, data.AutoChooseMemoryLevel());
            Android.Device.SetHardware("Other", 700, 3840, 2160);
            Assert.Equal(QualityLevel.Fast, data.AutoChooseQualityLevel());
            Assert.Equal(PQualityLevel.Mid, data.AutoChooseMemoryLevel());
            Android.Device.SetHardware("Other", 300, 1920, 1080);
            Assert.Equal(QualityLevel.Fastest, data.AutoChooseQualityLevel());
            Assert.Equal(PQualityLevel.Low_Default, data.AutoChooseMemoryLevel());

            DeviceRenderQualityDetail render = null;
            // Both methods fill a null reference with their default entry, named Slow_Off for
            // render and Low_Default for memory.
            data.SetRenderDefault(ref render);
            Assert.Equal("Slow_Off", render.render_qs_name);
            DeviceMemoryQualityDetail memory = null;
            data.SetMemoryDefault(ref memory);
            Assert.Equal("Low_Default", memory.memory_qs_name);
        }
    }
}
