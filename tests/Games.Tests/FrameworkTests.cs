/*
 * Checks the core plumbing of a started program. App.Notifier should deliver a notification only
 * to actions that list its name, with its data and callback. The UI manager's view stack should
 * hide the view below an opened view and restore it, with its bound requests, when the top view
 * closes. A stack built from a device hierarchy should step back to its earlier level. A
 * confirmation popup should report the button pressed. Each test starts the program anew, drives
 * it through a Player session and reads the screen dump until the expected text appears.
 */
using System.Collections.Generic;
using DorvaRo;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// The rules the start rests on: notification routing and the view stack with Back.
    /// </summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Registered action that keeps every notification it gets in arrival order. When a
        /// notification carries a callback, it calls it with the notification's name, so a test can
        /// see that both data and callback got through.
        /// </summary>
        private class RecordingAction : BaseViewAction
        {
            public List<NotificationData> Received = new List<NotificationData>();

            public override void HandleNotification(NotificationData notification)
            {
                Received.Add(notification);
                if (notification.Callback != null)
                {
                    notification.Callback(notification.Name);
                }
            }

            /// <summary>
            /// Only these two names reach this action, so a send under any other name is not
            /// recorded.
            /// </summary>
            public override List<string> ListNotificationString()
            {
                return new List<string> { "TestFirst", "TestSecond" };
            }
        }

        [Fact]
        public void NotificationsReachTheActionsThatListThemWithTheirArgumentsAndCallback()
        {
            Program.Start();
            RecordingAction action = new RecordingAction();
            App.Notifier.RegisterAction(action);
            object answer = null;

            // Four sends, of which the last uses a name no action lists. Three are recorded: the
            // first with no data, the second with two arguments, the third with a callback.
            App.Notifier.SendNotification("TestFirst");
            App.Notifier.SendNotification("TestSecond", "a", 2);
            // The callback is called with the notification's name, so answer becomes "TestFirst".
            App.Notifier.SendNotification("TestFirst", null, (object obj) => { answer = obj; });
            App.Notifier.SendNotification("NobodyListens", 1);

            Assert.Equal(3, action.Received.Count);
            Assert.Null(action.Received[0].Data);
            Assert.True(action.Received[0].IsDataNullOrEmpty());
            // Extra arguments to SendNotification arrive as one object array in the order they
            // were passed.
            Assert.Equal(new object[] { "a", 2 }, (object[])action.Received[1].Data);
            Assert.Equal("TestFirst", answer);
        }

        [Fact]
        public void BackShowsTheViewBelowAndSendsItsBoundRequestsAgain()
        {
            Player.Session session = Program.Start();
            ViewInfo home = App.UIMgr.GetTopStackView();
            RecordingAction action = new RecordingAction();
            App.Notifier.RegisterAction(action);
            // Binds a request named "TestSecond" to the home view with "x" as its data. When home
            // comes back on top, the request is sent again, and the recording action sees it as
            // its first notification.
            home.SetBindRequestData("x", "TestSecond", false, false);

            ViewInfo second = App.UIMgr.OpenView("RecommandView");
            // The wait lets the opening run over frames before the test checks that home's panel
            // was deactivated.
            session.Execute("wait 0.2");
            Assert.False(home.viewPanel.activeSelf);
            Assert.Same(second, App.UIMgr.GetTopStackView());

            // Closing the top view destroys its panel, so second.viewPanel reads null afterwards,
            // and home becomes the top of the stack again.
            App.UIMgr.CloseView();
            string screen = Program.Until(session, text => text.Contains("TitleText | text \"星际远航\""));

            Assert.Same(home, App.UIMgr.GetTopStackView());
            Assert.True(home.viewPanel.activeSelf);
            Assert.Null(second.viewPanel);
            Assert.Equal("x", ((object[])action.Received[0].Data)[0]);
            Assert.Contains("星际远航", screen);
        }

        [Fact]
        public void BackFromALaunchedPageOpensTheEarlierLevelOfTheHierarchy()
        {
            // The hook runs before start and gives the device a hierarchy of two levels as JSON.
            // The program opens on the last level and reaches the first only through Back.
            Player.Session session = Program.Start(() => Android.Device.SetHierarchy(
                "[" + Level("443510") + "," + Level("443512") + "]"));
            Assert.Contains("极速赛车", Program.Until(session, text => text.Contains("极速赛车")));

            App.UIMgr.CloseView();

            string screen = Program.Until(session, text => text.Contains("TitleText | text \"星际远航\""));
            Assert.Contains("星际远航", screen);
            Assert.DoesNotContain("极速赛车", screen);
        }

        [Fact]
        public void APopupAnswersWithTheButtonPressedAndCloses()
        {
            Player.Session session = Program.Start();
            List<BasePopupView.CALLBACK_BUTTON> answers = new List<BasePopupView.CALLBACK_BUTTON>();
            App.UIMgr.ShowConfirmationOkCancel("提示", "删除吗", false, BasePopupView.PopupView_Type.OK_CANCEL, string.Empty, string.Empty,
                (BasePopupView.CALLBACK_BUTTON button, object obj) => answers.Add(button));
            Assert.True(App.UIMgr.HasPopupOpen);

            // One click on the cancel button both calls the callback with CANCEL and closes the
            // popup, so HasPopupOpen turns false.
            session.Execute("click MainCanvas/PopupRoot/ConfirmationView/CancelBtn");

            Assert.Equal(new[] { BasePopupView.CALLBACK_BUTTON.CANCEL }, answers);
            Assert.False(App.UIMgr.HasPopupOpen);
        }

        /// <summary>
        /// Builds one hierarchy level as a JSON object. The nav id is used as currentNavId and
        /// inside both the contents and nav paths, while type "9" and subType "27" are fixed.
        /// </summary>
        private static string Level(string navId)
        {
            return "{\"type\":\"9\",\"subType\":\"27\",\"currentNavId\":\"" + navId + "\"," +
                "\"landscapeUrlBean\":{\"contents\":\"1/page_index/" + navId + ".js\",\"nav\":\"1/nav_block/" + navId + ".js\"}}";
        }
    }
}
