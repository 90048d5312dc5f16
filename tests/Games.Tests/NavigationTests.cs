/*
 * Walks the launcher's navigation through a started program. It opens header tabs by click and by
 * ClickHeadNavByIndex, then works the tile lists and left columns, paged and filtered lists, and
 * the routing of tiles and column entries by content type. Topic pages and card download, install
 * and play buttons are checked too. Most tests click or gaze at screen paths, then wait with
 * Program.Until for the dump to hold texts that arrive with separate replies. Recorders registered
 * for notification names capture what a click sends, and the last test checks PageView's window
 * arithmetic directly.
 */
using System.Collections.Generic;
using DorvaRo;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Jobs B1–B6: header tabs, channel and market pages, paged lists, tile routing, topics and
    /// card buttons, then the rules they rest on.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// Path prefixes for the persistent header and for the three pages under the view root.
        /// Assertions append child paths to them.
        /// </summary>
        private const string Head = "MainCanvas/PersistentRoot/MainHeadView/";
        private const string Recommand = "MainCanvas/ViewRoot/RecommandView/";
        private const string Channel = "MainCanvas/ViewRoot/HomeVideoView/";
        private const string Market = "MainCanvas/ViewRoot/HomeMarketView/";

        /// <summary>
        /// Runs the command and gives the screen once it holds all of expect, or after half a
        /// second when nothing is expected: a page's parts come with different replies.
        /// </summary>
        private static string Run(Player.Session session, string command, params string[] expect)
        {
            session.Execute(command);
            // The predicate holds once the screen contains every expected string. For an empty
            // expect array, Array.TrueForAll is already true.
            return Program.Until(session, screen => System.Array.TrueForAll(expect, screen.Contains));
        }

        [Fact]
        public void HeaderTabsOpenTheirPagesByClickAndByTheController()
        {
            Player.Session session = Program.Start();
            string screen = Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView");
            Assert.Contains(Channel + "ChannelColumnLeftView", screen);
            // The current tab's button shows _isSelectable=true, and the tab left behind shows
            // false.
            Assert.Contains(Head + "Tab1 | BFButton[Clickable=true _isSelectable=true", screen);

            // From Tab1, index 1 opens Tab2's market page. Index -1 then brings back the channel
            // page.
            App.Notifier.SendNotification("ClickHeadNavByIndex", 1);
            screen = Program.Until(session, text => text.Contains(Market + "MarketNavigationView"));
            Assert.Contains(Market + "MarketNavigationView", screen);
            Assert.Contains(Head + "Tab2 | BFButton[Clickable=true _isSelectable=true", screen);
            Assert.Contains(Head + "Tab1 | BFButton[Clickable=true _isSelectable=false", screen);

            App.Notifier.SendNotification("ClickHeadNavByIndex", -1);
            Assert.Contains(Channel + "ChannelColumnLeftView", Program.Until(session, text => text.Contains(Channel + "ChannelColumnLeftView")));
        }

        [Fact]
        public void AShorterTileListEndingWithMoreHidesTheTilesOfTheLongerOne()
        {
            Player.Session session = Program.Start();
            string tiles = Recommand + "MainDetailsView/NormalRoot/";
            // Waits for the ninth tile, so the long list is fully built before it is replaced.
            Program.Until(session, text => text.Contains(tiles + "Tile8/TitleText"));
            CommonListItemVO[] vos = new CommonListItemVO[3];
            for (int i = 0; i < vos.Length; i++)
            {
                vos[i] = new CommonListItemVO();
                vos[i].title = "片" + i;
                // The first two items get type "1" and the last gets "-1". The last shows as
                // MoreContentItem rather than a tile, so Tile0 and Tile1 stay and Tile2 onward are
                // hidden.
                vos[i].type = i < 2 ? "1" : "-1";
                vos[i].url = new CommonNavItemUrlVO();
                vos[i].url.contents = "1/detail/movie/1001.js";
            }
            UnityEngine.GameObject.Find("MainCanvas").transform.Find("ViewRoot/RecommandView/MainDetailsView").GetComponent<HomeDetailsView>().SetItemsContent(vos);
            string screen = Run(session, "wait 0.1");
            Assert.Contains(tiles + "Tile1/TitleText | text \"片1\"", screen);
            Assert.Contains(Recommand + "MainDetailsView/MoreContentItem", screen);
            Assert.DoesNotContain(tiles + "Tile2", screen);
        }

        [Fact]
        public void RecommendColumnsOpenWhatTheirItemsNameAndBackReturns()
        {
            Player.Session session = Program.Start();
            // Left Btn1 opens ListView with its first category and first item. Back closes it and
            // shows the recommend page again.
            string screen = Run(session, "click " + Recommand + "RecommandLeftView/Btn1", "ListView/ListCategoryView/Btn0/Text | text \"全景视频\"",
                "ListView/ListDetailsView/Item0/ListText | text \"长城日出360°\"");
            Assert.Contains("ListView/ListCategoryView/Btn0/Text | text \"全景视频\"", screen);
            Assert.Contains("ListView/ListDetailsView/Item0/ListText | text \"长城日出360°\"", screen);

            screen = Run(session, "click MainCanvas/BottomView/Common/BackBtnLayout/BackBtn");
            Assert.DoesNotContain("ViewRoot/ListView", screen);
            Assert.Contains(Recommand + "RecommandLeftView/Btn1", screen);

            screen = Run(session, "click " + Recommand + "RecommandRightView/Btn8", "ViewRoot/UserInformationView");
            Assert.Contains("ViewRoot/UserInformationView", screen);
        }

        [Fact]
        public void ALeftEntryWithoutIconShowsItsBackgroundPicture()
        {
            Player.Session session = Program.Start();
            // Waits until the column is built with its own icon, so the later sprite change can be
            // seen.
            Run(session, "wait 0.1", Recommand + "RecommandLeftView/Btn0/icon | sprite necessary");
            CommonNavLeftData entry = new CommonNavLeftData();
            entry.title = "频道";
            entry.type = "9";
            // With an empty icon and a bg name set, the entry's icon image takes the bg sprite.
            entry.icon = "";
            entry.bg = "left_channel";
            UnityEngine.GameObject.Find(Recommand + "RecommandLeftView").GetComponent<RecommandLeftView>().SetItemContent(new CommonNavLeftData[] { entry });
            string screen = Run(session, "wait 0.1", Recommand + "RecommandLeftView/Btn0/icon | sprite left_channel");
            Assert.Contains(Recommand + "RecommandLeftView/Btn0/icon | sprite left_channel", screen);
        }

        [Fact]
        public void WithoutTheMaskTheLeftColumnOpensOnlyAsFarAsItsFourEntriesNeed()
        {
            Player.Session session = Program.Start();
            Run(session, "wait 0.1", Recommand + "RecommandLeftView/Btn3/Text");
            // isMaskOpen is static state, so finally turns it back on for later tests even if the
            // assertion fails. With the mask off, gazing at the background fills the column to
            // 0.3.
            SettingController.isMaskOpen = false;
            try
            {
                session.Execute("gaze " + Recommand + "RecommandLeftView/background");
                session.Execute("wait 0.5");
                Assert.Equal(0.3f, UnityEngine.GameObject.Find(Recommand + "RecommandLeftView").GetComponent<UnityEngine.UI.Image>().fillAmount);
            }
            finally
            {
                SettingController.isMaskOpen = true;
            }
        }

        [Fact]
        public void TheChannelBannerGoesOnSlidingAfterItIsHiddenAndShownAgain()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab1", Channel + "MainDetailsView/BannerRoot/Tile0/Bannar/Bannar2");
            UnityEngine.GameObject strip = UnityEngine.GameObject.Find(Channel + "MainDetailsView/BannerRoot/Tile0/Bannar");
            // Hides the banner strip for a frame, then shows it. An OnSwitch handler set only
            // after it is shown again must fire, which proves the sliding resumed.
            strip.SetActive(false);
            session.Execute("wait 0.1");
            strip.SetActive(true);
            bool switched = false;
            strip.GetComponent<UIBannar>().OnSwitch = index => switched = true;
            Program.WaitFor(session, () => switched);
            Assert.True(switched);
        }

        [Fact]
        public void MarketPageShowsItsLeftColumnTopBarAndCategorySidebar()
        {
            Player.Session session = Program.Start();
            // Waits for the left column, the top bar and the tiles, which arrive separately. The
            // category sidebar only appears after Btn2 is clicked.
            string screen = Run(session, "click " + Head + "Tab2", Market + "ChannelColumnLeftView/Btn2/Text | text \"排行\"",
                Market + "MarketNavigationView/Btn0/Text | text \"游戏\"", Market + "MainDetailsView/NormalRoot");
            Assert.Contains(Market + "ChannelColumnLeftView/Btn2/Text | text \"排行\"", screen);
            Assert.Contains(Market + "ChannelColumnLeftView/Btn0 | BFButton[Clickable=true _isSelectable=true", screen);
            Assert.Contains(Market + "MarketNavigationView/Btn0/Text | text \"游戏\"", screen);
            Assert.Contains(Market + "MainDetailsView/NormalRoot", screen);
            Assert.DoesNotContain(Market + "MarketCategorySeriesView", screen);

            screen = Run(session, "click " + Market + "ChannelColumnLeftView/Btn2", Market + "MarketCategorySeriesView/Btn0/Text | text \"海底世界专题\"");
            Assert.Contains(Market + "MarketCategorySeriesView/Btn0/Text | text \"海底世界专题\"", screen);
        }

        [Fact]
        public void AChannelOrMarketPageWhoseNavIsMissingEmptiesItsLeftColumn()
        {
            Player.Session session = Program.Start();
            // The nav path has no reply, so the channel page sends its left column a reply whose
            // first argument is null.
            Recorder left = new Recorder("CallChannelColumnLeftProxyBack");
            CommonNavLeftData column = new CommonNavLeftData();
            column.type = "9";
            column.subtype = "0";
            column.url = new CommonNavItemUrlVO();
            column.url.contents = "1/page_index/443511.js";
            column.url.nav = "1/nav_block/443599.js";
            App.Notifier.SendNotification("OpenHomeVideoView", column);
            Program.WaitFor(session, () => left.Received.Count > 0);
            Assert.Single(left.Received);
            Assert.Null(left.Arg(0));

            HeadNavItemData market = new HeadNavItemData();
            market.nav_id = "443512";
            market.type = "9";
            market.subtype = "0";
            // The market page reuses the same url, so its left column reply is also null, and the
            // count reaches two.
            market.url = column.url;
            App.Notifier.SendNotification("OpenHomeMarketView", market);
            Program.WaitFor(session, () => left.Received.Count > 1);
            Assert.Equal(2, left.Received.Count);
            Assert.Null(left.Arg(1));
        }

        [Fact]
        public void RankingListPagesWithBadgesOnItsFirstPageOnly()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab2", Market + "ChannelColumnLeftView/Btn2");
            string list = Market + "ListDetailsView/";
            // Left Btn2 shows the ranking list. Its first page has rank badges down to Item5, and
            // the pager has Page0 and Page1 but no Page2.
            string screen = Run(session, "click " + Market + "ChannelColumnLeftView/Btn2", list + "Item0/ListText | text \"太空探险\"",
                list + "Item5/RankImage", list + "PageView/Page1/Text | text \"2\"");
            Assert.Contains(list + "Item0/ListText | text \"太空探险\"", screen);
            Assert.Contains(list + "Item5/RankImage", screen);
            Assert.Contains(list + "PageView/Page1/Text | text \"2\"", screen);
            Assert.DoesNotContain(list + "PageView/Page2", screen);

            // The next page holds only Item0 and Item1, has no badges, and marks Page1 as current.
            screen = Run(session, "click " + list + "PageView/NextBtn", list + "Item1/ListText | text \"虚拟画室\"",
                list + "PageView/Page1 | BFButton[Clickable=true _isSelectable=true");
            Assert.Contains(list + "Item1/ListText | text \"虚拟画室\"", screen);
            Assert.DoesNotContain(list + "Item2", screen);
            Assert.DoesNotContain("RankImage", screen);
            Assert.Contains(list + "PageView/Page1 | BFButton[Clickable=true _isSelectable=true", screen);
        }

        [Fact]
        public void RightFilterNarrowsTheListAndAnotherOptionReplacesTheChoice()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView/Btn1");
            string list = Channel + "ListDetailsView/";
            string screen = Run(session, "click " + Channel + "ChannelColumnLeftView/Btn1", list + "PageView/Page1");
            Assert.Contains(list + "PageView/Page1", screen);

            // Gazing at the filter opens its options. Choosing item0 narrows the list, after which
            // the pager shows no Page0.
            screen = Run(session, "gaze " + list + "RightFilter/Item", list + "RightFilter/Options/item0/Text");
            Assert.Contains(list + "RightFilter/Options/item0/Text | text \"自然\"", screen);
            session.Execute("click " + list + "RightFilter/Options/item0");
            // Also waits for Page0 to disappear, because the old list stays on screen until the
            // filtered reply arrives.
            screen = Program.Until(session, text => text.Contains(list + "Item0/ListText | text \"雪山之巅360°\"") && !text.Contains(list + "PageView/Page0"));
            Assert.Contains(list + "Item0/ListText | text \"雪山之巅360°\"", screen);
            Assert.DoesNotContain("长城日出360°", screen);
            Assert.DoesNotContain(list + "PageView/Page0", screen);

            // Another option replaces the first choice rather than adding to it, so only the list
            // of the second option is shown.
            screen = Run(session, "click " + list + "RightFilter/Options/item1", list + "Item0/ListText | text \"长城日出360°\"");
            Assert.Contains(list + "Item0/ListText | text \"长城日出360°\"", screen);
            Assert.DoesNotContain("雪山之巅360°", screen);
        }

        [Fact]
        public void ChoosingAListAgainShowsItsRightFilterAgain()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView/Btn1");
            Recorder filter = new Recorder("SetRightListFilter");
            string item = Channel + "ListDetailsView/RightFilter/Item/Text | text \"类型\"";
            // Each click on Btn1 must raise the SetRightListFilter count to the loop number and
            // bring the filter label back, so the second pass proves a repeated choice shows it
            // again.
            for (int i = 1; i <= 2; i++)
            {
                session.Execute("click " + Channel + "ChannelColumnLeftView/Btn1");
                session.Execute("gaze none");
                Program.WaitFor(session, () => filter.Received.Count == i);
                Assert.Contains(item, Program.Until(session, screen => screen.Contains(item)));
            }
        }

        [Fact]
        public void APointerClickIsNotFollowedByTheGazeClick()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView/Btn1");
            Recorder recorder = new Recorder("OpenChannelColumnCenterViewByType");
            session.Execute("click " + Channel + "ChannelColumnLeftView/Btn1");
            // Three seconds covers any gaze click that could follow the pointer click, yet only
            // one notification may arrive.
            session.Execute("wait 3");
            Assert.Single(recorder.Received);
        }

        [Fact]
        public void ATileOpensTheDetailOfItsTypeAndOfflineTheNetworkPopup()
        {
            Player.Session session = Program.Start();
            Recorder recorder = new Recorder("OpenOnlineMovieDetailView");
            session.Execute("device network off");
            // Offline, a tile click shows the network popup and sends no detail notification.
            // After the popup is closed and the network restored, the same tile sends exactly one
            // notification carrying its item.
            string screen = Run(session, "click " + Recommand + "MainDetailsView/NormalRoot/Tile0", "当前网络不可用");
            Assert.Contains("当前网络不可用", screen);
            Assert.Empty(recorder.Received);

            Run(session, "click MainCanvas/PopupRoot/ConfirmationView/SingleBtn");
            session.Execute("device network on");
            screen = Run(session, "click " + Recommand + "MainDetailsView/NormalRoot/Tile0", "ViewRoot/OnlineMovieDetailView");
            Assert.Single(recorder.Received);
            Assert.Equal("星际远航", ((CommonListItemVO)recorder.Arg(0)).title);
            Assert.Contains("ViewRoot/OnlineMovieDetailView", screen);
        }

        [Fact]
        public void TopicPageShowsItsHeaderPagesItsListAndMoreOpensTheDescription()
        {
            Player.Session session = Program.Start();
            string topic = "MainCanvas/ViewRoot/TopicListView/";
            string screen = Run(session, "click " + Recommand + "RecommandLeftView/Btn2", topic + "TitleText | text \"海底世界专题\"",
                topic + "List/Item5/Text | text \"海底隧道全景\"");
            Assert.Contains(topic + "TitleText | text \"海底世界专题\"", screen);
            Assert.Contains(topic + "List/Item5/Text | text \"海底隧道全景\"", screen);

            screen = Run(session, "click " + topic + "PageView/Page1", topic + "List/Item1/Text | text \"海洋馆漫游\"");
            Assert.Contains(topic + "List/Item1/Text | text \"海洋馆漫游\"", screen);
            Assert.DoesNotContain(topic + "List/Item2", screen);

            screen = Run(session, "click " + topic + "MoreInfoBtn", "PopupRoot/OnlineDespDetailPopView/ContentText");
            Assert.Contains("PopupRoot/OnlineDespDetailPopView/TitleText | text \"海底世界专题\"", screen);
            Assert.Contains("PopupRoot/OnlineDespDetailPopView/ContentText | text \"跟随镜头潜入深海", screen);
        }

        [Fact]
        public void CardButtonsDownloadAndInstallOrPlayFromATileAndPaidItemsStayLocked()
        {
            // Each run gets a new temporary folder for device storage, so no earlier download
            // exists.
            Player.Session session = Program.Start(() => Android.Device.StorageFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "games-tests-device-" + System.Guid.NewGuid().ToString("N")));
            Recorder recorder = new Recorder("OpenVideoPlayView");
            string tiles = Recommand + "MainDetailsView/NormalRoot/";
            string screen = Program.Until(session, text => text.Contains(tiles + "Tile8/PaymentImageBg/Text | text \"30魔豆\""));
            // Tile8 is paid: its download button is not clickable and it has no open button.
            Assert.Contains(tiles + "Tile8/DownloadController/NormalBtn | BFButton[Clickable=false", screen);
            Assert.DoesNotContain(tiles + "Tile8/DownloadController/OpenBtn", screen);

            session.Execute("click " + tiles + "Tile5/DownloadController/NormalBtn");
            // Moving the gaze away after the download click keeps the gaze from acting on Tile5
            // again.
            session.Execute("gaze MainCanvas/TopStatusView");
            screen = Program.Until(session, text => text.Contains(tiles + "Tile5/DownloadController/InstallBtn"));
            Assert.Contains(tiles + "Tile5/DownloadController/InstallBtn", screen);
            // The game's detail page was never opened, so it has nothing to refresh.
            Assert.DoesNotContain(UnityEngine.Engine.Errors, error => error.Contains("NullReferenceException"));
            // The cards are made again on the way back, from the device's state.
            Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView/Btn1");
            Run(session, "click " + Head + "Tab0", tiles + "Tile5/DownloadController/InstallBtn");
            // The install button only asks first. Cancel leaves the game uninstalled.
            screen = Run(session, "click " + tiles + "Tile5/DownloadController/InstallBtn", "InstallConfirmView/OkBtn");
            Assert.Contains("MainCanvas/PopupRoot/InstallConfirmView/OkBtn", screen);
            Run(session, "click MainCanvas/PopupRoot/InstallConfirmView/CancelBtn");

            // Tile0 is already playable: its open button sends OpenVideoPlayView with the movie
            // page of its title.
            Run(session, "click " + tiles + "Tile0/DownloadController/OpenBtn");
            Assert.Single(recorder.Received);
            Assert.Equal("星际远航", ((DetailMoviePageVO)recorder.Arg(0)).data.title);
        }

        [Fact]
        public void DetailRoutingFollowsTheContentType()
        {
            Player.Session session = Program.Start();
            Recorder recorder = new Recorder("OpenOnlineMovieDetailView", "OpenPanoramaPictureDetailView", "OpenPanoramaRoamDetailView",
                "OpenOnline360MovieDetailView", "OpenLiveDetailView", "OpenGameDetailView", "OpenTopicDetailView");
            // Clicks each of the eight tiles and goes Back after each one. The recorded order
            // gives each tile's route, with tiles 5 and 6 both opening game detail.
            for (int i = 0; i < 8; i++)
            {
                Run(session, "click " + Recommand + "MainDetailsView/NormalRoot/Tile" + i);
                Run(session, "click MainCanvas/BottomView/Common/BackBtnLayout/BackBtn");
            }
            List<string> names = recorder.Received.ConvertAll(n => n.Name);
            Assert.Equal(new List<string> { "OpenOnlineMovieDetailView", "OpenOnline360MovieDetailView", "OpenPanoramaPictureDetailView",
                "OpenPanoramaRoamDetailView", "OpenLiveDetailView", "OpenGameDetailView", "OpenGameDetailView", "OpenTopicDetailView" }, names);
        }

        [Fact]
        public void ColumnEntriesRouteByTypeToTheListTheTilesOrTheTopic()
        {
            Player.Session session = Program.Start();
            Run(session, "click " + Head + "Tab1", Channel + "ChannelColumnLeftView/Btn1");
            // Btn1 shows the list in place of the tiles, Btn0 brings the tiles back, and Btn2
            // opens the topic page.
            session.Execute("click " + Channel + "ChannelColumnLeftView/Btn1");
            string screen = Program.Until(session, text => text.Contains(Channel + "ListDetailsView/Item0") && !text.Contains(Channel + "MainDetailsView"));
            Assert.Contains(Channel + "ListDetailsView/Item0", screen);
            Assert.DoesNotContain(Channel + "MainDetailsView", screen);

            session.Execute("click " + Channel + "ChannelColumnLeftView/Btn0");
            screen = Program.Until(session, text => text.Contains(Channel + "MainDetailsView/BannerRoot") && !text.Contains(Channel + "ListDetailsView"));
            Assert.Contains(Channel + "MainDetailsView/BannerRoot", screen);
            Assert.DoesNotContain(Channel + "ListDetailsView", screen);

            screen = Run(session, "click " + Channel + "ChannelColumnLeftView/Btn2", "ViewRoot/TopicListView/TitleText | text \"海底世界专题\"");
            Assert.Contains("ViewRoot/TopicListView/TitleText | text \"海底世界专题\"", screen);
        }

        [Fact]
        public void PagerWindowKeepsTheCurrentPageInTheMiddleWithinThePages()
        {
            // The arguments are the current page, the page count and the window size. The first
            // page is current minus 2, kept between 1 and count - window + 1, with 1 winning when
            // the bounds cross: 4 gives 2, 9 of 9 gives 5, and 2 of 3 gives 1.
            Assert.Equal(1, PageView.FirstPageOfWindow(1, 9, 5));
            Assert.Equal(1, PageView.FirstPageOfWindow(3, 9, 5));
            Assert.Equal(2, PageView.FirstPageOfWindow(4, 9, 5));
            Assert.Equal(5, PageView.FirstPageOfWindow(7, 9, 5));
            Assert.Equal(5, PageView.FirstPageOfWindow(9, 9, 5));
            Assert.Equal(1, PageView.FirstPageOfWindow(2, 3, 5));
        }
    }
}
