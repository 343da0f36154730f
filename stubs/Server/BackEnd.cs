// Stand-in for the app's back-end (which cannot be had here): the HTTP server and its actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Serves the app's form POSTs from a data file and the files of public/ to GET, on
    /// http://127.0.0.1:PORT/. Requests are handled one at a time on the listener thread.
    /// </summary>
    public class BackEnd : IDisposable
    {
        private static readonly string[] _grades = { "普通用户", "二级代理", "一级代理", "金牌代理" };
        private static readonly JsonSerializerOptions _jsonOut = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private readonly object _lock = new object();
        private readonly Data _data;
        private readonly string _publicDir;
        private readonly int _port;
        private readonly Dictionary<string, int> _sessions = new Dictionary<string, int>();
        private HttpListener _listener;
        private Thread _thread;

        /// <summary>Texts received by proposal.action, in order.</summary>
        public List<string> Proposals { get; } = new List<string>();

        /// <summary>Gets one line per request served and one per proposal.</summary>
        public TextWriter Log = Console.Out;

        public BackEnd(string dataFile, int port)
        {
            string full = Path.GetFullPath(dataFile);
            _data = Data.Load(full);
            _publicDir = Path.Combine(Path.GetDirectoryName(full), "public");
            _port = port;
        }

        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "BackEnd" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener == null)
            {
                return;
            }
            _listener.Close();
            _listener = null;
            _thread.Join(2000);
        }

        public void Dispose()
        {
            Stop();
        }

        private void Loop()
        {
            HttpListener listener = _listener;
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Serve(ctx);
                }
                catch (Exception e)
                {
                    WriteLog("error: " + e.Message);
                    ctx.Response.Abort();
                }
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath;
            string action = path.Substring(path.LastIndexOf('/') + 1);
            int status = 200;
            byte[] body = null;
            string type = "application/json; charset=utf-8";
            string note;
            if (req.HttpMethod == "GET")
            {
                string file = Path.Combine(_publicDir, action);
                if (action.Length > 0 && !action.Contains("..") && !action.Contains('\\') && File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    type = ext == ".html" ? "text/html; charset=utf-8" : ext == ".png" ? "image/png" : "text/plain";
                }
                else
                {
                    status = 404;
                }
                note = "GET " + path + " -> " + status;
            }
            else if (req.HttpMethod == "POST")
            {
                Dictionary<string, string> form = ReadForm(req);
                string uid = Get(form, "uid");
                Dictionary<string, object> reply;
                lock (_lock)
                {
                    reply = Post(action, uid, form, out status);
                }
                if (reply != null)
                {
                    body = JsonSerializer.SerializeToUtf8Bytes(reply, _jsonOut);
                }
                note = "POST " + path + " action=" + action + " uid=" + uid + " -> "
                    + (reply != null ? "protocolId " + reply["protocolId"] : status.ToString());
            }
            else
            {
                status = 405;
                note = req.HttpMethod + " " + path + " -> " + status;
            }
            HttpListenerResponse res = ctx.Response;
            res.StatusCode = status;
            if (body != null)
            {
                res.ContentType = type;
                res.ContentLength64 = body.Length;
                res.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                res.ContentLength64 = 0;
            }
            res.Close();
            WriteLog(note);
        }

        private void WriteLog(string line)
        {
            lock (_lock)
            {
                Log?.WriteLine(line);
                Log?.Flush();
            }
        }

        /// <summary>
        /// Runs one action. Returns the JSON reply, or null with the status for an empty body.
        /// </summary>
        private Dictionary<string, object> Post(string action, string uid, Dictionary<string, string> f, out int status)
        {
            status = 200;
            if (action == "login.action")
            {
                User u = _data.Users.FirstOrDefault(x => x.Password != "" && x.Team == Get(f, "systemid")
                    && x.Account == Get(f, "username") && x.Password == Get(f, "password"));
                if (u != null && !u.Frozen)
                {
                    _sessions[uid] = u.Id;
                }
                return Reply(3, "info", u == null ? 1 : u.Frozen ? 0 : 2);
            }
            int me;
            if (!_sessions.TryGetValue(uid, out me))
            {
                status = 403;
                return null;
            }
            switch (action)
            {
                case "cis.action":
                    return Chart(me);
                case "su.action":
                    return Users(me, f);
                case "sbi.action":
                    return Commissions(me, f);
                case "ui.action":
                    return Reply(7, "ru", UserItem(FindUser(me)));
                case "":
                    return Messages(me, f);
                case "exit.action":
                    _sessions.Remove(uid);
                    return Reply(9);
                case "proposal.action":
                    string text = Get(f, "content");
                    Proposals.Add(text);
                    Log?.WriteLine("proposal from " + FindUser(me).Account + ": " + text);
                    return null;
                default:
                    status = 404;
                    return null;
            }
        }

        private Dictionary<string, object> Chart(int me)
        {
            List<object> days = new List<object>();
            for (int i = 6; i >= 0; i--)
            {
                DateTime day = DateTime.Today.AddDays(-i);
                int count = _data.Users.Count(u => u.Parent == me && Created(u) == day);
                days.Add(new { day = day.ToString("MM-dd", CultureInfo.InvariantCulture), count });
            }
            return Reply(4, "list", days, "imgurl", "");
        }

        private Dictionary<string, object> Users(int me, Dictionary<string, string> f)
        {
            DateTime? begin = ParseDate(Get(f, "begin"));
            DateTime? end = ParseDate(Get(f, "end"));
            int us = Int(f, "us", 2);
            int ss = Int(f, "ss", 2);
            int ut = Int(f, "ut", 5);
            List<User> hits = _data.Users
                .Where(u => u.Parent == me && Contains(u, f) && InRange(Created(u), begin, end)
                    && (us != 0 && us != 1 || u.Reviewed == (us == 1))
                    && (ss != 0 && ss != 1 || u.Signed == (ss == 1))
                    && (ut < 0 || ut > 3 || u.Grade == ut))
                .OrderBy(u => u.Id).ToList();
            int cursor = Int(f, "id", 0);
            bool more;
            List<User> page = Page(hits, u => u.Id, cursor, Int(f, "num", 0), out more);
            return Reply(6, "list", page.Select(UserItem).ToList(), "hasmore", more, "upordown", cursor == 0,
                "allnum", hits.Count, "levelone", hits.Count(u => u.Grade == 2), "leveltwo", hits.Count(u => u.Grade == 1));
        }

        private Dictionary<string, object> Commissions(int me, Dictionary<string, string> f)
        {
            DateTime? begin = ParseDate(Get(f, "begin"));
            DateTime? end = ParseDate(Get(f, "end"));
            int ut = Int(f, "ut", 5);
            List<Row> hits = new List<Row>();
            foreach (Commission c in _data.Commissions.Where(c => c.Owner == me).OrderBy(c => c.Id))
            {
                User u = FindUser(c.User) ?? new User { Id = c.User };
                DateTime start = DateTime.Today.AddDays(-c.DaysAgo);
                if (Contains(u, f) && InRange(start, begin, end) && (ut < 0 || ut > 3 || u.Grade == ut))
                {
                    hits.Add(new Row { Id = c.Id, User = u, Start = start, End = start.AddDays(c.Days), Payee = c.Payee, Money = c.Money });
                }
            }
            List<Row> rows = hits;
            if (Int(f, "st", 0) != 1)
            {
                rows = hits.GroupBy(r => r.User.Id).Select(g => new Row
                {
                    Id = g.Key, User = g.First().User, Start = g.Min(r => r.Start), End = g.Max(r => r.End),
                    Payee = g.First().Payee, Money = g.Sum(r => r.Money)
                }).ToList();
            }
            rows = rows.OrderBy(r => r.Id).ToList();
            int cursor = Int(f, "id", 0);
            bool more;
            List<object> list = Page(rows, r => r.Id, cursor, Int(f, "num", 0), out more).Select(r => (object)new
            {
                id = r.Id, tranUserAcc = r.User.Account, tranUserName = r.User.Name, userPhone = r.User.Phone,
                tranUserType = GradeLabel(r.User.Grade), time = Day(r.Start), endTime = Day(r.End),
                broUserName = r.Payee, bro = Money(r.Money)
            }).ToList();
            return Reply(5, "list", list, "hasmore", more, "upordown", cursor == 0,
                "count", hits.Count, "allMoney", Money(hits.Sum(r => r.Money)));
        }

        private Dictionary<string, object> Messages(int me, Dictionary<string, string> f)
        {
            int cursor = Int(f, "id", 0);
            bool more;
            List<Message> mine = _data.Messages.Where(m => m.Owner == me).OrderBy(m => m.Id).ToList();
            List<object> list = Page(mine, m => m.Id, cursor, 10, out more)
                .Select(m => (object)new { id = m.Id, title = m.Title, content = m.Content }).ToList();
            return Reply(8, "list", list, "hasmore", more, "upOrDown", cursor == 0);
        }

        private object UserItem(User u)
        {
            List<User> down = _data.Users.Where(x => x.Parent == u.Id).ToList();
            User parent = u.Parent == 0 ? null : FindUser(u.Parent);
            return new
            {
                id = u.Id, userAccount = u.Account, userName = u.Name, userPhone = u.Phone,
                userType = GradeLabel(u.Grade), comAcc = parent == null ? "" : parent.Account,
                createTime = Day(Created(u)), userState = u.Reviewed ? "已审核" : "未审核",
                signState = u.Signed ? "已签约" : "未签约", userCount = down.Count,
                user1Count = down.Count(x => x.Grade == 2), user2Count = down.Count(x => x.Grade == 1),
                userACount = down.Count(x => !x.Reviewed), userSCount = down.Count(x => !x.Signed), ag = u.Ag
            };
        }

        private User FindUser(int id)
        {
            return _data.Users.FirstOrDefault(u => u.Id == id);
        }

        private static Dictionary<string, object> Reply(int protocolId, params object[] pairs)
        {
            Dictionary<string, object> reply = new Dictionary<string, object> { { "protocolId", protocolId } };
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                reply[(string)pairs[i]] = pairs[i + 1];
            }
            return reply;
        }

        /// <summary>Rows with an id above the cursor, the first num of them (num &lt;= 0 means 20).</summary>
        private static List<T> Page<T>(List<T> rows, Func<T, int> id, int cursor, int num, out bool more)
        {
            num = num <= 0 ? 20 : num;
            List<T> after = rows.Where(r => id(r) > cursor).ToList();
            more = after.Count > num;
            return after.Take(num).ToList();
        }

        private static bool Contains(User u, Dictionary<string, string> f)
        {
            return u.Account.Contains(Get(f, "ua"), StringComparison.OrdinalIgnoreCase)
                && u.Name.Contains(Get(f, "un"), StringComparison.OrdinalIgnoreCase)
                && u.Phone.Contains(Get(f, "up"), StringComparison.OrdinalIgnoreCase);
        }

        private static bool InRange(DateTime day, DateTime? begin, DateTime? end)
        {
            return (begin == null || day >= begin) && (end == null || day <= end);
        }

        /// <summary>Reads the first three numbers as year, month and day; anything else is no date.</summary>
        private static DateTime? ParseDate(string text)
        {
            MatchCollection parts = Regex.Matches(text, @"\d+");
            int y, m, d;
            if (parts.Count >= 3 && int.TryParse(parts[0].Value, out y) && int.TryParse(parts[1].Value, out m)
                && int.TryParse(parts[2].Value, out d) && y >= 1 && y <= 9999 && m >= 1 && m <= 12
                && d >= 1 && d <= DateTime.DaysInMonth(y, m))
            {
                return new DateTime(y, m, d);
            }
            return null;
        }

        private static DateTime Created(User u)
        {
            return DateTime.Today.AddDays(-u.DaysAgo);
        }

        private static string GradeLabel(int grade)
        {
            return grade >= 0 && grade < _grades.Length ? _grades[grade] : _grades[0];
        }

        private static string Day(DateTime day)
        {
            return day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static string Money(decimal money)
        {
            return money.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string Get(Dictionary<string, string> f, string key)
        {
            string value;
            return f.TryGetValue(key, out value) && value != null ? value : "";
        }

        private static int Int(Dictionary<string, string> f, string key, int fallback)
        {
            int value;
            return int.TryParse(Get(f, key).Trim(), out value) ? value : fallback;
        }

        private static Dictionary<string, string> ReadForm(HttpListenerRequest req)
        {
            string text;
            using (StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        private class Row
        {
            public int Id;
            public User User;
            public DateTime Start;
            public DateTime End;
            public string Payee;
            public decimal Money;
        }
    }
}
