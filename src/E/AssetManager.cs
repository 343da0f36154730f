using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// Keeps one loader per address and updates them every frame.
    /// </summary>
    public class AssetManager
    {
        private readonly Dictionary<string, AssetLoader> _loaders = new Dictionary<string, AssetLoader>();

        /// <summary>
        /// The loader held for url, or null.
        /// </summary>
        public AssetLoader Retrieve(string url)
        {
            AssetLoader loader;
            return _loaders.TryGetValue(url, out loader) ? loader : null;
        }

        public AssetLoader LoadFromCacheOrDownload(string url, bool start)
        {
            AssetLoader loader = new HttpResourceLoader(url, 0);
            _loaders[url] = loader;
            if (start)
                loader.Start();
            return loader;
        }

        public void Update()
        {
            foreach (AssetLoader loader in new List<AssetLoader>(_loaders.Values))
                loader.Update();
        }
    }
}
