/*
 * Renders a GameObject offscreen into a RenderTexture with a dedicated orthographic camera.
 * Instance creates the worker on first access, with its camera as a child of the UI root that sees
 * only the GUI2DEffect layer. TakePicture moves the object onto that layer, replaces any earlier
 * texture, renders once, and then parents the object under the camera. ReleaseTexture detaches and
 * destroys the texture, and StopRendering and BeginRendering toggle the camera.
 */
using UnityEngine;

namespace E
{
    // photo摄像
    public class PhotographyWorker
    {
        private static PhotographyWorker _instance;
        private Camera _camera;
        private RenderTexture _targetTexture;
        private int _width;
        private int _height;

        private PhotographyWorker()
        {

        }

        private void Init()
        {
            InitCamera();
        }

        public static PhotographyWorker Instance {
            get {
                if (_instance == null)
                {
                    _instance = new PhotographyWorker();
                    _instance.Init();
                }
                return _instance;
            }
        }

        private void InitCamera()
        {
            // Depth -1 orders this camera before cameras with higher depth. An orthographic size
            // of 1 spans 2 units vertically, and the near and far planes at -2 and 2 capture a
            // 4-unit slice. The camera sits 1000 units to the left of the UI root.
            _camera = NGUITools.AddChild<Camera>(GUIManager.Instance.CachedUIRoot.gameObject);
            _camera.depth = -1;
            _camera.clearFlags = CameraClearFlags.SolidColor;
            _camera.backgroundColor = Color.white;
            _camera.cullingMask = 1 << (int)SceneLayer.GUI2DEffect;
            _camera.orthographicSize = 1;
            _camera.orthographic = true;
            _camera.nearClipPlane = -2;
            _camera.farClipPlane = 2;
            _camera.transform.localPosition = Vector3.left * 1000;
        }

        /// <summary>
        /// The returned texture stays owned by the worker and is destroyed by the next TakePicture
        /// or ReleaseTexture, so callers cannot hold it past either call. Render runs before the
        /// object is reparented, so on the first call for an object the picture uses the object's
        /// position at that moment.
        /// </summary>
        public RenderTexture TakePicture(GameObject go, int width, int height)
        {
            if (_targetTexture != null)
            {
                ReleaseTexture();
            }
            GUITools.SetLayerIncludeChild(go.transform, SceneLayer.GUI2DEffect, true);
            // Holds a 16-bit depth buffer in ARGB32 with bilinear filtering, sized as the caller
            // asks.
            _targetTexture = new RenderTexture(width, height, 16, RenderTextureFormat.ARGB32);
            _targetTexture.filterMode = FilterMode.Bilinear;
            _width = width;
            _height = height;
            _camera.targetTexture = _targetTexture;
            _camera.Render();
            if (go.transform.parent != _camera.transform)
            {
                go.transform.parent = _camera.transform;
                go.transform.localPosition = new Vector3(-13, 88);// hot code！！
            }
            return _targetTexture;
        }

        public Camera GetCamera()
        {
            return _camera;
        }

        /// <summary>
        /// Works with no texture present. The camera is detached from the texture before the
        /// texture is released and destroyed.
        /// </summary>
        public void ReleaseTexture()
        {
            if (_camera != null)
            {
                _camera.targetTexture = null;
            }
            if (_targetTexture != null)
            {
                _targetTexture.Release();
                Object.Destroy(_targetTexture);
            }
            _targetTexture = null;
        }

        /// <summary>
        /// Only releases the texture; the camera and the singleton remain.
        /// </summary>
        public void DestroyWorker()
        {
            ReleaseTexture();
        }

        public void StopRendering()
        {
            _camera.enabled = false;
        }

        public void BeginRendering()
        {
            _camera.enabled = true;
        }
    }
}
