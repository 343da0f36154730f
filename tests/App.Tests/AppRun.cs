using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

// The app and its stand-ins keep process-wide state, as one app does: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// One run of the app as the player starts it, against a back-end stand-in on a free port of
    /// 127.0.0.1 with the test's own data; the scene and the app's singletons start fresh.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public readonly Server.BackEnd Server;
        public readonly Player.Host Host;
        public readonly E.AppManager App;
        public readonly string Address;
        public readonly StringWriter ServerLog = new StringWriter();
        private readonly string _dataFile;

        public AppRun(string data = null, bool signIn = false)
        {
            Reset();
            int port = FreePort();
            Address = "127.0.0.1:" + port + "/S/";
            _dataFile = Path.Combine(AppContext.BaseDirectory, "test-data-" + port + ".json");
            File.WriteAllText(_dataFile, data ?? Data());
            Server = new Server.BackEnd(_dataFile, port) { Log = TextWriter.Synchronized(ServerLog) };
            Server.Start();
            Host = new Player.Host(TextWriter.Null);
            App = Host.Boot(Address, Path.Combine(Path.GetTempPath(), "app-tests-" + port));
            Host.Wait(1);
            if (signIn)
                SignIn();
        }

        /// <summary>
        /// Runs the player's commands, then frames until the back-end's replies are in.
        /// </summary>
        public string Do(params string[] commands)
        {
            foreach (string command in commands)
                Host.Do(command);
            Settle();
            return Host.Show();
        }

        /// <summary>
        /// Runs frames until no request is pending and the screen stays the same.
        /// </summary>
        public void Settle()
        {
            string before = null;
            for (int i = 0, still = 0; i < 1000 && still < 3; i++)
            {
                Engine.RunFrame();
                Thread.Sleep(2);
                string now = Host.Show();
                still = Engine.PendingRequests == 0 && now == before ? still + 1 : 0;
                before = now;
            }
        }

        public string Text(string path)
        {
            return Player.Host.Visible(Host.Find(path).GetComponent<UILabel>().text);
        }

        public void SignIn()
        {
            Do("type Team demo", "type User agent", "type Password 123456", "click BtnLogin");
        }

        public void Dispose()
        {
            Server.Dispose();
            Engine.UnloadScene();
            File.Delete(_dataFile);
        }

        /// <summary>
        /// An empty scene, no listeners, no scheduled jobs, and every singleton of the app unset.
        /// </summary>
        public static void Reset()
        {
            Engine.LogWriter = null;
            Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Engine.UnloadScene();
            Assembly app = typeof(E.AppManager).Assembly;
            ((IDictionary)app.GetType("MessengerTable").GetField("_events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            JobScheduler.Clear();
            foreach (Type type in app.GetTypes())
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters && f.FieldType.Assembly == app && f.FieldType.IsClass)
                        f.SetValue(null, null);
                }
            }
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Team "demo": account 1 "agent" (password 123456) and the frozen account 2 "frozen"; the
        /// agent's users 3.. (grade i%4, reviewed on even ids, signed on ids divisible by 3,
        /// created i%5 days ago), one commission each (money = id, one more of 0.5 for user 3), and
        /// its messages 1...
        /// </summary>
        public static string Data(int users = 25, int messages = 22)
        {
            StringBuilder sb = new StringBuilder("{\"users\":[");
            sb.Append("{\"id\":1,\"team\":\"demo\",\"account\":\"agent\",\"password\":\"123456\",\"name\":\"张三\",\"phone\":\"13800000001\",\"grade\":3,\"reviewed\":true,\"signed\":true,\"daysAgo\":90},");
            sb.Append("{\"id\":2,\"team\":\"demo\",\"account\":\"frozen\",\"password\":\"123456\",\"frozen\":true,\"daysAgo\":90}");
            for (int i = 3; i < users + 3; i++)
                sb.AppendFormat(",{{\"id\":{0},\"account\":\"u{0:D3}\",\"name\":\"用户{0}\",\"phone\":\"1390000{0:D4}\",\"grade\":{1},\"reviewed\":{2},\"signed\":{3},\"parent\":1,\"daysAgo\":{4}}}",
                    i, i % 4, i % 2 == 0 ? "true" : "false", i % 3 == 0 ? "true" : "false", i % 5);
            sb.Append("],\"commissions\":[{\"id\":1,\"owner\":1,\"user\":3,\"daysAgo\":1,\"days\":2,\"payee\":\"王五\",\"money\":0.5}");
            for (int i = 3; i < users + 3; i++)
                sb.AppendFormat(",{{\"id\":{0},\"owner\":1,\"user\":{0},\"daysAgo\":{1},\"days\":30,\"payee\":\"王五\",\"money\":{0}}}", i, i % 9);
            sb.Append("],\"messages\":[");
            for (int i = 1; i <= messages; i++)
                sb.AppendFormat("{0}{{\"id\":{1},\"owner\":1,\"title\":\"消息{1}\",\"content\":\"内容{1}\"}}", i > 1 ? "," : string.Empty, i);
            return sb.Append("]}").ToString();
        }
    }
}
