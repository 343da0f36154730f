// Stand-in for the Unity engine (not available here): WWW requests over HTTP that run beside the
// frames, and the texture types they hand back.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs WWW requests on HttpClient beside the frames, counting the unfinished ones in _pending,
    /// and hands back textures that carry only a size.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// A GET, or a form POST when a form is given. A URL without a scheme means http://.
    /// </summary>
    public class WWW : IDisposable
    {
        internal static int _pending;
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private volatile bool _isDone;
        private string _error;
        private byte[] _bytes = new byte[0];

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Run(url.Contains("://") ? url : "http://" + url, form);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            // Only 0 or 1 in this stub, unlike Unity, whose progress also reports values between
            // them while a download runs.
            get { return _isDone ? 1f : 0f; }
        }

        /// <summary>
        /// Null while running and after a 2xx reply.
        /// </summary>
        public string error
        {
            get { return _isDone ? _error : null; }
        }

        public byte[] bytes
        {
            get { return _isDone ? _bytes : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// A Texture2D when the bytes are a PNG or JPEG, else null.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
                // A JPEG gives a 0 by 0 texture in this stub, unlike Unity, which gives the
                // image's real size.
                if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF)
                    return new Texture2D(0, 0);
                return null;
            }
        }

        private async void Run(string address, WWWForm form)
        {
            Interlocked.Increment(ref _pending);
            try
            {
                HttpResponseMessage response = form == null
                    ? await _client.GetAsync(address, _cancel.Token)
                    : await _client.PostAsync(address, new FormUrlEncodedContent(form._fields), _cancel.Token);
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            _isDone = true;
            Interlocked.Decrement(ref _pending);
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A renderer part: it holds its settings and renders nothing.
    /// </summary>
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public void Release()
        {
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32
    }

    public enum FilterMode
    {
        Bilinear = 1
    }
}
