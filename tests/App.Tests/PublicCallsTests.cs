/*
 * Exercises shared helpers: rectangle overlap and widget bounds, epoch and relative-time dates,
 * amount formatting, text and HTML splitting, the frame- and time-based job scheduler, the tick
 * timer, the key-value cache file, config download and INI parsing, picture loading, screen-to-UI
 * scaling, off-screen rendering and plain URL fetches. Pure helpers are called directly through
 * the using static imports; anything needing the engine runs inside an AppRun, stepped by Frames
 * or by run.Settle. Tests that touch shared state, such as the screen resolution or files under
 * persistentDataPath, restore it afterwards or rebuild it first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using E;
using UnityEngine;
using Xunit;
using Kind = JobScheduler.EJobIntervalType;
using static CommonTools;
using static E.ResolutionManager;

namespace App.Tests
{
    public class PublicCallsTests
    {
        /// <summary>
        /// Each RunFrame is one Update, so n counts the frames the scheduler sees.
        /// </summary>
        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Engine.RunFrame();
        }

        [Fact]
        public void RectanglesCrossAndContain()
        {
            Rect round = new Rect(0, 0, 100, 100);
            // The shift picks the type: (+50,+50) is TopLeft, (+50,-50) BoomLeft, (-50,+50)
            // TopRight and (-50,-50) BoomRight.
            Assert.Equal(CrossType.TopLeft, Cross(round, new Rect(50, 50, 100, 100)));
            Assert.Equal(CrossType.BoomLeft, Cross(round, new Rect(50, -50, 100, 100)));
            Assert.Equal(CrossType.TopRight, Cross(round, new Rect(-50, 50, 100, 100)));
            Assert.Equal(CrossType.BoomRight, Cross(round, new Rect(-50, -50, 100, 100)));
            // The overlap comes back as (xMin, yMin, xMax, yMax) in the second rectangle's unit
            // space: overlap x 50..100, y 0..50 in (50,-50,100,100) maps to (50-50)/100=0,
            // (0+50)/100=0.5, (100-50)/100=0.5, (50+50)/100=1.
            Vector4 v = CrossRect(round, new Rect(50, -50, 100, 100), CrossType.BoomLeft);
            Assert.Equal(new[] { 0f, 0.5f, 0.5f, 1f }, new[] { v.x, v.y, v.z, v.w });
            v = CrossRect(round, new Rect(-50, 50, 100, 100), CrossType.TopRight);
            Assert.Equal(new[] { 0.5f, 0f, 1f, 0.5f }, new[] { v.x, v.y, v.z, v.w });
            Assert.True(Contain(round, new Rect(10, 10, 20, 20)));
            // Edges: the max edges are outside; zero size divides by zero; unlisted types.
            Assert.Equal(CrossType.NotCross, Cross(round, new Rect(100, 0, 10, 10)));
            // A rectangle is not strictly inside itself, so shared edges fail Contain.
            Assert.False(Contain(round, round));
            // Dividing by the zero size gives (100-50)/0, positive infinity, and at (100,100)
            // gives 0/0, NaN.
            Assert.True(float.IsPositiveInfinity(CrossRect(round, new Rect(50, 50, 0, 0), CrossType.TopLeft).z));
            Assert.True(float.IsNaN(CrossRect(round, new Rect(100, 100, 0, 0), CrossType.TopLeft).w));
            Assert.Equal(1f, CrossRect(round, round, CrossType.Contain).z);

            GameObject parent = new GameObject("parent");
            parent.transform.localPosition = new Vector3(100, 0);
            UIWidget widget = new GameObject("widget").AddComponent<UIWidget>();
            widget.transform.parent = parent.transform;
            widget.transform.localPosition = new Vector3(10, 20);
            widget.width = 40;
            widget.height = 20;
            // The rect is the local position less half the size, 10-20=-10 and 20-10=10; the
            // parent's x of 100 does not enter.
            Rect r = GetRectFormWidget(widget);
            Assert.Equal(new[] { -10f, 10f, 40f, 20f }, new[] { r.x, r.y, r.width, r.height });
        }

        [Fact]
        public void TimesConvertCompareAndReadAsAgo()
        {
            // Epoch milliseconds come back eight hours ahead of UTC, so zero is 08:00 on 1 January
            // 1970.
            Assert.Equal(new DateTime(1970, 1, 1, 8, 0, 0), getDateTime(0));
            // 1709224200000 ms is 16:30 UTC on 29 February 2024, which the eight-hour shift
            // carries into 1 March.
            Assert.Equal(new DateTime(2024, 3, 1, 0, 30, 0), getDateTime(1709224200000L));
            DateTime t = new DateTime(2024, 1, 1, 10, 30, 0);
            // CompareDate looks at the calendar day only: 10:30 plus 13 h is 23:30 the same day,
            // so 0.
            Assert.Equal(0, CompareDate(t, t.AddHours(13)));
            Assert.Equal(1, CompareDate(t.AddDays(1), t));
            Assert.Equal(-1, CompareDate(t.AddDays(-1), t));
            // CompareDateMin compares time of day to the minute, ignoring date and seconds: 400
            // days earlier at 10:30:59 still equals 10:30.
            Assert.Equal(0, CompareDateMin(t.AddDays(-400).AddSeconds(59), t));
            Assert.Equal(-1, CompareDateMin(t.AddMinutes(-31), t));
            Assert.Equal(1, CompareDateMin(t.AddMinutes(1), t));
            // The text uses the largest whole unit: days, then hours, then minutes, and under a
            // minute "just now".
            Assert.Equal("3天前", GetDateTime(DateTime.Now.AddDays(-3).AddHours(-1)));
            Assert.Equal("5小时前", GetDateTime(DateTime.Now.AddHours(-5)));
            Assert.Equal("7分钟前", GetDateTime(DateTime.Now.AddMinutes(-7)));
            Assert.Equal("刚刚", GetDateTime(DateTime.Now.AddSeconds(-50)));
            // A time 2.5 h ahead still reads as 2 hours ago, so a future time is measured by the
            // span's size and cut to whole hours.
            Assert.Equal("2小时前", GetDateTime(DateTime.Now.AddHours(2.5)));
        }

        [Fact]
        public void AmountsUseYiAndWanThresholds()
        {
            // Amounts from 100000000 are divided by 1e8 and from 100000 by 1e4, rounded to two
            // places with trailing zeros dropped: 123456 gives 12.3456, shown 12.35; 100000 shows
            // 10.
            Assert.Equal("2.5亿", ProfitGetYi(250000000));
            Assert.Equal("12.35万", ProfitGetYi(123456));
            Assert.Equal("-12.35万", ProfitGetYi(-123456));
            Assert.Equal("99999", ProfitGetYi(99999));
            Assert.Equal("10万", ProfitGetYi(100000));
            Assert.Equal("1.5", ProfitGetYi(1.5));
            // The split form keeps exactly two decimals and truncates: 123456 gives 12.34 here
            // against 12.35 above, and 99999 gets .00.
            string[] pairs = { "2.50亿", "12.34万", "10.00万", "99999.00", "1234.50", "7.25", "0.00" };
            double[] nums = { 250000000, 123456, 100000, 99999, 1234.5, 7.25, 0 };
            for (int i = 0; i < nums.Length; i++)
                Assert.Equal(pairs[i], GetTRUNC(nums[i]) + GetFRACPART(nums[i]));
            Assert.Equal(string.Empty, GetTRUNC(double.NaN) + GetFRACPART(double.NaN));
            // A loss keeps its sign in front and its fraction after the point.
            Assert.Equal(new[] { "-2.50亿", "-12.34万", "-7.25" }, Array.ConvertAll(new[] { -250000000, -123456, -7.25 }, n => GetTRUNC(n) + GetFRACPART(n)));
        }

        [Fact]
        public void TextsAreCutAndSplit()
        {
            // Cuts to at most the given length; a shorter text comes back whole and a negative
            // length throws.
            Assert.Equal("abc", GetSomeString(3, "abcdef"));
            Assert.Equal("ab", GetSomeString(3, "ab"));
            Assert.Throws<ArgumentOutOfRangeException>(() => GetSomeString(-1, "ab"));
            string html = "<p>a</p><img src=\"x.png\"/>one<img class=c src='y.jpg'><img src='z.gif'>two<img src=>";
            // Every img src is listed in order, the empty src= as an empty string.
            Assert.Equal(new[] { "x.png", "y.jpg", "z.gif", "" }, GetHtmlImageUrlList(html));
            // Content splits only at the three tags with a value; the empty-src tag stays inside
            // the text two<img src=>.
            Assert.Equal(new[] { "<p>a</p>", "one", "two<img src=>" }, GetHtmlContentList(html));
            // Tag and attribute names match regardless of case, and an unquoted value runs up to
            // the closing bracket.
            Assert.Equal(new[] { "Q.PNG" }, GetHtmlImageUrlList("<IMG SRC=Q.PNG>"));
            // Leading line breaks are skipped and the first line returned; text made only of a
            // line break comes back unchanged.
            Assert.Equal("first", GetFirstPara("\r\n\nfirst\r\nsecond"));
            Assert.Equal("\r\n", GetFirstPara("\r\n"));
        }

        [Fact]
        public void SchedulerRunsJobsByFrameAndByTime()
        {
            using (AppRun run = new AppRun())
            {
                int byFrame = 0, done = 0, byTime = 0, now = 0;
                // Every second frame, three runs, then the completion callback once.
                JobScheduler.AddJob(() => byFrame++, Kind.ByFrame, 2, 3, () => done++);
                // With the final true this 60 s single-run job fires at its first Update instead
                // of after the interval.
                JobScheduler.AddJob(() => now++, Kind.ByTime, 60000, 1, null, true);
                Frames(1); // queued jobs join at the end of this Update
                Frames(5);
                // Five frames after joining give runs at frames 2 and 4.
                Assert.Equal(new[] { 2, 0, 1 }, new[] { byFrame, done, now });
                Frames(3);
                // Frame 6 brings the third run and the completion; frame 8 adds nothing because
                // the count is spent.
                Assert.Equal(new[] { 3, 1, 1 }, new[] { byFrame, done, now });
                // A 100 ms job catches up in one Update after a 320 ms stall.
                JobScheduler.AddJob(() => byTime++, Kind.ByTime, 100, -1);
                Frames(1);
                Thread.Sleep(320);
                Frames(1);
                // 320 ms holds three whole 100 ms intervals.
                Assert.Equal(3, byTime);
            }
        }

        [Fact]
        public void SchedulerRemovesReplacesAndClears()
        {
            using (AppRun run = new AppRun())
            {
                int removed = 0, current = 0, thrown = 0, same = 0, finish = 0, kept = 0, late = 0;
                Action remove = () => removed++;
                Action equal = () => same++;
                JobScheduler.AddJob(remove, Kind.ByFrame, 1, -1);
                // Removing itself inside its run stops the job after one call and skips its
                // completion callback.
                JobScheduler.AddJob(() => { current++; JobScheduler.RemoveCurrentJob(); }, Kind.ByFrame, 1, 5, () => finish += 1000);
                // A throwing job is dropped after its first run, also without its completion
                // callback.
                JobScheduler.AddJob(() => { thrown++; throw new InvalidOperationException("job"); }, Kind.ByFrame, 1, 3, () => finish += 10000);
                JobScheduler.AddJob(equal, Kind.ByFrame, 1, 1, () => finish += 1);
                // Adding the same delegate again replaces the earlier job: only count 2 and the
                // +10 callback remain, so same is 2 and finish 10.
                JobScheduler.AddJob(equal, Kind.ByFrame, 1, 2, () => finish += 10);
                Frames(4);
                // Four frames, the first spent joining, give the unlimited job three runs.
                Assert.Equal(new[] { 3, 1, 1, 2, 10 }, new[] { removed, current, thrown, same, finish });
                JobScheduler.RemoveJob(remove);
                Frames(3);
                Assert.Equal(4, removed); // the removal is applied at the end of the next Update
                JobScheduler.AddJob(() => kept++, Kind.ByFrame, 1, -1);
                Frames(1);
                JobScheduler.Clear();
                JobScheduler.AddJob(() => late++, Kind.ByFrame, 1, -1);
                Frames(3);
                // kept runs once more after Clear while late, added after it, never runs, so Clear
                // also covers the job queued behind it.
                Assert.Equal(new[] { 1, 0 }, new[] { kept, late });
            }
        }

        [Fact]
        public void TimerCountsTicksStrictly()
        {
            E.Timer timer = new E.Timer();
            // A fresh timer counts as long passed, so even one tick has elapsed.
            Assert.True(timer.HasPassTicks(1));
            timer.Reset(1000);
            // From 1000 to 1500, 500 ticks have passed: not strictly more than 500, but more than
            // 499.
            Assert.False(timer.HasPassTicks(500, 1500));
            Assert.True(timer.HasPassTicks(499, 1500));
            timer.Reset();
            Thread.Sleep(20);
            // After a 20 ms sleep the passed ticks lie between 20 ms and one second.
            Assert.InRange(timer.GetPassedTicks(), 20 * E.Timer.MilliSeconds2Ticks, E.Timer.Seconds2Ticks);
            Assert.False(timer.HasPassTicks(E.Timer.Seconds2Ticks));
        }

        [Fact]
        public void LocalCacheKeepsKeyValues()
        {
            using (AppRun run = new AppRun())
            {
                string file = Application.persistentDataPath + "//dallanor.txt";
                File.Delete(file);
                // Reading from a missing file returns empty text and creates the file.
                Assert.Equal(string.Empty, LocalCacheManager.GetLocalInfo("FONTSIZE"));
                Assert.True(File.Exists(file));
                LocalCacheManager.SaveLocalInfo("FONTSIZE", "18");
                LocalCacheManager.SaveLocalInfo("SYSNOTICE", "123");
                // Saving an existing key overwrites it rather than adding a second entry.
                LocalCacheManager.SaveLocalInfo("FONTSIZE", "20");
                Assert.Equal("20", LocalCacheManager.GetLocalInfo("FONTSIZE"));
                Assert.Equal("123", LocalCacheManager.GetLocalInfo("SYSNOTICE"));
                Assert.Equal(string.Empty, LocalCacheManager.GetLocalInfo("DONGTAILIST"));
                File.WriteAllText(file, string.Empty);
                Assert.Equal(string.Empty, LocalCacheManager.GetLocalInfo("SYSNOTICE"));
            }
        }

        [Fact]
        public void ConfigDownloadsAndParses()
        {
            using (AppRun run = new AppRun())
            {
                // A new device's data folder has no Config folder: the download makes it.
                string dir = Path.Combine(Application.persistentDataPath, "Config");
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
                string file = Path.Combine(dir, "config.eph");
                // run.Address serves the public folder, so the download fetches the same
                // config.eph read below.
                run.App.GameIP = run.Address;
                AppConfig.Instance.StartCoroutine(AppConfig.Instance.LoadConfigData());
                run.Settle();
                byte[] served = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "public", "config.eph"));
                Assert.Equal(served, File.ReadAllBytes(file));
                File.WriteAllText(file, "old");
                // At this address the download fails: the old file stays untouched and an error is
                // logged.
                run.App.GameIP = "127.0.0.1:1/S/";
                AppConfig.Instance.StartCoroutine(AppConfig.Instance.LoadConfigData());
                run.Settle();
                Assert.Equal("old", File.ReadAllText(file));
                Assert.Contains(Engine.Errors, e => e.StartsWith("LoadingClientConfig Failed"));
                Dictionary<string, string> ini = AppConfig.Instance.ParseIni(served);
                Assert.Equal(6, ini.Count);
                Assert.Equal("代理管理", ini["name"]);
            }
        }

        [Fact]
        public void IniRulesSkipSectionsAndStop()
        {
            AppConfig config = new GameObject("cfg").AddComponent<AppConfig>();
            Func<string, Dictionary<string, string>> parse = text => config.ParseIni(System.Text.Encoding.UTF8.GetBytes(text));
            // k0 precedes any header and is dropped, the ; line is a comment, k1 = x=y is trimmed
            // and split at its first '=', the repeated k1 keeps x=y and ends section a so k2 is
            // lost, noequals ends section b so k4 is lost, and the blank line in c is skipped.
            Dictionary<string, string> ini = parse("k0=before\n[a]\n; note\nk1 = x=y\nk1=again\nk2=lost\n[b]\nk3=v3\nnoequals\nk4=lost\n[c]\n\nk5=v5\n[d]\nk6=v6");
            Assert.Equal("[k1, x=y] [k3, v3] [k5, v5] [k6, v6]", string.Join(" ", ini));
            // Blank lines before the first header and after a section ended early are skipped.
            Assert.Equal("[k, v]", string.Join(" ", parse("\n[a]\nnoequals\n\n[b]\nk=v")));
        }

        [Fact]
        public void PictureLoadsIntoTexture()
        {
            using (AppRun run = new AppRun())
            {
                UITexture texture = new GameObject("pic").AddComponent<UITexture>();
                bool done = false, failed = false;
                string url = "http://" + run.Address + "blank.png";
                // An uncached picture returns false and hides the texture at alpha 0 until loading
                // ends.
                Assert.False(ResourceManager.Instance.RetrieveUIMaterial(url, texture, () => done = true, () => failed = true));
                Assert.Equal(0f, texture.alpha);
                run.Settle();
                Assert.True(done && !failed);
                Assert.Equal(1f, texture.alpha);
                Assert.Equal(1, texture.mainTexture.width);
                // The loaded url is now cached, so the call succeeds at once.
                Assert.True(ResourceManager.Instance.RetrieveUIMaterial(url, texture)); // cached: at once
                // An empty url fails at once: the failure callback runs before any settling and
                // the call returns null.
                Assert.Null(ResourceManager.Instance.Retrieve(string.Empty, null, null, s => failed = true));
                Assert.True(failed);
            }
        }

        [Fact]
        public void PictureFailsAfterRetries()
        {
            using (AppRun run = new AppRun())
            {
                UITexture texture = new GameObject("pic").AddComponent<UITexture>();
                bool done = false, failed = false;
                ResourceManager.Instance.RetrieveUIMaterial("http://" + run.Address + "missing.png", texture, () => done = true, () => failed = true);
                Stopwatch clock = Stopwatch.StartNew();
                // Frames run every 20 ms until the failure callback fires or 45 s pass.
                while (!failed && clock.Elapsed.TotalSeconds < 45)
                {
                    Engine.RunFrame();
                    Thread.Sleep(20);
                }
                Assert.True(failed && !done);
                Assert.InRange(clock.Elapsed.TotalSeconds, 18, 45); // 3 retries at once, 2 after 10 s
                // Six requests in all reach the server before the failure is reported.
                Assert.Equal(6, Regex.Matches(run.ServerLog.ToString(), "missing.png -> 404").Count);
                Assert.Equal(0f, texture.alpha);
            }
        }

        [Fact]
        public void ResolutionSizesAndScreenToUI()
        {
            using (AppRun run = new AppRun())
            {
                try
                {
                    // Init captures the screen size; the values stay fixed until Init runs again.
                    ResolutionManager.Instance.Init();
                    int[] sizes = { Width, Height, HalfWidth, HalfHeight, ViewHeight, UIScreenWidth, UIScreenHeight };
                    Assert.Equal(new[] { 720, 1280, 360, 640, 731, 720, 1280 }, sizes);
                    Screen.SetResolution(1080, 1920, false);
                    Assert.Equal(720, Width); // fixed until Init runs again
                    ResolutionManager.Instance.Init();
                    // The screen values follow 1080x1920 while the UI screen stays 720x1280.
                    Assert.Equal(new[] { 1080, 1097, 720, 1280 }, new[] { Width, ViewHeight, UIScreenWidth, UIScreenHeight });
                    // Points scale by 720/1080 = 2/3 and shift by half the UI size:
                    // 100*2/3-360=-293.3 and 100*2/3-640=-573.3 come out as -293 and -573, z
                    // unchanged.
                    Vector3 p = ScreenToUIScreen(new Vector3(100, 100, 7.5f));
                    Assert.Equal(new[] { -293f, -573f, 7.5f }, new[] { p.x, p.y, p.z });
                    p = ScreenToUIScreen(new Vector3(1080, 1920, 0), false);
                    Assert.Equal(360f, p.x, 3);
                    // The Vector2 overload scales without the centre shift: 300*2/3=200 and
                    // 600*2/3=400.
                    Vector2 s = ScreenToUIScreen(new Vector2(300, 600));
                    Assert.Equal(200f, s.x, 3);
                    Assert.Equal(400f, s.y, 3);
                }
                finally
                {
                    // Restores the default 720x1280 so other tests see the usual screen.
                    Screen.SetResolution(720, 1280, false);
                }
            }
        }

        [Fact]
        public void PhotographerRendersObjectUnderItsCamera()
        {
            using (AppRun run = new AppRun())
            {
                GameObject go = new GameObject("shot");
                GameObject child = new GameObject("child");
                child.transform.parent = go.transform;
                PhotographyWorker worker = PhotographyWorker.Instance;
                // TakePicture makes a render texture of the asked size, parents the object under
                // the worker's camera and moves it and its children to layer 9.
                RenderTexture first = worker.TakePicture(go, 64, 32);
                Camera camera = worker.GetCamera();
                Assert.Equal(new[] { 64, 32 }, new[] { first.width, first.height });
                Assert.Same(camera.transform, go.transform.parent);
                Assert.Equal(new[] { 9, 9 }, new[] { go.layer, child.layer });
                Assert.Equal(1 << (int)SceneLayer.GUI2DEffect, camera.cullingMask);
                Assert.Same(first, camera.targetTexture);
                // A second picture replaces the camera's target texture, and releasing clears it.
                RenderTexture second = worker.TakePicture(go, 10, 20);
                Assert.Same(second, camera.targetTexture);
                worker.ReleaseTexture();
                Assert.Null(camera.targetTexture);
            }
        }

        [Fact]
        public void HttpUrlHandsTheTextToTheCallback()
        {
            using (AppRun run = new AppRun())
            {
                List<string> got = new List<string>();
                // Only the successful fetch calls back; the 404 and the unreachable address add
                // nothing to got.
                HttpNetworkManager.Instance.SendHttpUrl("http://" + run.Address + "config.eph", got.Add);
                HttpNetworkManager.Instance.SendHttpUrl("http://" + run.Address + "missing.txt", got.Add);
                HttpNetworkManager.Instance.SendHttpUrl("http://127.0.0.1:1/config.eph", got.Add);
                run.Settle();
                Assert.Equal(new[] { File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "public", "config.eph")) }, got);
            }
        }
    }
}
