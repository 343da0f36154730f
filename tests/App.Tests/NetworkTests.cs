/*
 * Drives HttpNetworkManager end to end: Probe requests carry the test's field string, and Canned,
 * a local HttpListener whose address is put into GameIP, records each posted form and answers with
 * a settable status and body. Send queues a probe and settles the AppRun, so assertions run after
 * the whole exchange. The tests check how fields become a form, how a reply is dispatched by
 * protocolId or passed to Decode, when a failure opens the no-network tip, and how the handler
 * table and two JSON readers treat loose values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using E;
using LitJson;
using UnityEngine;
using Xunit;

namespace App.Tests
{
    public class NetworkTests
    {
        // A request with the test's fields; it records a non-JSON reply and the callbacks.
        private sealed class Probe : BaseHttpRequest
        {
            /// <summary>
            /// Returned unchanged by Encode, so each test picks the exact field string the manager
            /// turns into a form.
            /// </summary>
            private readonly string _fields;
            /// <summary>
            /// Stays null unless the manager hands the reply to Decode, which tells a decoded reply
            /// from a dispatched or failed one.
            /// </summary>
            public string Decoded;
            /// <summary>
            /// Counts MsgBackAction calls; the tests expect exactly one per send, whether the reply
            /// was dispatched, decoded or answered with status 500.
            /// </summary>
            public int Backs;

            public Probe(string fields)
            {
                action = "probe";
                _fields = fields;
                MsgBackAction = () => Backs++;
            }

            public override string Encode() => _fields;

            public override void Decode(string data) => Decoded = data;
        }

        // A back-end that records each posted form and answers with Status and Body.
        private sealed class Canned : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly List<string> Forms = new List<string>();
            public readonly string Address = "127.0.0.1:" + AppRun.FreePort() + "/";
            /// <summary>
            /// Volatile because the test thread changes Body and Status between sends while the
            /// listener loop reads them on another thread.
            /// </summary>
            public volatile string Body = string.Empty;
            public volatile int Status = 200;

            public Canned()
            {
                _listener.Prefixes.Add("http://" + Address);
                _listener.Start();
                // Serve returns at its first await, so the constructor does not block.
                Serve();
            }

            /// <summary>
            /// Loops until Dispose closes the listener; the pending GetContextAsync then throws and
            /// the empty catch ends the loop.
            /// </summary>
            private async void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = await _listener.GetContextAsync();
                        // Bodies are URL-decoded before storing, so assertions compare plain pairs
                        // such as a=1.
                        Forms.Add(WebUtility.UrlDecode(new StreamReader(c.Request.InputStream).ReadToEnd()));
                        byte[] body = Encoding.UTF8.GetBytes(Body);
                        c.Response.StatusCode = Status;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose() => _listener.Close();
        }

        /// <summary>
        /// Settles before returning, so the probe's Decoded and Backs and the server's records
        /// reflect the finished exchange.
        /// </summary>
        private static Probe Send(AppRun run, string fields)
        {
            Probe probe = new Probe(fields);
            HttpNetworkManager.Instance.SendHttpRequest(probe);
            run.Settle();
            return probe;
        }

        [Fact]
        public void FormsCarryUidPhoneTypeAndWholePairs()
        {
            using (AppRun run = new AppRun())
            using (Canned server = new Canned())
            {
                run.App.GameIP = server.Address;
                // Every form begins with the device's uid and phonetype=1, ahead of the request's
                // own pairs.
                string uid = "uid=" + SystemInfo.deviceUniqueIdentifier + "&phonetype=1";
                Send(run, "a=1&b=2");
                // Empty fields yield the prefix alone, with no trailing ampersand.
                Send(run, string.Empty);
                // From a=1&k=a=b&c=&d only a=1 and c= survive: a pair with a second '=' or with
                // none is dropped, while an empty value is kept.
                Send(run, "a=1&k=a=b&c=&d");
                Assert.Equal(new[] { uid + "&a=1&b=2", uid, uid + "&a=1&c=" }, server.Forms);
            }
        }

        [Fact]
        public void SecondQuestionMarkDropsEveryField()
        {
            using (AppRun run = new AppRun(signIn: true))
            {
                // A second '?' leaves no field at all, so nothing reaches the back-end.
                string before = run.ServerLog.ToString();
                Probe probe = new Probe("ua=who?&un=");
                probe.action = "su.action";
                HttpNetworkManager.Instance.SendHttpRequest(probe);
                run.Settle();
                // Equal log snapshots before and after show the back-end logged nothing for this
                // send.
                Assert.Equal(before, run.ServerLog.ToString());
            }
        }

        [Fact]
        public void RepliesAreDispatchedOrDecoded()
        {
            using (AppRun run = new AppRun())
            using (Canned server = new Canned())
            {
                run.App.GameIP = server.Address;
                // Only the two numeric protocolId 8 elements, carrying messages 1 and 2, show in
                // the message data; the 99 entry and the string "8" entry leave it unchanged.
                server.Body = "[{\"protocolId\":8,\"list\":[{\"id\":1,\"title\":\"t1\",\"content\":\"c\"}],\"hasmore\":true,\"upOrDown\":true},"
                    + "{\"protocolId\":99},{\"protocolId\":\"8\"},"
                    + "{\"protocolId\":8,\"list\":[{\"id\":2,\"title\":\"t2\",\"content\":\"c\"}],\"hasmore\":false,\"upOrDown\":false}]";
                Probe probe = Send(run, "a=1");
                // The second page is appended after the first, and MyMessageMore follows the last
                // element's hasmore of false.
                Assert.Equal(new[] { 1, 2 }, run.App.MessageData.MyMessageList.ConvertAll(m => m.mid));
                Assert.False(run.App.MessageData.MyMessageMore);
                // A JSON array reply goes to the handlers instead of Decode, yet the callback
                // still runs once.
                Assert.Null(probe.Decoded);
                Assert.Equal(1, probe.Backs);
                server.Body = "OK, not json";
                probe = Send(run, "a=1");
                Assert.Equal(new object[] { "OK, not json", 1 }, new object[] { probe.Decoded, probe.Backs });
                // With status 500 neither Decode nor the handlers run, the callback still fires
                // once, and the two stored messages stay.
                server.Status = 500;
                probe = Send(run, "a=1");
                Assert.Equal(new object[] { null, 1 }, new object[] { probe.Decoded, probe.Backs });
                Assert.Equal(2, run.App.MessageData.MyMessageList.Count);
            }
        }

        [Fact]
        public void FailureTipsOnlyWithoutNetworkAndAtMostOnceIn300s()
        {
            using (AppRun run = new AppRun())
            using (Canned server = new Canned())
            {
                run.App.GameIP = server.Address;
                server.Status = 500;
                Send(run, "a=1");
                Assert.DoesNotContain("UIViewCommonTips", run.Do());
                // Once Engine reports no reachability, the same failure shows the no-network tip
                // and still calls back once.
                Engine.Reachability = NetworkReachability.NotReachable;
                Probe probe = Send(run, "a=1");
                Assert.Equal(new object[] { "没有网络连接", 1 }, new object[] { run.Text("TipsLabel"), probe.Backs });
                run.Do("click Bg");
                // A failure right after the first tip opens no new one.
                Send(run, "a=1");
                Assert.DoesNotContain("UIViewCommonTips", run.Do());
            }
        }

        [Fact]
        public void HandlerAndReadersFollowTheRules()
        {
            string names = string.Empty;
            // Collects each handler's type name minus its six-character prefix for ids 3 to 9 in
            // order.
            for (int id = 3; id <= 9; id++)
                names += HttpMessageHandler.Handle(id).GetType().Name.Substring(6) + " ";
            Assert.Equal("UserLogin GetIndexChart GetCommission GetMyOtherUser GetUserDetails GetMyMessageList OutLogin ", names);
            Assert.Null(HttpMessageHandler.Handle(2));
            Assert.Null(HttpMessageHandler.Handle(10));

            PK_SC_GetMyOtherUser users = new PK_SC_GetMyOtherUser();
            // Loose values are accepted: hasmore "TRUE" and upordown 2 read true, allnum "12"
            // parses to 12, levelone true becomes 1 and leveltwo 2.7 is cut to 2.
            users.DecodeJson(JsonMapper.ToObject("{\"list\":[],\"hasmore\":\"TRUE\",\"upordown\":2,\"allnum\":\"12\",\"levelone\":true,\"leveltwo\":2.7}"));
            Assert.Equal(new[] { 12, 1, 2 }, new[] { users.data.myUserNum, users.data.oneGradeNum, users.data.twoGradeNum });
            Assert.True(users.hasMore && users.upOrDown);
            users = new PK_SC_GetMyOtherUser();
            // Fallbacks: "yes" and 0 read false, while "many", null and the missing leveltwo all
            // give 0.
            users.DecodeJson(JsonMapper.ToObject("{\"list\":[],\"hasmore\":\"yes\",\"upordown\":0,\"allnum\":\"many\",\"levelone\":null}"));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { users.data.myUserNum, users.data.oneGradeNum, users.data.twoGradeNum });
            Assert.False(users.hasMore || users.upOrDown);
            PK_SC_GetMyMessageList messages = new PK_SC_GetMyMessageList();
            // This reader takes upOrDown in camel case and reads the string "true" as true.
            messages.DecodeJson(JsonMapper.ToObject("{\"list\":[],\"hasmore\":false,\"upOrDown\":\"true\"}"));
            Assert.False(messages.hasmore);
            Assert.True(messages.upOrDown);
        }
    }
}
