/*
 * Abstract base for loaders that fetch a texture through a WWW request and report the result
 * through events. Subclasses drive the state through Update and answer the abstract state queries.
 * The base supplies completion and failure events that each fire once, a completion test built on
 * the state queries, and a retry helper. The retry helper disposes the current request, spends one
 * retry, bumps the version and calls the subclass Start again. The protected fields hold timing,
 * size, retry and texture state that subclasses read and write.
 */
using UnityEngine;

namespace E
{
    [System.Serializable]
    public abstract class AssetLoader
    {
        /// <summary>
        /// Seconds HttpResourceLoader waits, counted from the start of the last attempt, before
        /// leaving TryLoadingAgain.
        /// </summary>
        protected const float DelayRetryTime = 10f;
        protected const float ContrastTime = 15f;

        protected float _contrastSize;
        protected bool _isEncrypted;
        protected float _lastContrastTime;
        protected short _retryTimes;
        protected int _size;
        protected float _startTime;
        [SerializeField]
        protected string _path;
        protected Texture _texture;
        protected int _version;
        protected WWW _www;

        public event LoadingCompleteDelegate EventLoadingComplete;
        public event LoadingFailedDelegate EventLoadingFailed;

        public WWW WWW
        {
            get { return _www; }
        }

        public string Path
        {
            get { return _path; }
        }

        public Texture ETexture
        {
            get { return _texture; }
        }

        public abstract void Start();

        public abstract float GetLoadingProgress();

        public abstract bool IsWaiting();

        public abstract bool IsLoading();

        public abstract bool IsLoadFailed();

        public abstract bool IsLoaded();

        public abstract void Unload(bool unloadAllLoadedObjects);

        public abstract void Update();

        /// <summary>
        /// Clears the event after invoking it, so each handler runs at most once even though Update
        /// may call this on every frame while loaded.
        /// </summary>
        protected void OnLoadingComplete()
        {
            if (EventLoadingComplete != null)
            {
                EventLoadingComplete(this);
                EventLoadingComplete = null;
            }
        }

        protected virtual void OnLoadingFailed()
        {
            if (EventLoadingFailed != null)
            {
                EventLoadingFailed(this);
                EventLoadingFailed = null;
            }
        }

        /// <summary>
        /// Because IsIgnoredResource returns true, a failed load also counts as completed, so true
        /// only means no attempt is waiting or running.
        /// </summary>
        public bool IsCompleted()
        {
            if (IsWaiting() || IsLoading())
            {
                return false;
            }
            if (!IsIgnoredResource() && IsLoadFailed())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The log count assumes a start of 5 retries, as HttpResourceLoader sets: the first retry
        /// drops 5 to 4 and logs 1. Returns false, and leaves _www null, when no retries remain.
        /// </summary>
        protected bool Retry()
        {
            if (_www != null)
            {
                _www.Dispose();
                _www = null;
            }
            if (_retryTimes > 0)
            {
                _retryTimes--;
                _version++;
                Start();
                TKLog.Log("Retry:" + _path + " RetryTimes : " + (5 - _retryTimes));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true, so the failure checks guarded by it in IsCompleted and GetLoadingProgress
        /// never apply.
        /// </summary>
        protected bool IsIgnoredResource()
        {
            return true;
        }
    }
}
