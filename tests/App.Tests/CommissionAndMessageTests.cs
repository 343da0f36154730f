/*
 * Drives the signed-in app through its commission and message screens and checks the screen dump,
 * the server log and the app's data after each step. Each scenario test builds an AppRun, sends
 * click, type and drag commands through Do, which runs frames until the replies arrive, and reads
 * rows back with Rows and labels with Text. The expected counts and totals come from AppRun.Data,
 * so changing its sizes or formulas changes these numbers. Two tests build
 * UICtrlSearchCommissionDetail and MessageData directly, with no scene.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using E;
using Xunit;

namespace App.Tests
{
    public class CommissionAndMessageTests
    {
        /// <summary>
        /// Scroll view of the commission tab: a drag up fetches the next page, and a drag down
        /// reloads the first page.
        /// </summary>
        private const string List = "UIViewCommissionPanel/ScrollView";
        /// <summary>
        /// Scroll view of the search result screen, which pages the same way as List.
        /// </summary>
        private const string Result = "UIViewSearchCommissionResultDetail/ScrollView";

        /// <summary>
        /// The visible rows of an item view, each as its label texts.
        /// </summary>
        internal static string[] Rows(string screen, string item)
        {
            // Matches each line where the item's path, with or without a #n suffix, is followed by
            // " [button]", and keeps the rest of that line, trimmed. Since . stops at a newline,
            // each row yields only its own label texts: a line ending in UIViewItemCommission#2
            // [button] UserId="2" gives UserId="2". Items shown without [button] are not counted.
            return Regex.Matches(screen, "/" + item + @"(#\d+)? \[button\](.*)").Select(m => m.Groups[2].Value.Trim()).ToArray();
        }

        /// <summary>
        /// The default data gives the agent 25 users, ids 3 to 27, with one commission each, plus
        /// an extra 0.5 commission for user 3.
        /// </summary>
        [Fact]
        public void CommissionListShowsTotalsAndPages()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                string[] rows = Rows(run.Do("click CommisionButton"), "UIViewItemCommission");
                // There are 26 commissions: one per user, with money equal to the id, plus the
                // 0.5, so the total is (3+27)*25/2 + 0.5 = 375.50.
                Assert.Equal("有效交易共26笔 总佣金：375.50元", run.Text("UIViewCommissionPanel/UserMsg"));
                // The first page holds 20 of the 25 users.
                Assert.Equal(20, rows.Length);
                // This view shows one row per user, so u003 sums to 3.00 + 0.50 = 3.50, and its
                // grade 3 % 4 = 3 reads 金牌代理. UserId is the row's position: u003, whose id in the
                // data is 3, gets 1.
                Assert.Equal("UserId=\"1\" UserAccount=\"u003\" Money=\"3.50\" UserGrade=\"金牌代理\"", rows[0]);
                Assert.Contains("UserAccount=\"u022\" Money=\"22.00\"", rows[19]);

                // Dragging up past the end fetches the second page, the last 5 users, so u027
                // becomes row 25 and the dump reports that no page is left.
                string screen = run.Do("drag " + List + " up 100");
                rows = Rows(screen, "UIViewItemCommission");
                Assert.Equal(25, rows.Length);
                Assert.Equal("UserId=\"25\" UserAccount=\"u027\" Money=\"27.00\" UserGrade=\"金牌代理\"", rows[24]);
                Assert.Contains("end state=NoMore", screen);

                // Dragging down reloads the first page, which replaces the 25 rows with 20.
                rows = Rows(run.Do("drag " + List + " down 300"), "UIViewItemCommission");
                Assert.Equal(20, rows.Length);
                Assert.Contains("u003", rows[0]);

                // The reloaded list can get its next page again.
                Assert.Equal(25, Rows(run.Do("drag " + List + " up 100"), "UIViewItemCommission").Length);
            }
            // An account with no commissions: the list shows the empty page.
            using (AppRun run = new AppRun(Regex.Replace(AppRun.Data(), "\"commissions\":\\[.*?\\]", "\"commissions\":[]"), signIn: true))
            {
                // The lazy .*? in the data above stops at the first ], which closes the
                // commissions array because no commission holds a bracket. Every commission is
                // removed, and the users and messages stay.
                string screen = run.Do("click CommisionButton");
                Assert.Equal("有效交易共0笔 总佣金：0.00元", run.Text("UIViewCommissionPanel/UserMsg"));
                Assert.Empty(Rows(screen, "UIViewItemCommission"));
                Assert.Contains(List + " scroll y=100 end", run.Do("drag " + List + " up 100"));
            }
        }

        /// <summary>
        /// With 90 users (ids 3 to 92) there are 91 commissions, totalling (3+92)*90/2 + 0.5 =
        /// 4275.50.
        /// </summary>
        [Fact]
        public void CommissionSearchRepeatsItsCriteria()
        {
            using (AppRun run = new AppRun(AppRun.Data(users: 90), signIn: true))
            {
                // The first BtnSearch opens the search form. The second, clicked while the form is
                // open, sends the search, and the form is gone afterwards.
                run.Do("click CommisionButton", "click BtnSearch", "type ShowType 交易明细");
                string screen = run.Do("click BtnSearch");
                Assert.DoesNotContain("UIViewSearchCommissiomDetail", screen);
                Assert.Equal("有效交易共91笔 总佣金：4275.50元", run.Text("UIViewSearchCommissionResultDetail/UserMsg"));
                string[] rows = Rows(screen, "UIViewItemCommission");
                Assert.Equal(20, rows.Length);
                // 交易明细 gives each commission its own row, so u003 appears twice: first the 0.5
                // commission (id 1), then its 3.00 one.
                Assert.Contains("UserAccount=\"u003\" Money=\"0.50\"", rows[0]);
                Assert.Contains("UserAccount=\"u003\" Money=\"3.00\"", rows[1]);
                // The reload from dragging down still shows detail rows, starting with 0.50, so it
                // reuses the search's criteria.
                rows = Rows(run.Do("drag " + Result + " down 300"), "UIViewItemCommission");
                Assert.Contains("Money=\"0.50\"", rows[0]);

                // 一级代理 is grade 2. The users i in 3 to 92 with i % 4 == 2 are 6, 10, …, 90: 22
                // users, totalling (6+90)*22/2 = 1056, with one summary row each.
                run.Do("click UIViewSearchCommissionResultDetail/BtnReturn", "type UserGrade 一级代理", "type ShowType 交易汇总");
                rows = Rows(run.Do("click BtnSearch"), "UIViewItemCommission");
                Assert.Equal("有效交易共22笔 总佣金：1056.00元", run.Text("UIViewSearchCommissionResultDetail/UserMsg"));
                Assert.Equal(20, rows.Length);
                Assert.Contains("UserAccount=\"u006\" Money=\"6.00\"", rows[0]);
                // The second page adds the last 2 rows, ending at u090. The grade filter holds
                // here and on the reloaded first page below.
                screen = run.Do("drag " + Result + " up 100");
                rows = Rows(screen, "UIViewItemCommission");
                Assert.Equal(22, rows.Length);
                Assert.All(rows, r => Assert.EndsWith("UserGrade=\"一级代理\"", r));
                Assert.Contains("u090", rows[21]);
                Assert.Contains("end state=NoMore", screen);
                rows = Rows(run.Do("drag " + Result + " down 300"), "UIViewItemCommission");
                Assert.Equal(20, rows.Length);
                Assert.All(rows, r => Assert.EndsWith("UserGrade=\"一级代理\"", r));
            }
        }

        /// <summary>
        /// Counts the sbi.action requests in the server log before and after a search with every
        /// field cleared. The counts show that the empty search is refused with a tip and sends
        /// nothing.
        /// </summary>
        [Fact]
        public void CommissionSearchClearEmptyTipAndReturn()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click CommisionButton", "click BtnSearch", "type UserAccount u003", "type StartTime 2020-1-1");
                string screen = run.Do("click BtnClear");
                // BtnClear empties both the typed input and the label fields of the form.
                Assert.Contains("StartTime=\"\" EndTime=\"\" UserGrade=\"\" ShowType=\"\"", screen);
                Assert.Contains("UIViewSearchCommissiomDetail/UserAccount input=\"\"", screen);
                int requests = Regex.Matches(run.ServerLog.ToString(), "sbi.action").Count;
                run.Do("click UIViewSearchCommissiomDetail/BtnSearch");
                Assert.Equal("查询条件不能全部为空", run.Text("TipsLabel"));
                Assert.Equal(requests, Regex.Matches(run.ServerLog.ToString(), "sbi.action").Count);
                // Bg dismisses the tip, then Return closes the form, and the commission list under
                // it still has its 20 rows.
                screen = run.Do("click Bg", "click UIViewSearchCommissiomDetail/BtnReturn");
                Assert.DoesNotContain("UIViewCommonTips", screen);
                Assert.DoesNotContain("UIViewSearchCommissiomDetail", screen);
                Assert.Equal(20, Rows(screen, "UIViewItemCommission").Length);
                // A search with no match opens nothing, and Return leaves no search flag behind.
                run.Do("click BtnSearch", "type UserAccount zzz", "click UIViewSearchCommissiomDetail/BtnSearch", "click UIViewSearchCommissiomDetail/BtnReturn");
                Assert.DoesNotContain("UIViewSearchCommissionResultDetail", run.Do("drag UIViewCommissionPanel/ScrollView down 100"));
            }
        }

        /// <summary>
        /// #2 names the second row, u004, whose grade 4 % 4 = 0 reads 普通用户. Its commission has
        /// daysAgo 4 % 9 = 4 and days 30, so Time runs from 4 days ago to 26 days ahead.
        /// </summary>
        [Fact]
        public void CommissionRowOpensItsDetails()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click CommisionButton");
                string screen = run.Do("click UIViewItemCommission#2");
                string day(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
                Assert.Contains("UIViewUserCommissionDetailsPanel Title=\"佣金详情\" UserAccount=\"u004\" UserName=\"用户4\" UserPhone=\"13900000004\" UserGrade=\"普通用户\" Time=\""
                    + day(-4) + "到" + day(26) + "\" ChargePeople=\"王五\" ChargeMoney=\"4.00\"", screen);
                screen = run.Do("click UIViewUserCommissionDetailsPanel/BtnReturn");
                Assert.DoesNotContain("UIViewUserCommissionDetailsPanel", screen);
                Assert.Contains("UIViewCommissionPanel", screen);
            }
        }

        /// <summary>
        /// UserGrade and ShowType map the form's labels to integer codes: 全部, the empty label and
        /// any unknown label give 5, and every ShowType label except 交易明细 gives 0.
        /// </summary>
        [Fact]
        public void CommissionSearchSendsLabelsAsCodes()
        {
            UICtrlSearchCommissionDetail search = new UICtrlSearchCommissionDetail();
            Assert.Equal(new[] { 5, 0, 1, 2, 3, 5, 5 }, new[] { "全部", "普通用户", "二级代理", "一级代理", "金牌代理", "", "x" }.Select(search.UserGrade));
            Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { "交易汇总", "交易明细", "全部", "" }.Select(search.ShowType));
        }

        /// <summary>
        /// With 34 messages the list fetches pages of 10 and ends up with 15 row objects under
        /// Items, which it reuses as the view scrolls. Placed therefore sees a window of 15 ids
        /// that moves with the drags.
        /// </summary>
        [Fact]
        public void MessagesPageAndRecycleRows()
        {
            using (AppRun run = new AppRun(AppRun.Data(messages: 34), signIn: true))
            {
                const string view = "UIViewMyMessagePanel/ScrollView";
                string[] rows = Rows(run.Do("click MessageButton"), "UIViewMyMessageList");
                Assert.Equal(10, rows.Length);
                Assert.Equal("MessageId=\"1\" MessageTitle=\"消息1\"", rows[0]);
                run.Do("drag " + view + " up 500");
                Assert.Equal(Enumerable.Range(1, 15), Placed(run));
                // One drag fetched the second page, so 20 messages are held even though only 15
                // rows are placed.
                Assert.Equal(20, run.App.MessageData.MyMessageList.Count);

                // Down to the end, up to the top and down again: 15 recycled rows follow the list.
                string screen = null;
                for (int i = 0; i < 6; i++)
                    screen = run.Do("drag " + view + " up 500");
                Assert.Contains("end state=NoMore", screen);
                // Once no page is left, the rows show the last 15 messages, 20 to 34.
                Assert.Equal(Enumerable.Range(20, 15), Placed(run));
                Assert.Equal(15, run.Host.Find(view + "/Items").transform.childCount);
                for (int i = 0; i < 7; i++)
                    run.Do("drag " + view + " down 500");
                Assert.Equal(Enumerable.Range(5, 15), Placed(run));
                for (int i = 0; i < 6; i++)
                    run.Do("drag " + view + " up 500");
                Assert.Equal(Enumerable.Range(20, 15), Placed(run));

                // A pull down reloads the first page; the next page stacks under it.
                screen = run.Do("drag " + view + " down 5000");
                // The long pull reloads down to a single page of 10, and the dump shows the view
                // at the top with more to fetch.
                Assert.Equal(Enumerable.Range(1, 10), Placed(run));
                Assert.Contains(view + " scroll y=0 more", screen);
                run.Do("drag " + view + " up 500");
                Assert.Equal(Enumerable.Range(1, 15), Placed(run));

                // Leaving the tab closes the list: it opens again at the top, with every message
                // held, the last page included.
                for (int i = 0; i < 3; i++)
                    run.Do("drag " + view + " up 500");
                // By now every page has been fetched: 10 + 10 + 10 + 4 = 34.
                Assert.Equal(34, run.App.MessageData.MyMessageList.Count);
                screen = run.Do("click InformationButton", "click MessageButton");
                // Reopened, the view starts at y=0 and, holding every message, reports its end
                // rather than more.
                Assert.Contains(view + " scroll y=0 end", screen);
                Assert.Equal(Enumerable.Range(1, 15), Placed(run));
            }
        }

        /// <summary>
        /// The ids of the message rows shown, in order; each row must stand at its message's place.
        /// </summary>
        private static int[] Placed(AppRun run)
        {
            UnityEngine.Transform items = run.Host.Find("UIViewMyMessagePanel/ScrollView/Items").transform;
            // Inactive children are skipped, because only the active ones show a message.
            UnityEngine.Transform[] shown = Enumerable.Range(0, items.childCount).Select(items.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
            int[] ids = shown.Select(t => int.Parse(t.FindChild("MessageId").GetComponent<UILabel>().text)).ToArray();
            // Rows stand 100 units apart, with message 1 at y=0, so message 20 must sit at y=-1900
            // whatever its child index.
            Assert.Equal(ids.Select(id => -100f * (id - 1)), shown.Select(t => t.localPosition.y));
            // Sorted so that the result does not depend on the children's order under Items.
            return ids.OrderBy(id => id).ToArray();
        }

        /// <summary>
        /// Reset first clears the app's static state left by earlier tests. A page with upOrDown
        /// true replaces the list unless it is empty. A later page merges by mid, so an item whose
        /// id is already held replaces that item in place (2 becomes 2*). Each page's hasmore sets
        /// MyMessageMore.
        /// </summary>
        [Fact]
        public void MessageDataMergesPagesById()
        {
            AppRun.Reset();
            MessageData data = new MessageData();
            data.UpdateMyMessage(Page(true, true, 1, 2));
            data.UpdateMyMessage(Page(false, false, 2, 3));
            Assert.Equal(new[] { "1", "2*", "3*" }, data.MyMessageList.Select(m => m.title));
            Assert.False(data.MyMessageMore);
            data.UpdateMyMessage(Page(true, true)); // an empty page keeps the list, its flag counts
            Assert.Equal(3, data.MyMessageList.Count);
            Assert.True(data.MyMessageMore);
            data.UpdateMyMessage(Page(true, true, 5));
            Assert.Equal("5", data.MyMessageList.Single().title);
        }

        private static PK_SC_GetMyMessageList Page(bool first, bool more, params int[] ids)
        {
            // upOrDown marks a first page. Later pages get a * in their titles, so the test can
            // tell which copy of an id was kept.
            PK_SC_GetMyMessageList msg = new PK_SC_GetMyMessageList { upOrDown = first, hasmore = more };
            foreach (int id in ids)
                msg.list.Add(new IMessageInfo { mid = id, title = id + (first ? string.Empty : "*") });
            return msg;
        }
    }
}
