/*
 * Downloads a texture from a URL with WWW and advances a LoadingState machine once per Update
 * call. Start stamps the attempt times, opens the request and enters Loading. Update checks for
 * completion and extracts the texture, and it samples progress every ContrastTime seconds to
 * detect a stalled download. It turns failures or a 600-second overrun into an immediate retry
 * through the base Retry, a delayed retry, or the failure event. Reaching Loaded fires the base
 * completion event, and Unload disposes the request and ends in UnLoaded.
 */
using UnityEngine;
using System.Diagnostics;

namespace E
{
    [System.Serializable]    
    public class HttpResourceLoader : AssetLoader
    {
        [SerializeField]
        private LoadingState _loadingState;
        /// <summary>
        /// IsLoading counts both Loading and TryLoadingAgain, and IsWaiting counts only Waiting,
        /// the state held between construction and the first Start.
        /// </summary>
        public enum LoadingState
        {
            Null,
            Waiting,
            Loading,
            TryLoadingAgain,
            Loaded,
            LoadedFailed,
            UnLoading,
            UnLoaded
        }

        /// <summary>
        /// Only sets up state; nothing is fetched until Start is called. The 5 retries match the
        /// count the base Retry log assumes.
        /// </summary>
        public HttpResourceLoader(string path, int version)
        {
            _retryTimes = 5;
            _path = path;
            _version = version;
            _loadingState = LoadingState.Waiting;
        }

        /// <summary>
        /// Resets both timestamps, so the 600-second limit and the stall check measure from this
        /// attempt. A failure creating the request is logged with the URL and rethrown, and the
        /// state stays as it was.
        /// </summary>
        public override void Start()
        {
            string url = string.Empty;
            try
            {
                _startTime = Time.realtimeSinceStartup;
                _lastContrastTime = Time.realtimeSinceStartup;                
                url = _path;
                _www = new WWW(url);                
            }
            catch (System.Exception e)
            {
                TKLog.Log(url + e);
                throw;
            }
            
            _loadingState = LoadingState.Loading;
        }

        protected override void OnLoadingFailed()
        {
            base.OnLoadingFailed();
        }

        public override float GetLoadingProgress()
        {
            if (_loadingState == LoadingState.Waiting || _loadingState == LoadingState.TryLoadingAgain)
            {
                return 0f;
            }
            if (!IsIgnoredResource() && _loadingState == LoadingState.LoadedFailed)
            {
                return 0f;
            }            

            if (_loadingState == LoadingState.Loading)
            {
                // Scaled to 0.95, so a request at half progress reports 0.475, and 1 is reported
                // only after the state leaves Loading.
                return (_www == null) ? 0f : (0.95f * _www.progress);
            }
            return 1f;
        }

        public override bool IsWaiting()
        {
            return _loadingState == LoadingState.Waiting;
        }

        public override bool IsLoading()
        {
            return _loadingState == LoadingState.Loading || _loadingState == LoadingState.TryLoadingAgain;
        }

        public override bool IsLoadFailed()
        {
            return _loadingState == LoadingState.LoadedFailed;
        }

        public override bool IsLoaded()
        {
            return _loadingState == LoadingState.Loaded;
        }

        /// <summary>
        /// A second call logs an error and returns. _texture is kept, so ETexture still returns the
        /// loaded texture.
        /// </summary>
        public override void Unload(bool unloadAllLoadedObjects)
        {
            if (_loadingState == LoadingState.UnLoaded)
            {
                UnityEngine.Debug.LogError("Unload Failed,has unloaded!");
                return;
            }
            
            if (_www != null)
            {
                _www.Dispose();
            }
            _www = null;
            _loadingState = LoadingState.UnLoaded;
        }

        /// <summary>
        /// Has to be called every frame by the owner; nothing advances on its own.
        /// </summary>
        public override void Update()
        {            
            if (_loadingState == LoadingState.Loading)
            {
                if (_www == null)
                {
                    _loadingState = LoadingState.LoadedFailed;
                }
                else if (_www.isDone)
                {                   
                    // An error, or a missing texture below, fails this attempt. Whether to retry is
                    // decided below in the same call. Each read of WWW.texture makes a new
                    // texture, so it is read once, below.
                    if (_www.error != null)
                    {
                       _loadingState = LoadingState.LoadedFailed;
                    }
                    else
                    {
                        if (_texture == null)
                        {                            
                            _texture = _www.texture;
                        }

                        if (_texture == null)
                        {
                            _loadingState = LoadingState.LoadedFailed;
                        }
                        else
                        {
                            _loadingState = LoadingState.Loaded;
                            _www.Dispose();
                            _www = null;
                        }
                    }
                }
                else if (Time.realtimeSinceStartup - _lastContrastTime >= AssetLoader.ContrastTime)
                {
                    // Samples the estimated byte count every 15 s. Example: with _size 1000,
                    // progress 0.4 gives 400, and if the next sample is still 400 then 400 - 400
                    // <= 0 with 400 > 0 counts as a stall. A zero estimate is never treated as a
                    // stall.
                    _lastContrastTime = Time.realtimeSinceStartup;                    
                    float curSize = _size * _www.progress;
                    if (curSize - _contrastSize <= 0 && curSize > 0)
                    {
                        UnityEngine.Debug.LogWarning(_path+" Time.realtimeSinceStartup - _startLoadTime >= 15 : " +_contrastSize + " " + curSize + _www.url);
                        // Stored as the new baseline, so the attempt that Retry starts is compared
                        // against zero on its first sample.
                        curSize = 0;
                        if (!Retry())
                        {
                            _loadingState = LoadingState.LoadedFailed;
                        }
                    }
                    _contrastSize = curSize;
                }

            }
            // Runs on every Update while Loaded, but the completion event clears itself, so
            // handlers fire once.
            if (_loadingState == LoadingState.Loaded)
            {
                OnLoadingComplete();
            }
            else if (_loadingState == LoadingState.LoadedFailed || (_loadingState == LoadingState.Loading && (Time.realtimeSinceStartup - _startTime) > 600f))
            {
                // An attempt still loading after 600 s fails too. More than 2 retries left
                // restarts at once. 1 or 2 left waits in TryLoadingAgain. None left reports failure.
                if (_retryTimes <= 0)
                {
                    // Reached on every later Update while failed with no retries left; the event
                    // clears itself after the first call.
                    OnLoadingFailed();
                }
                else if (_retryTimes <= 2)
                {
                    _loadingState = LoadingState.TryLoadingAgain;
                }
                else
                {
                    Retry();
                }
            }
            else if (_loadingState == LoadingState.TryLoadingAgain)
            {
                // Measured from the last attempt's start. Example: an attempt started at t=100 and
                // failed at t=105 retries after t=110, while an attempt that ran for more than 10
                // s retries on the next Update.
                if ((Time.realtimeSinceStartup - _startTime) > DelayRetryTime)
                {
                    Retry();
                }
            }
        }
    }
}
