// Stand-in for the engine's host (the player that runs the scene on a phone, not available here):
// it loads the scene, runs frames, draws the screen as text and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Host
    {
        private readonly TextWriter _out;

        public Host(TextWriter output)
        {
            _out = output;
        }

        /// <summary>
        /// Sets the screen and the data folder, then loads the scene: the AppManager object.
        /// </summary>
        public E.AppManager Boot(string gameIP, string dataPath)
        {
            Screen.SetResolution(720, 1280, false);
            Engine.DataPath = dataPath;
            E.AppManager app = new GameObject("AppManager").AddComponent<E.AppManager>();
            if (gameIP != null)
                app.GameIP = gameIP;
            return app;
        }

        /// <summary>
        /// Runs one command; false for quit. Commands: show | type PATH TEXT | click PATH | back |
        /// swipe left|right | drag PATH down|up AMOUNT | page URL | open URL | wait FRAMES | quit.
        /// A PATH is the end of an object's path: the frontmost match, or the N-th with #N.
        /// </summary>
        public bool Do(string line)
        {
            string[] words = line.Trim().Split(' ');
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : string.Empty;
            switch (words[0])
            {
                case "":
                    break;
                case "show":
                    _out.Write(Show());
                    break;
                case "type":
                    Type(words[1], rest.Length > words[1].Length ? rest.Substring(words[1].Length + 1) : string.Empty);
                    break;
                case "click":
                    Click(Find(words[1]));
                    break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    break;
                case "swipe":
                    E.AppManager.Instance.SwipeRecognizer.Swipe(words[1] == "left" ? SwipeDirection.Left : SwipeDirection.Right);
                    break;
                case "drag":
                    float amount = float.Parse(words[3]);
                    Find(words[1]).GetComponent<UIScrollView>().Drag(words[2] == "down" ? -amount : amount);
                    break;
                case "page":
                    WebView().ReceiveMessage(rest);
                    break;
                case "open":
                    E.UniWebViewManager.Instance.OpenUrl(rest);
                    break;
                case "wait":
                    Wait(int.Parse(words[1]));
                    break;
                case "quit":
                    return false;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
            return true;
        }

        /// <summary>
        /// Runs frames at the app's target frame rate.
        /// </summary>
        public void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.RunFrame();
                Thread.Sleep(1000 / Math.Max(Application.targetFrameRate, 1));
            }
        }

        public void Type(string path, string text)
        {
            GameObject go = Find(path);
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
                input.value = text;
            else
                go.GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// NGUI's click: the message OnClick to the object, unless its button is disabled.
        /// </summary>
        public void Click(GameObject go)
        {
            UIButton button = go.GetComponent<UIButton>();
            if (button != null && !button.isEnabled)
                throw new InvalidOperationException(go.name + " is disabled");
            go.SendMessage("OnClick");
        }

        /// <summary>
        /// The frontmost (last) active object whose path ends with path, or its N-th for path#N.
        /// </summary>
        public GameObject Find(string path)
        {
            int n = 0;
            int hash = path.LastIndexOf('#');
            if (hash > 0)
            {
                n = int.Parse(path.Substring(hash + 1));
                path = path.Substring(0, hash);
            }
            List<GameObject> matches = new List<GameObject>();
            foreach (KeyValuePair<string, GameObject> pair in Objects())
            {
                if (pair.Key == path || pair.Key.EndsWith("/" + path))
                    matches.Add(pair.Value);
            }
            if (matches.Count == 0 || n > matches.Count)
                throw new ArgumentException("no object " + path);
            return n > 0 ? matches[n - 1] : matches[matches.Count - 1];
        }

        public UniWebView WebView()
        {
            foreach (KeyValuePair<string, GameObject> pair in Objects())
            {
                UniWebView web = pair.Value.GetComponent<UniWebView>();
                if (web != null)
                    return web;
            }
            return null;
        }

        /// <summary>
        /// The active objects by path (without "UI Root/" and "(Clone)"), in the order of the scene.
        /// </summary>
        public List<KeyValuePair<string, GameObject>> Objects()
        {
            List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
            foreach (GameObject root in Engine.Roots)
                Collect(root.transform, root.name == "UI Root" ? null : root.name, list);
            return list;
        }

        private static void Collect(Transform t, string path, List<KeyValuePair<string, GameObject>> list)
        {
            if (!t.gameObject.activeSelf)
                return;
            if (path != null)
                list.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), (path == null ? string.Empty : path + "/") + t.GetChild(i).name.Replace("(Clone)", string.Empty), list);
        }

        /// <summary>
        /// One line an object that shows something: label texts, inputs, sprites, buttons, toggles,
        /// pictures, scroll and refresh state, the web view. A plain label is shown on its parent's
        /// line; #N numbers a path that repeats.
        /// </summary>
        public string Show()
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (KeyValuePair<string, GameObject> pair in Objects())
            {
                int n;
                seen[pair.Key] = n = seen.ContainsKey(pair.Key) ? seen[pair.Key] + 1 : 1;
                if (IsPlainLabel(pair.Value.transform))
                    continue;
                StringBuilder line = new StringBuilder();
                Describe(pair.Value, line);
                for (int i = 0; i < pair.Value.transform.childCount; i++)
                {
                    Transform child = pair.Value.transform.GetChild(i);
                    if (child.gameObject.activeSelf && IsPlainLabel(child))
                        line.Append(" " + child.name + "=\"" + Visible(child.GetComponent<UILabel>().text) + "\"");
                }
                if (line.Length > 0)
                    sb.AppendLine(pair.Key + (n > 1 ? "#" + n : string.Empty) + line);
            }
            return sb.ToString();
        }

        private static bool IsPlainLabel(Transform t)
        {
            return t.parent != null && t.childCount == 0 && t.gameObject.Components.Count == 2 && t.GetComponent<UILabel>() != null;
        }

        private static void Describe(GameObject go, StringBuilder line)
        {
            foreach (Component c in go.Components)
            {
                if (c is UILabel)
                    line.Append(" \"" + Visible(((UILabel)c).text) + "\"");
                else if (c is UIInput)
                    line.Append(" input=\"" + ((UIInput)c).value + "\"");
                else if (c is UISprite && ((UISprite)c).spriteName != string.Empty)
                    line.Append(" sprite=" + ((UISprite)c).spriteName);
                else if (c is UIButton)
                    line.Append(((UIButton)c).isEnabled ? " [button]" : " [disabled]");
                else if (c is UIToggle && ((UIToggle)c).value)
                    line.Append(" [on]");
                else if (c is UITexture)
                    line.Append(((UITexture)c).mainTexture != null ? " [picture]" : " [no picture]");
                else if (c is UIScrollView)
                {
                    UIScrollView s = (UIScrollView)c;
                    line.Append(" scroll y=" + s.transform.localPosition.y + (s.CanDragToGetMore ? " more" : " end") + " state=" + s.DragToRefresh.State);
                }
                else if (c is UniWebView)
                {
                    UniWebView w = (UniWebView)c;
                    line.Append(" web url=" + w.url + (w.Shown ? " shown" : " hidden") + (w.Page == null ? " loading" : " page=" + w.Page.Length + "B"));
                }
            }
        }

        /// <summary>
        /// The text without NGUI's colour tags; text in a colour of alpha 00 shows as a space.
        /// </summary>
        public static string Visible(string text)
        {
            StringBuilder sb = new StringBuilder();
            bool hidden = false;
            foreach (string part in Regex.Split(text ?? string.Empty, @"(\[[0-9a-fA-F]{8}\])"))
            {
                if (Regex.IsMatch(part, @"^\[[0-9a-fA-F]{8}\]$"))
                    hidden = part.EndsWith("00]");
                else
                    sb.Append(hidden ? " " : part);
            }
            return sb.ToString();
        }
    }
}
