using UnityEngine;

namespace E
{
    /// <summary>
    /// The scene object that picture downloads belong to; CreateSingleton makes its one object.
    /// </summary>
    public class AsyncImageDownload : MonoBehaviour
    {
        private static AsyncImageDownload _instance;

        public static AsyncImageDownload CreateSingleton()
        {
            if (_instance == null)
                _instance = new GameObject("AsyncImageDownload").AddComponent<AsyncImageDownload>();
            return _instance;
        }
    }
}
