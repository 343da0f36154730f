/*
 * Drives the app through AppRun's command player and checks three things: the screen text it
 * returns, the server log, and the ManageData objects behind the tabs. The areas covered are
 * sign-in, tips, the home chart, the tab bar, the manage tab's user list, its search and calendar,
 * and user details. Each test builds its own AppRun, sometimes from an edited or resized data set,
 * and disposes of it when the using block ends. Commands given to Do run in order and return one
 * line per element, giving its path, flags and fields. Rows, Accounts and Day build or extract the
 * lists the assertions compare.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Sign-in, tips, the home dashboard, the tab bar, the user list, search, calendar
    /// and details, driven through the player against AppRun.Data (users 3.. of the agent).
    /// </summary>
    public class UserScreensTests
    {
        /// <summary>
        /// Path prefix of the search form, so a field is addressed as this prefix plus its name in
        /// type and click commands.
        /// </summary>
        private const string Search = "UIViewSearchUserDetailsPanel/";
        /// <summary>
        /// Path prefix of the panel that lists a search's results; Rows also uses it to pick that
        /// panel's rows.
        /// </summary>
        private const string Result = "UIViewSearchDetailsResultPanel/";

        [Fact]
        public void SignInOpensTheUserTab()
        {
            // The password holds the characters that split or change a form's fields.
            using (AppRun run = new AppRun(AppRun.Data().Replace("\"123456\",\"name\"", "\"1&2=3+4 %?\",\"name\"")))
            {
                // After a good sign-in the login view is gone and the user tab is the active one:
                // its button is disabled and its sprite carries the suffix 2.
                string screen = run.Do("type Team demo", "type User agent", "type Password 1&2=3+4 %?", "click BtnLogin");
                Assert.DoesNotContain("UIViewLogin", screen);
                Assert.Contains("UIViewMainTag/UserButton [disabled]", screen);
                Assert.Contains("UIViewMainTag/UserButton/UserSprite sprite=zhuye2", screen);
                Assert.Contains("UIViewUserManager/UIViewIndexPanel", screen);
            }
        }

        [Fact]
        public void SignInErrorsShowTipsAndKeepTheLoginScreen()
        {
            using (AppRun run = new AppRun())
            {
                // Each entry leaves exactly one of team, user and password empty; every case must
                // give the same tip.
                foreach (string[] f in new[] { new[] { "", "agent", "1" }, new[] { "demo", "", "1" }, new[] { "demo", "agent", "" } })
                {
                    run.Do("type Team " + f[0], "type User " + f[1], "type Password " + f[2], "click BtnLogin");
                    Assert.Equal("输入内容不能为空", run.Text("TipsLabel"));
                    // Clicking the tip's background closes it before the next attempt.
                    run.Do("click Bg");
                }
                // An empty field is rejected before any login request reaches the server.
                Assert.DoesNotContain("login.action", run.ServerLog.ToString());
                run.Do("type Team demo", "type User agent", "type Password 654321", "click BtnLogin");
                Assert.Equal("账号或密码错误", run.Text("TipsLabel"));
                // The wrong password case passes a full request to the server; the account frozen
                // is then tried with the right password and gets its own tip.
                string screen = run.Do("click Bg", "type User frozen", "type Password 123456", "click BtnLogin");
                Assert.Equal("账号冻结", run.Text("TipsLabel"));
                Assert.Contains("UIViewLogin/BtnLogin [button]", screen);
                Assert.DoesNotContain("UIViewMainTag", screen);
            }
        }

        [Fact]
        public void TipShowsOverEverythingAndClosesOnClick()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                E.UITipsManager.Instance.ShowMsg("第一条");
                string screen = run.Do();
                // Carriage returns are dropped and the tail trimmed so the check works on either
                // line ending; the tip must be the very last element drawn.
                Assert.EndsWith("UIViewCommonTips TipsLabel=\"第一条\"\nUIViewCommonTips/Bg [button]", screen.Replace("\r", "").TrimEnd());
                E.UITipsManager.Instance.ShowMsg("第二条");
                screen = run.Do();
                Assert.Contains("UIViewCommonTips TipsLabel=\"第二条\"", screen);
                // A second message replaces the text of the open tip instead of stacking a second
                // one.
                Assert.Single(Regex.Matches(screen, "UIViewCommonTips TipsLabel"));
                screen = run.Do("click Bg");
                Assert.DoesNotContain("UIViewCommonTips", screen);
                E.UICtrlCommonTips tip = E.GUIManager.Instance.GetUI<E.UICtrlCommonTips>();
                Assert.False(tip.IsOpen);
                // Closing the tip also clears its label, so an old message cannot show on the next
                // open.
                Assert.Equal("", tip.UITrans.Find("TipsLabel").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void HomeDashboardChartsTheDailyCounts()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                // Users 3..27 were created i%5 days ago: 5 a day for the last 5 days, none before.
                int[] counts = Enumerable.Range(0, 7).Select(d => Enumerable.Range(3, 25).Count(i => i % 5 == 6 - d)).ToArray();
                // Point 1 is six days ago and point 7 is today; e.g. d=2 picks i%5==4, that is
                // users 4, 9, 14, 19 and 24.
                Assert.Equal(new[] { 0, 0, 5, 5, 5, 5, 5 }, counts);
                string screen = run.Do();
                // The axis labels are the top value times 1/4, 2/4, 3/4 and 1, cut to whole
                // numbers: for a top of 5 that gives 1.25, 2.5, 3.75 and 5, shown as 1, 2, 3 and
                // 5.
                Assert.Equal(new[] { "1", "2", "3", "5" }, Enumerable.Range(1, 4).Select(i => run.Text("Chart/Axis" + i)));
                // Full height is 280 for the axis top of 5, so each count lifts a point by 56: 5
                // counts stand at 280.
                float scale = 5 / 280f;
                for (int i = 0; i < 7; i++)
                {
                    Assert.Equal(counts[i].ToString(), run.Text("Chart/Point" + (i + 1) + "/Value"));
                    Assert.Equal(counts[i] / scale, run.Host.Find("Chart/Point" + (i + 1)).transform.localPosition.y, 2);
                    // The seventh point has no line after it and its time label is not checked.
                    if (i == 6)
                        break;
                    // Time labels run from six days ago to yesterday, as month-day with two digits
                    // each.
                    Assert.Equal(DateTime.Today.AddDays(i - 6).ToString("MM-dd", CultureInfo.InvariantCulture), run.Text("Chart/Time" + (i + 1)));
                    GameObject line = run.Host.Find("Chart/Line" + (i + 1));
                    // Rise is the height difference to the next point; from point 2 (0) to point 3
                    // (5) it is -280.
                    float rise = (counts[i] - counts[i + 1]) / scale;
                    Assert.Equal(counts[i] / scale, line.transform.localPosition.y, 2);
                    // For that rise the width is sqrt(78400 + 6400) + 1 = 292.2, rounded to 292;
                    // between equal counts it is sqrt(6400) + 1 = 81.
                    Assert.Equal(Mathf.RoundToInt(Mathf.Sqrt(rise * rise + 6400f) + 1), line.GetComponent<UISprite>().width);
                }
                // The picture's host never answers: it stays hidden and the tab works on.
                Assert.DoesNotContain("Picture", screen);
                Assert.Contains("UIViewManageManager/", run.Do("click ManageButton"));
                // Switching tabs while the picture request is still open must log no engine error.
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ChartAxisRoundsTheLargestCountUpToAMultipleOfFive()
        {
            // 26 users: 6 were created 3 days ago, so the axis top is 10 and 6 stands at 6/10 of
            // its 280; no users: all zero.
            foreach (var c in new[] { new { Users = 26, Axis = "2 5 7 10", Top = 6, Height = 168f }, new { Users = 0, Axis = "0 0 0 0", Top = 0, Height = 0f } })
            {
                // AppRun.Data with a count builds that many users, starting from uid 3.
                using (AppRun run = new AppRun(AppRun.Data(c.Users), signIn: true))
                {
                    // For 26 users, user 28 adds a sixth user 3 days ago, so the top of 10 gives
                    // quarters 2.5, 5, 7.5 and 10, cut to 2 5 7 10.
                    Assert.Equal(c.Axis, string.Join(" ", Enumerable.Range(1, 4).Select(i => run.Text("Chart/Axis" + i))));
                    Assert.Equal(c.Top.ToString(), run.Text("Chart/Point4/Value"));
                    Assert.Equal(c.Height, run.Host.Find("Chart/Point4").transform.localPosition.y, 2);
                    // A reply of fewer than seven days leaves the chart as it was.
                    E.PK_SC_GetIndexChart part = new E.PK_SC_GetIndexChart { infoList = new List<E.IndexChart> { new E.IndexChart { count = 9 } } };
                    // The call is made straight on ManageData, without going through the server.
                    run.App.ManageData.UpdateIndexChartInfo(part);
                    Assert.Equal(c.Axis, string.Join(" ", Enumerable.Range(1, 4).Select(i => run.Text("Chart/Axis" + i))));
                }
            }
        }

        [Fact]
        public void TabBarOpensEachTabAndSwapsTheIcons()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                // The active tab's button is disabled, so the player refuses a click on it with
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => run.Do("click UserButton"));
                // Each row is a button path, a sprite base name and the view prefix it opens. The
                // last row repeats the first so the loop ends by returning to the user tab.
                string[][] tabs =
                {
                    new[] { "UserButton/UserSprite", "zhuye", "UIViewUserManager/" },
                    new[] { "ManageButton/ManageSprite", "User", "UIViewManageManager/" },
                    new[] { "CommisionButton/CommsionSprite", "Commision", "UIViewCommissionManager/" },
                    new[] { "MessageButton/MessageSprite", "Message", "UIViewMessageManager/" },
                    new[] { "InformationButton/InformationSprite", "information", "UIViewInformationManager/" },
                    new[] { "UserButton/UserSprite", "zhuye", "UIViewUserManager/" }
                };
                for (int i = 1; i < tabs.Length; i++)
                {
                    // Each click is checked against the tab it leaves: the new tab gets suffix 2
                    // and a disabled button, and the old one gets suffix 1 and an active button.
                    string[] now = tabs[i], before = tabs[i - 1];
                    string button = now[0].Split('/')[0];
                    string screen = run.Do("click " + button);
                    Assert.Contains(now[2], screen);
                    Assert.DoesNotContain(before[2], screen);
                    Assert.Contains(now[0] + " sprite=" + now[1] + "2", screen);
                    Assert.Contains(before[0] + " sprite=" + before[1] + "1", screen);
                    Assert.Contains(button + " [disabled]", screen);
                    Assert.Contains(before[0].Split('/')[0] + " [button]", screen);
                    Assert.Throws<InvalidOperationException>(() => run.Do("click " + button));
                }
                // A tab's sub-screen closes with it.
                run.Do("click ManageButton");
                // The home panel opened under the user tab must report closed once the manage tab
                // replaces it.
                Assert.False(E.GUIManager.Instance.GetUI<E.UICtrlIndexPanel>().IsOpen);
            }
        }

        [Fact]
        public void UserListPagesAndReloads()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                string screen = run.Do("click ManageButton");
                // Of users 3 to 27, i%4==2 gives six first-level agents (6, 10 … 26) and i%4==1
                // gives six second-level ones (5, 9 … 25).
                Assert.Equal("共有用户25人 一级代理6 二级代理6人", run.Text("UIViewOtherUserPanel/MyUserNum"));
                // Row numbers count from 1, so u006, the fourth user, is row 4, and UserId shows
                // that row number rather than the uid.
                Assert.Contains("UIViewItemOtherUserList#4 [button] UserId=\"4\" UserAccount=\"u006\" UserName=\"用户6\" UserGrade=\"一级代理\"", screen);
                Assert.Equal(Accounts(3, 20), Rows(screen, "UIViewOtherUserPanel/"));
                // Dragging up past the end asks for the next page: rows u023 to u027 are appended
                // and paging ends with NoMore.
                screen = run.Do("drag UIViewOtherUserPanel/ScrollView up 300");
                Assert.Equal(Accounts(3, 25), Rows(screen, "UIViewOtherUserPanel/"));
                Assert.Contains("UIViewOtherUserPanel/ScrollView scroll y=300 end state=NoMore", screen);
                // Dragging down reloads only the first page, dropping the appended rows and
                // scrolling back to the top.
                screen = run.Do("drag UIViewOtherUserPanel/ScrollView down 400");
                Assert.Equal(Accounts(3, 20), Rows(screen, "UIViewOtherUserPanel/"));
                Assert.Contains("UIViewOtherUserPanel/ScrollView scroll y=0", screen);
                // The three list requests are the opening load, the next page and the reload.
                Assert.Equal(3, Regex.Matches(run.ServerLog.ToString(), "action=su.action").Count);
                // The reloaded list can get its next page again.
                screen = run.Do("drag UIViewOtherUserPanel/ScrollView up 300");
                Assert.Equal(Accounts(3, 25), Rows(screen, "UIViewOtherUserPanel/"));
            }
        }

        [Fact]
        public void ManageDataMergesByUidAndPagesAfterTheLastUid()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click ManageButton");
                E.ManageData data = run.App.ManageData;
                // Settle lets the request's reply arrive before the list is read.
                data.SendGetMoreOtherUser();
                run.Settle();
                Assert.Equal(Enumerable.Range(3, 25), data.MyOtherUserList.Select(u => u.uid));
                // A page that is not a first page merges by uid: uid 5 keeps its place with the
                // new name, and the count stays 25.
                E.PK_SC_GetMyOtherUser renamed = Page(false, new E.IUserInfo { uid = 5, userAccount = "u005", userName = "改名" });
                renamed.hasMore = true;
                data.UpdateMyOtherUserList(renamed);
                Assert.Equal(25, data.MyOtherUserList.Count);
                // Row 3 is uid 5, so the rename shows in that row after the redraw.
                Assert.Contains("UIViewItemOtherUserList#3 [button] UserId=\"3\" UserAccount=\"u005\" UserName=\"改名\"", run.Do());
                data.UpdateMyOtherUserList(Page(true)); // an empty page keeps the list and ends paging
                Assert.Equal(25, data.MyOtherUserList.Count);
                Assert.False(data.MyOtherUserMore);
                // A non-empty first page replaces the whole list.
                data.UpdateMyOtherUserList(Page(true, new E.IUserInfo { uid = 9 }, new E.IUserInfo { uid = 4 }));
                Assert.Equal(new[] { 9, 4 }, data.MyOtherUserList.Select(u => u.uid));
                data.SendGetMoreOtherUser();
                run.Settle();
                // The cursor is the last uid held (4), not the largest; uid 9 comes again and is merged.
                Assert.Equal(new[] { 9, 4 }.Concat(Enumerable.Range(5, 15).Where(u => u != 9)), data.MyOtherUserList.Select(u => u.uid));
                // The merged entry takes the server's record, so the account that page left empty
                // becomes u009.
                Assert.Equal("u009", data.MyOtherUserList[0].userAccount);
            }
        }

        [Fact]
        public void UserSearchListsTheMatches()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click ManageButton");
                run.Do("click UIViewOtherUserPanel/BtnSearch", "type " + Search + "UserAccount u0", "type " + Search + "UserName 用户",
                    "type " + Search + "UserPhone 1390000", "type " + Search + "StartTime " + Day(-2), "type " + Search + "EndTime " + Day(0), "type " + Search + "Reviewed 已审核",
                    "type " + Search + "Signed 未签约", "type " + Search + "UserGrade 一级代理");
                // Grade 2 (i%4), even, not a multiple of 3, created at most 2 days ago (i%5).
                string screen = run.Do("click " + Search + "BtnSearch");
                // Of the grade-2 users 6, 10, 14, 18, 22 and 26, uids 14 and 18 are too old and 6
                // is a multiple of 3, leaving 10, 22 and 26.
                Assert.Equal(new[] { "u010", "u022", "u026" }, Rows(screen, Result));
                Assert.Equal("共有用户3人 一级代理3 二级代理0人", run.Text(Result + "MyUserNum"));
                // Pull down reloads the first page of the same search.
                screen = run.Do("drag " + Result + "ScrollView down 100");
                Assert.Equal(new[] { "u010", "u022", "u026" }, Rows(screen, Result));
                // The reload leaves paging Idle rather than NoMore.
                Assert.Contains(Result + "ScrollView scroll y=0 end state=Idle", screen);
                Assert.Equal("共有用户3人 一级代理3 二级代理0人", run.Text(Result + "MyUserNum"));
                screen = run.Do("click " + Result + "BtnReturn");
                Assert.DoesNotContain(Result, screen);
                // Each Return closes one level: first the results, then the search form.
                Assert.DoesNotContain(Search, run.Do("click " + Search + "BtnReturn"));
            }
        }

        [Fact]
        public void UserSearchLoadMoreKeepsTheCriteria()
        {
            using (AppRun run = new AppRun(AppRun.Data(120), signIn: true))
            {
                // Users 3 to 122 give 30 multiples of 4, and the 6 of them that are 4 mod 20 were
                // created 4 days ago; that leaves 24 matches.
                string[] matches = Enumerable.Range(3, 120).Where(i => i % 4 == 0 && i % 5 != 4).Select(i => "u" + i.ToString("D3")).ToArray();
                run.Do("click ManageButton");
                string screen = run.Do("click UIViewOtherUserPanel/BtnSearch", "type " + Search + "StartTime " + Day(-3),
                    "type " + Search + "UserGrade 普通用户", "click " + Search + "BtnSearch");
                // The first page shows 20 matches; the drag below adds the last 4 and paging ends.
                Assert.Equal(matches.Take(20), Rows(screen, Result));
                screen = run.Do("drag " + Result + "ScrollView up 300");
                Assert.Equal(matches, Rows(screen, Result));
                Assert.Contains(Result + "ScrollView scroll y=300 end state=NoMore", screen);
            }
        }

        [Fact]
        public void UserSearchWithNoCriteriaTipsAndClearResets()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click ManageButton");
                run.Do("click UIViewOtherUserPanel/BtnSearch", "click " + Search + "BtnSearch");
                Assert.Equal("查询条件不能全部为空", run.Text("TipsLabel"));
                // The single list request is the one made when the manage tab opened, so the empty
                // search sent none.
                Assert.Single(Regex.Matches(run.ServerLog.ToString(), "action=su.action"));
                string screen = run.Do("click Bg", "type " + Search + "UserAccount u0", "type " + Search + "StartTime " + Day(-1), "type " + Search + "Signed 已签约", "click BtnClear");
                Assert.Contains(Search + "UserAccount input=\"\"", screen);
                // Clear empties the text fields and resets every choice to its all label.
                Assert.Contains("StartTime=\"\" EndTime=\"\" Reviewed=\"全部\" Signed=\"全部\" UserGrade=\"全部\"", screen);
                // A search with no match opens nothing, the list under it shows the empty result,
                // and Return leaves no search flag behind.
                screen = run.Do("type " + Search + "UserAccount zzz", "click " + Search + "BtnSearch");
                Assert.DoesNotContain(Result, screen);
                Assert.Empty(Rows(screen, "UIViewOtherUserPanel/"));
                Assert.Equal("共有用户0人 一级代理0 二级代理0人", run.Text("UIViewOtherUserPanel/MyUserNum"));
                // After the empty search, a pull down on the user list must not reopen the results
                // panel.
                Assert.DoesNotContain(Result, run.Do("click " + Search + "BtnReturn", "drag UIViewOtherUserPanel/ScrollView down 100"));
            }
        }

        [Fact]
        public void SearchChoiceLabelsMapToRequestCodes()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                run.Do("click ManageButton");
                run.Do("click UIViewOtherUserPanel/BtnSearch");
                E.UICtrlSearchUserDetailsPanel c = E.GUIManager.Instance.GetUI<E.UICtrlSearchUserDetailsPanel>();
                // Labels are matched exactly per field: an empty label, an all label or a label
                // from the other field all map to 2.
                Assert.Equal(new[] { 1, 0, 2, 2, 2 }, new[] { "已审核", "未审核", "全部", "", "已签约" }.Select(c.ReviewedCommon));
                Assert.Equal(new[] { 1, 0, 2, 2, 2 }, new[] { "已签约", "未签约", "全部", "", "已审核" }.Select(c.SignedCommon));
                // Grade labels map to 0 to 3, and anything else, including the all label and an
                // empty label, maps to 5.
                Assert.Equal(new[] { 0, 1, 2, 3, 5, 5 }, new[] { "普通用户", "二级代理", "一级代理", "金牌代理", "全部", "" }.Select(c.GradeCommon));
            }
        }

        [Fact]
        public void CalendarFillsTheDateAndPagesMonths()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                // AddMonths keeps the day when it can and otherwise takes the month's last day; on
                // 31 March, last is the end of February.
                DateTime now = DateTime.Today, last = now.AddMonths(-1), next = now.AddMonths(1);
                string shown = now.Year + " " + now.Month;
                Func<string> header = () => run.Text("YearPageCtrl/Num") + " " + run.Text("MonthPageCtrl/Num");
                run.Do("click ManageButton");
                run.Do("click UIViewOtherUserPanel/BtnSearch", "click BtnStart");
                Assert.Equal(shown, header());
                run.Do("click MonthPageCtrl/Next");
                Assert.Equal(next.Year + " " + next.Month, header());
                // Reset returns to today's month, so one Prev shows last month.
                run.Do("click BtnReset", "click MonthPageCtrl/Prev");
                // OK confirms the shown month's day and closes; the calendar opens again on today's month.
                Assert.DoesNotContain("UIViewCalendarPanel", run.Do("click BtnOk"));
                // OK gives the shown month with today's day number, unpadded, as year-month-day.
                Assert.Equal(last.Year + "-" + last.Month + "-" + last.Day, run.Text(Search + "StartTime"));
                run.Do("click BtnStart");
                Assert.Equal(shown, header());
                // A date cell is addressed by year:month and day; clicking it picks that date and
                // closes the calendar.
                string screen = run.Do("click Dates/" + now.Year + ":" + now.Month + "/3/Btn");
                Assert.DoesNotContain("UIViewCalendarPanel", screen);
                Assert.Equal(now.Year + "-" + now.Month + "-3", run.Text(Search + "StartTime"));
                // BtnX closes the calendar without writing the end date.
                Assert.DoesNotContain("UIViewCalendarPanel", run.Do("click BtnEnd", "click MonthPageCtrl/Prev", "click BtnX"));
                run.Do("click BtnEnd");
                Assert.Equal(shown, header());
                // A trailing cell of the month after the shown one gives its own date.
                screen = run.Do("click MonthPageCtrl/Prev", "click MonthPageCtrl/Prev", "click Dates/" + last.Year + ":" + last.Month + "/1/Btn");
                Assert.DoesNotContain("UIViewCalendarPanel", screen);
                Assert.Equal(last.Year + "-" + last.Month + "-1", run.Text(Search + "EndTime"));
                Assert.Equal(now.Year + "-" + now.Month + "-3", run.Text(Search + "StartTime"));
                // The commission tab's search opens its own calendar, which must still draw a date
                // grid.
                run.Do("click " + Search + "BtnReturn", "click CommisionButton", "click UIViewCommissionPanel/BtnSearch", "click BtnStart");
                Assert.Contains("UIViewCalendarPanel/Calendar/Dates/", run.Do());
            }
        }

        [Fact]
        public void UserDetailsShowTheFullRecord()
        {
            // User 6 gets five users of its own: grades 2, 2, 2, 1, 0; two not reviewed, one signed.
            string kids = string.Concat(new[] { "2,false,false", "2,false,true", "2,true,false", "1,true,false", "0,true,false" }.Select((k, n) =>
                string.Format(",{{\"id\":{0},\"account\":\"k{0}\",\"name\":\"下{0}\",\"phone\":\"1\",\"grade\":{1},\"reviewed\":{2},\"signed\":{3},\"parent\":6,\"daysAgo\":0}}",
                    90 + n, k.Split(',')[0], k.Split(',')[1], k.Split(',')[2])));
            // The new users are added to the end of the users array, just before commissions.
            using (AppRun run = new AppRun(AppRun.Data().Replace("],\"commissions\"", kids + "],\"commissions\""), signIn: true))
            {
                run.Do("click ManageButton");
                string screen = run.Do("click UIViewItemOtherUserList#4");
                // User 6 was created 6%5=1 day ago, is reviewed as an even uid and signed as a
                // multiple of 3. Its children give 3 of grade 2, 1 of grade 1, 2 not reviewed and
                // 4 not signed.
                Assert.Contains("UIViewUserDetailsPanel Title=\"用户详情\" UserAccount=\"u006\" UserName=\"用户6\" UserPhone=\"13900000006\" UserGrade=\"一级代理\" AccAccount=\"agent\" timeInfo=\""
                    + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    + "\" Reviewed=\"已审核\" Signed=\"已签约\" MyOtherUserNum=\"5\" OneGrade=\"3\" TwoGrade=\"1\" UnReviewedNum=\"2\" UnSignedNum=\"4\"", screen);
                screen = run.Do("click UIViewUserDetailsPanel/BtnReturn");
                Assert.DoesNotContain("UIViewUserDetailsPanel", screen);
                // Returning from details leaves the list as it was, with its 20th row still there.
                Assert.Contains("UIViewOtherUserPanel/ScrollView/Items/UIViewItemOtherUserList#20", screen);
            }
        }

        /// <summary>The accounts of the user rows of a list panel, in order.</summary>
        private static List<string> Rows(string screen, string panel)
        {
            // Group 1 is the optional row number and group 2 the account. The dot does not match a
            // newline, so each match stays within one element's line.
            return Regex.Matches(screen, Regex.Escape(panel) + "ScrollView/Items/UIViewItemOtherUserList(#\\d+)? .*UserAccount=\"([^\"]*)\"")
                .Select(m => m.Groups[2].Value).ToList();
        }

        private static List<string> Accounts(int first, int count)
        {
            // Accounts are u followed by three zero-padded digits, e.g. 3 gives u003.
            return Enumerable.Range(first, count).Select(i => "u" + i.ToString("D3")).ToList();
        }

        private static string Day(int days)
        {
            // Unpadded year-month-day, the same form the calendar writes into the date fields.
            return DateTime.Today.AddDays(days).ToString("yyyy-M-d", CultureInfo.InvariantCulture);
        }

        private static E.PK_SC_GetMyOtherUser Page(bool first, params E.IUserInfo[] users)
        {
            // The first flag goes into upOrDown, which marks a first page that replaces the list
            // instead of merging. The data field gets an empty record.
            return new E.PK_SC_GetMyOtherUser { upOrDown = first, list = users.ToList(), data = new E.IUserInfo() };
        }
    }
}
