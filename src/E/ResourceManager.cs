/*
 * Singleton front end over an AssetManager that hands out one texture loader per URL. Retrieve
 * reuses the loader the AssetManager already holds or requests one that loads from cache or
 * downloads. It then attaches handlers to a loader still in progress, or calls back at once for a
 * loader already done, with each callback gated by a condition delegate. RetrieveUIMaterial builds
 * on Retrieve to fill a UITexture, hiding it until the texture arrives. Update forwards to
 * AssetManager.Update.
 */
using UnityEngine;
using System;
using System.IO;

namespace E
{
    public class ResourceManager
    {
        private static ResourceManager _instance;
        private AssetManager _assetManager;

        private ResourceManager()
        {
            _assetManager = new AssetManager();
        }

        public static ResourceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourceManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns true when nothing is in progress, and that includes a failed load, because
        /// IsCompleted counts failure as completed. The condition uses Unity's null comparison, so
        /// a destroyed UITexture makes the callbacks skip the widget.
        /// </summary>
        public bool RetrieveUIMaterial(
            string url, 
            UITexture uiTexture, 
            Action loadComplete = null, 
            Action loadFailed = null,
            bool makeTexturePerfect = false)
        {
            // Hidden until a texture arrives, and it stays hidden if the load fails.
            uiTexture.alpha = 0f;
            AssetLoader loader = Retrieve(
                url, 
                delegate
                {
                    return uiTexture != null;
                }, 
                delegate(UnityEngine.Object o)
                {
                    Texture texture = (Texture) o;
                    if (texture != null)
                    {
                        if (uiTexture != null)
                        {
                            uiTexture.mainTexture = texture;
                            if (makeTexturePerfect)
                            {
                                uiTexture.MakePixelPerfect();
                            }
                            uiTexture.alpha = 1f;
                        }
                        if (loadComplete != null)
                        {
                            loadComplete();
                        }
                    }
                    else
                    {
                        // A null texture is logged as an error, but loadComplete is still called.
                        if (loadComplete != null)
                        {
                            TKLog.LogError("RetrieveUIMaterial called but loadcomplete is invalid!!");
                            loadComplete();
                        }
                    }
                }, 
                delegate(string s)
                {
                    if (loadFailed != null)
                    {
                        loadFailed();
                    }
                });

            if (loader != null && loader.IsCompleted())
            {
                return true;
            }
            return false;
        }

        public AssetLoader Retrieve(
            string url, 
            Func<bool> condition = null, 
            Action<UnityEngine.Object> loadComplete = null, 
            Action<string> loadFailed = null)
        {
            if (condition == null)
            {
                condition = delegate { return true; };
            }
            // An empty URL fails synchronously, with the condition still applied, and returns
            // null.
            if (string.IsNullOrEmpty(url))
            {
                if (loadFailed != null && condition())
                {
                    loadFailed("Load Failed");
                }
                return null;
            }
            AssetLoader loader = _assetManager.Retrieve(url);
            if (loader == null)
            {
                loader = this.LoadFromCacheOrDownload(url);
            }
            // The handlers attach to events that fire once, and every caller for the same URL adds
            // its own handler, so each caller's condition is checked when the event fires.
            if (loader.IsWaiting() || loader.IsLoading())
            {
                if (loadComplete != null)
                {
                    loader.EventLoadingComplete += delegate(AssetLoader e)
                    {
                        if (condition())
                        {
                            loadComplete(e.ETexture);
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning("Cancel Callback cause Condition is false: " + e.Path);
                        }
                    };
                }
                if (loadFailed != null)
                {
                    loader.EventLoadingFailed += delegate(AssetLoader e)
                    {
                        if (condition())
                        {
                            loadFailed("Load Failed");
                        }
                    };
                }
            }
            else if (loader.IsLoaded())
            {
                // An already loaded texture is delivered synchronously, before Retrieve returns.
                if (loadComplete != null && condition())
                {
                    loadComplete(loader.ETexture);
                }
                if (loadFailed != null && condition())
                {
                    loader.EventLoadingFailed += delegate (AssetLoader e)
                    {
                        loadFailed(null);
                    };
                }                
            }
            // A loader that had already failed gets no handler and no callback; callers can tell
            // from the returned loader's state.
            return loader;
        }

        public AssetLoader LoadFromCacheOrDownload(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            // The true argument is passed through to AssetManager as given.
            return _assetManager.LoadFromCacheOrDownload(url, true);
        }

        public void Update()
        {
            _assetManager.Update();
        }
    }
}
