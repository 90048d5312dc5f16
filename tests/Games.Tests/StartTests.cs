/*
 * Starts the program through Program.Start, in some tests after setting device values such as
 * network, joystick, control mode or a launch hierarchy, then checks the screen text for the views
 * that start should show. Each screen line reads as an object path, a bar and its state, so the
 * asserts match such lines. The last test quits a session and starts another on the same data
 * folder to check what the first run left stored.
 */
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs A1–A3: the start, the launch redirect and the offline start.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheHeaderTabsAndTheRecommendTiles()
        {
            Player.Session session = Program.Start();
            // The predicate waits for both recommend tiles as well as the shop tab, so the header
            // and tile asserts below never run against a half-built screen.
            string screen = Program.Until(session, text => text.Contains("Tab2/Text | text \"商城\"")
                && text.Contains("TitleText | text \"星际远航\"") && text.Contains("TitleText | text \"极限滑雪360°\""));
            foreach (string tab in new[] { "推荐", "频道", "商城", "本地" })
            {
                Assert.Contains(tab, screen);
            }
            Assert.Contains("星际远航", screen);
            Assert.Contains("极限滑雪360°", screen);
            Assert.Contains("未登录", screen);
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void TheBackButtonHiddenWhileTheBottomBarIsHiddenStaysHidden()
        {
            Player.Session session = Program.Start();
            UnityEngine.GameObject bottom = UnityEngine.GameObject.Find("MainCanvas").transform.Find("BottomView").gameObject;
            bottom.SetActive(false);
            // The back-button state is sent while the bottom bar is inactive, and turning the bar
            // back on afterwards must not bring the hidden button back.
            App.Notifier.SendNotification("BindBackButtonState", false);
            bottom.SetActive(true);
            string screen = session.Execute("screen");
            Assert.Contains("BottomView/Common/PersonBtnLayout/PersonBtn", screen);
            Assert.DoesNotContain("BottomView/Common/BackBtnLayout/BackBtn", screen);
            // With only the person button left, the Common row is expected at a width of 460.
            Assert.Equal(460f, bottom.transform.Find("Common").GetComponent<UnityEngine.RectTransform>().sizeDelta.x);
        }

        [Fact]
        public void AHierarchyFromTheDeviceOpensThatPage()
        {
            // The hierarchy points at nav id 443512 with its own index and block scripts, so start
            // opens that page instead of the recommend page.
            Player.Session session = Program.Start(() => Android.Device.Set("hierarchy",
                "[{\"type\":\"9\",\"subType\":\"27\",\"currentNavId\":\"443512\"," +
                "\"headData\":{\"currentNavId\":\"443512\",\"headUrl\":\"1/nav-index.js\"}," +
                "\"landscapeUrlBean\":{\"contents\":\"1/page_index/443512.js\",\"nav\":\"1/nav_block/443512.js\"}}]"));
            string screen = Program.Until(session, text => text.Contains("极速赛车"));
            Assert.Contains("极速赛车", screen);
            Assert.DoesNotContain("星际远航", screen);
        }

        [Fact]
        public void OfflineStartShowsTheNetworkPopupAndOkClosesIt()
        {
            Player.Session session = Program.Start(() => Android.Device.Set("network", "off"));
            // Waiting for the local button line as well means the local page has finished building
            // before its state is asserted.
            string screen = Program.Until(session, text => text.Contains("当前网络不可用")
                && text.Contains("ViewRoot/HomeLocalView/LeftView/LocalBtn | BFButton[Clickable=true _isSelectable=true"));
            Assert.Contains("当前网络不可用", screen);
            Assert.Contains("MainHeadView/Tab3 | BFButton[Clickable=true _isSelectable=true", screen);
            Assert.DoesNotContain("ViewRoot/RecommandView", screen);
            Assert.Contains("ViewRoot/HomeLocalView/LeftView/LocalBtn | BFButton[Clickable=true _isSelectable=true", screen);
            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/SingleBtn");
            // The short wait gives the popup time to close before the screen is read again.
            session.Execute("wait 0.2");
            Assert.DoesNotContain("当前网络不可用", session.Execute("screen"));
        }

        [Fact]
        public void WithAControllerTheHintComesFirstAndTheNetworkCheckAfterIt()
        {
            Player.Session session = Program.Start(() =>
            {
                Android.Device.Set("joystick", "on");
                Android.Device.Set("network", "off");
            });
            // The controller hint must appear first, and the network popup must stay off screen
            // until the hint is dismissed.
            string screen = Program.Until(session, text => text.Contains("当头控小圆点对准目标对象时"));
            Assert.Contains("当头控小圆点对准目标对象时", screen);
            Assert.DoesNotContain("当前网络不可用", screen);

            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/SingleBtn");

            screen = Program.Until(session, text => text.Contains("当前网络不可用"));
            Assert.DoesNotContain("当头控小圆点对准目标对象时", screen);
            Assert.Contains("当前网络不可用", screen);
        }

        [Fact]
        public void InControllerOnlyModeTheNetworkCheckFollowsAtOnceWhenTheReminderWasShownBefore()
        {
            Player.Session session = Program.Start(() =>
            {
                Android.Device.Set("controlmode", "1");
                Android.Device.Set("joystick", "on");
                Android.Device.Set("network", "off");
            });
            Program.Until(session, text => text.Contains("OnlyHandleControlRemindView"));
            // The data root is taken before Quit and passed to the new session, so the second
            // start sees what the first stored after the reminder showed.
            string dataRoot = System.IO.Path.GetDirectoryName(UnityEngine.Application.persistentDataPath);
            session.Quit();

            session = Player.Session.Start(dataRoot);
            string screen = Program.Until(session, text => text.Contains("当前网络不可用"));
            Assert.DoesNotContain("OnlyHandleControlRemindView", screen);
            Assert.Contains("当前网络不可用", screen);
        }
    }
}
