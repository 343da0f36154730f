/*
 * Runs the app, signed in or not, through its profile, settings, log-out, web page and input
 * paths, and tests the messaging and tip plumbing those screens use. Most tests drive an AppRun
 * with commands and read the screen dump, the labels, and the server's log and proposals. The rest
 * call InputManager, GUIManager, GUIFrontUIManager and Messenger directly, adding Messenger
 * listeners to observe broadcasts. Expected values come from AppRun.Data and from the edits made
 * to its text here.
 */
using System;
using System.Collections.Generic;
using E;
using Xunit;

namespace App.Tests
{
    public class InformationAndInputTests
    {
        /// <summary>
        /// Users 3 to 9 have grades 3, 0, 1, 2, 3, 0, 1. OneGrade counts the one user with grade 2
        /// (id 6), TwoGrade counts the two with grade 1 (ids 5 and 9), and MyOtherUserNum counts
        /// all 7. The agent's reviewed flag reads 已审核.
        /// </summary>
        [Fact]
        public void MyInformationShowsTheProfile()
        {
            using (AppRun run = new AppRun(AppRun.Data(users: 7), signIn: true))
            {
                Assert.Contains("UIViewUserInformationPanel Title=\"我的信息\" UserAccount=\"agent\" UserName=\"张三\" UserPhone=\"13800000001\" UserGrade=\"金牌代理\""
                    + " AccAccount=\"\" Reviewed=\"已审核\" MyOtherUserNum=\"7\" OneGrade=\"1\" TwoGrade=\"2\"", run.Do("click InformationButton"));
            }
        }

        [Fact]
        public void SettingsAboutAndProposal()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                string screen = run.Do("click InformationButton", "click BtnSet");
                Assert.Contains("UIViewSetPanel Title=\"设置\"", screen);
                Assert.DoesNotContain("UIViewUserInformationPanel", screen);
                Assert.Contains("UIViewAboutPanel Title=\"关于\"", run.Do("click BtnAbout"));
                screen = run.Do("click UIViewAboutPanel/BtnReturn");
                Assert.Contains("UIViewSetPanel", screen);
                Assert.DoesNotContain("UIViewAboutPanel", screen);

                // Submitting with nothing typed shows a tip, and the Equal on Proposals below
                // shows that this attempt sent nothing.
                run.Do("click BtnProposal", "click BtnSubmit");
                Assert.Equal("输入内容不能为空", run.Text("TipsLabel"));
                // Bg dismisses the tip before the text is typed and sent, and the input is emptied
                // after sending.
                screen = run.Do("click Bg", "type Submit 希望增加导出", "click BtnSubmit");
                Assert.Equal(new[] { "希望增加导出" }, run.Server.Proposals);
                Assert.Contains("UIViewProposalPanel/Submit input=\"\"", screen);
                // Each Return closes its own panel and leaves the one beneath it on screen.
                screen = run.Do("click UIViewProposalPanel/BtnReturn", "click UIViewSetPanel/BtnReturn");
                Assert.Contains("UIViewUserInformationPanel", screen);
                Assert.DoesNotContain("UIViewSetPanel", screen);
                Assert.DoesNotContain("UIViewProposalPanel", screen);

                // A text with the characters the request's fields are split on arrives whole.
                run.Do("click BtnSet", "click BtnProposal", "type Submit 1+1=2? a&b", "click BtnSubmit");
                Assert.Contains("1+1=2? a&b", run.Server.Proposals);
            }
        }

        /// <summary>
        /// The second account's data is spliced into Data's text. The first Replace appends two
        /// users to the users array and puts commission 300 first in the commissions array. "]}"
        /// occurs only at the end of Data's text, so the second Replace adds message 99 to the
        /// messages array.
        /// </summary>
        [Fact]
        public void LogOutAndSignInAgain()
        {
            // A second account "boss" of team demo with one user of its own, created today, its
            // commission and its message.
            string data = AppRun.Data().Replace("],\"commissions\":[", ",{\"id\":200,\"team\":\"demo\",\"account\":\"boss\",\"password\":\"654321\",\"daysAgo\":90},"
                + "{\"id\":201,\"account\":\"b201\",\"parent\":200,\"daysAgo\":0}],\"commissions\":[{\"id\":300,\"owner\":200,\"user\":201,\"daysAgo\":0,\"days\":1,\"money\":7},")
                .Replace("]}", ",{\"id\":99,\"owner\":200,\"title\":\"老板\",\"content\":\"\"}]}");
            using (AppRun run = new AppRun(data, signIn: true))
            {
                run.Do("click ManageButton", "click CommisionButton", "click MessageButton", "click UserButton");
                // This 5 matches the agent's users created today: those with i % 5 == 0, namely 5,
                // 10, 15, 20 and 25.
                Assert.Equal("5", run.Text("Chart/Point7/Value"));
                // Screens left open: a user search, its result and a user's details; a typed commission search.
                run.Do("click ManageButton", "click UIViewOtherUserPanel/BtnSearch", "type UIViewSearchUserDetailsPanel/UserAccount u0",
                    "click UIViewSearchUserDetailsPanel/BtnSearch");
                run.Do("click UIViewSearchDetailsResultPanel/ScrollView/Items/UIViewItemOtherUserList#2");
                run.Do("click CommisionButton", "click UIViewCommissionPanel/BtnSearch", "type UIViewSearchCommissiomDetail/UserAccount u0");
                // Logging out from settings shows the login screen, removes the tabs and settings,
                // and sends exit.action to the server.
                string screen = run.Do("click InformationButton", "click BtnSet", "click BtnLogout");
                Assert.Contains("UIViewLogin/BtnLogin [button]", screen);
                Assert.DoesNotContain("UIViewMainTag", screen);
                Assert.DoesNotContain("UIViewSetPanel", screen);
                Assert.Contains("exit.action", run.ServerLog.ToString());

                // The other account sees its own data on every tab, from the first page.
                int charts = run.ServerLog.ToString().Split("cis.action").Length;
                // The cis.action count taken before signing in shows that the chart is fetched
                // again for the new account. Point7 then reads 1, boss's one user created today.
                screen = run.Do("type Team demo", "type User boss", "type Password 654321", "click BtnLogin");
                Assert.DoesNotContain("UIViewLogin", screen);
                Assert.Contains("UIViewMainTag/UserButton [disabled]", screen);
                Assert.Contains("UIViewMainTag/InformationButton [button]", screen);
                Assert.True(run.ServerLog.ToString().Split("cis.action").Length > charts);
                Assert.Equal("1", run.Text("Chart/Point7/Value"));
                // The screens the agent left open are gone, the search flag is reset and both
                // search forms open empty. Boss has one user, one 7.00 commission and only message
                // 99.
                screen = run.Do("click ManageButton");
                Assert.Contains("UIViewOtherUserPanel Title=\"用户管理\" MyUserNum=\"共有用户1人", screen);
                Assert.DoesNotContain("UIViewUserDetailsPanel", screen);
                Assert.DoesNotContain("UIViewManageManager/UIViewSearch", screen);
                Assert.False(ManageManager.Instance.IsSearch);
                Assert.Contains("UIViewSearchUserDetailsPanel/UserAccount input=\"\"", run.Do("click UIViewOtherUserPanel/BtnSearch"));
                screen = run.Do("click CommisionButton");
                Assert.Contains("UIViewCommissionPanel Title=\"佣金管理\" UserMsg=\"有效交易共1笔 总佣金：7.00元\"", screen);
                Assert.Contains("UIViewSearchCommissiomDetail/UserAccount input=\"\"", run.Do("click UIViewCommissionPanel/BtnSearch"));
                Assert.Equal(new[] { "MessageId=\"99\" MessageTitle=\"老板\"" }, CommissionAndMessageTests.Rows(run.Do("click MessageButton"), "UIViewMyMessageList"));
                Assert.Contains("UserAccount=\"boss\"", run.Do("click InformationButton"));
            }
        }

        [Fact]
        public void WebPageTakesPageMessages()
        {
            using (AppRun run = new AppRun())
            {
                string url = "http://" + run.Address + "page.html";
                string screen = run.Do("open " + url);
                Assert.Contains("UIViewUniWebView web url=" + url + " shown page=", screen);
                Assert.Contains("<title>帮助</title>", run.Host.WebView().Page);
                run.Do("page uniwebview://title?t=Hi");
                Assert.Equal("Hi", run.Text("TitleLabel"));

                screen = run.Do("page uniwebview://tips?msg=Hi");
                Assert.Equal("Hi", run.Text("TipsLabel"));
                // While the tip is up the page is hidden, and Bg shows it again.
                Assert.Contains(url + " hidden", screen);
                screen = run.Do("click Bg");
                Assert.Contains(url + " shown", screen);
                Assert.DoesNotContain("UIViewCommonTips", screen);
                // msg is still read when another field follows it. This time the Bg click leaves
                // no web view on screen.
                run.Do("page uniwebview://tips?msg=Bye&x=1");
                Assert.Equal("Bye", run.Text("TipsLabel"));
                Assert.DoesNotContain("UIViewUniWebView", run.Do("click Bg"));

                foreach (string message in new[] { "closeWeb", "return" })
                {
                    run.Do("open " + url);
                    // A title set earlier does not carry over to a new open.
                    Assert.Equal(string.Empty, run.Text("TitleLabel"));
                    Assert.DoesNotContain("UIViewUniWebView", run.Do("page uniwebview://" + message));
                }
            }
        }

        /// <summary>
        /// A second page is loaded into the open view by setting url and calling Load. The first
        /// back or left swipe returns to page.html, and the second closes the view.
        /// </summary>
        [Fact]
        public void WebPageBackAndSwipeGoBackThenClose()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                string url = "http://" + run.Address + "page.html";
                foreach (string input in new[] { "back", "swipe left" })
                {
                    run.Do("open " + url);
                    UniWebView web = run.Host.WebView();
                    web.url = "http://" + run.Address + "config.eph";
                    web.Load();
                    Assert.Contains("web url=" + url + " shown page=", run.Do(input));
                    Assert.DoesNotContain("UIViewUniWebView", run.Do(input));
                }
            }
        }

        /// <summary>
        /// At first the login screen is in front, so back and both swipes go to it and nothing is
        /// broadcast. Once it is closed, each input broadcasts its own event once, in order.
        /// </summary>
        [Fact]
        public void BackAndSwipesGoToTheFrontScreenElseBroadcast()
        {
            using (AppRun run = new AppRun())
            {
                string[] events = { "AndroidReturnEvent", "SwipeLeftEvent", "SwipeRightEvent" };
                List<string> heard = new List<string>();
                foreach (string name in events)
                    Messenger.AddListener(name, () => heard.Add(name));
                Action all = () =>
                {
                    run.Do("back");
                    InputManager.Instance.SwipeLeftEvent();
                    InputManager.Instance.SwipeRightEvent();
                };
                all();
                Assert.Empty(heard);
                // Do with no commands only runs frames and returns the dump, which here shows that
                // the login screen survived the inputs.
                Assert.Contains("UIViewLogin", run.Do());
                GUIFrontUIManager.Instance.CloseUI<UICtrlLogin>();
                all();
                Assert.Equal(events, heard);
            }
        }

        /// <summary>
        /// A second OpenUI of the same background neither broadcasts again nor needs a second
        /// close. One CloseUI, once frames have run, clears HasActiveInstance, broadcasts false and
        /// destroys the sprite's object.
        /// </summary>
        [Fact]
        public void GroupBackgroundCountsAndBroadcasts()
        {
            using (AppRun run = new AppRun())
            {
                List<bool> heard = new List<bool>();
                Messenger<bool>.AddListener("OnGroupColliderBgStateChange", heard.Add);
                UICtrlGroupColliderBg bg = GUIManager.Instance.OpenUI<UICtrlGroupColliderBg>();
                GUIManager.Instance.OpenUI<UICtrlGroupColliderBg>();
                Assert.True(UICtrlGroupColliderBg.HasActiveInstance);
                Assert.Equal(new[] { true }, heard);
                UISprite sprite = run.Host.Find("UIViewGroupColliderBg/ColliderBg").GetComponent<UISprite>();
                // SetAlpha(0) comes out as 0.1, while 0.5 is kept as given.
                bg.SetAlpha(0f);
                Assert.Equal(0.1f, sprite.alpha);
                bg.SetAlpha(0.5f);
                Assert.Equal(0.5f, sprite.alpha);

                GUIManager.Instance.CloseUI<UICtrlGroupColliderBg>();
                run.Do();
                Assert.False(UICtrlGroupColliderBg.HasActiveInstance);
                Assert.Equal(new[] { true, false }, heard);
                Assert.True(sprite.gameObject == null);
                Assert.Null(GUIManager.Instance.GetUI<UICtrlGroupColliderBg>());
            }
        }

        [Fact]
        public void MessengerRefusesOtherArgumentTypes()
        {
            // Reset empties the listener table before Picked is registered, since no AppRun is
            // built here.
            AppRun.Reset();
            int got = 0;
            Messenger<int>.AddListener("Picked", x => got = x);
            // An event bound to an int listener refuses a string broadcast, a no-argument
            // broadcast and a no-argument listener, each with a message that names the event.
            Assert.Contains("Picked", Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("Picked", "a")).Message);
            Assert.Contains("Picked", Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("Picked")).Message);
            Assert.Contains("Picked", Assert.Throws<InvalidOperationException>(() => Messenger.AddListener("Picked", () => { })).Message);
            Messenger<int>.Broadcast("Picked", 7);
            Assert.Equal(7, got);
            // An event with no listener is broadcast without error unless RequireListener is
            // passed.
            Messenger.Broadcast("Nobody");
            Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("Nobody", MessengerMode.RequireListener));
        }
    }
}
