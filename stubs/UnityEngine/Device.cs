// Stand-in for the Unity engine (not available here): time, application, screen, device, input,
// logging and the renderer parts, which hold their settings and draw nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)_clock.Elapsed.TotalSeconds; }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        internal static string _persistentDataPath;
        internal static NetworkReachability _reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// A folder that exists; the host may set another (Engine.DataPath).
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                    Engine.DataPath = Path.Combine(Path.GetTempPath(), "app-data");
                return _persistentDataPath;
            }
        }

        public static int targetFrameRate { get; set; }

        public static NetworkReachability internetReachability
        {
            get { return _reachability; }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;

        public static int height { get; private set; } = 1280;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        private static string _id;

        /// <summary>
        /// Stable for this machine.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id") : Environment.MachineName;
                    _id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return _id;
            }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        /// <summary>
        /// True during the one frame after the host pressed the key (Engine.PressKey).
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Scene.KeysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("log", message);
        }

        public static void LogWarning(object message)
        {
            Write("warning", message);
        }

        public static void LogError(object message)
        {
            Engine.Errors.Add(message + string.Empty);
            Write("error", message);
        }

        private static void Write(string kind, object message)
        {
            if (Engine.LogWriter != null)
                Engine.LogWriter.WriteLine("[" + kind + "] " + message);
        }
    }

    public enum CameraClearFlags
    {
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public float depth;
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        public int cullingMask;
        public float orthographicSize;
        public bool orthographic;
        public float nearClipPlane;
        public float farClipPlane;
        public RenderTexture targetTexture;

        public void Render()
        {
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }
}
