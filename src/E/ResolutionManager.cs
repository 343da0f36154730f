/*
 * Caches the screen size, its halves and a view height, along with UI-space pixel sizes from
 * GUITools and the per-axis ratio between the two. Only Init recomputes them, so they go stale
 * after a resolution change until Init runs again. The static accessors read _instance directly,
 * so Instance has to be touched and Init called before any of them. The conversion methods map
 * screen positions or deltas into UI space.
 */
using UnityEngine;

namespace E
{
    #region ResolutionManager

    [System.Serializable]
    public class ResolutionManager
    {
        private static ResolutionManager _instance;

        [SerializeField]
        private int _curHeight;
        [SerializeField]
        private int _curHalfHeight;
        [SerializeField]
        private int _curViewHeight;
        [SerializeField]
        private int _curWidth;
        [SerializeField]
        private int _curHalfWidth;
        private int _uiScreenWidth; // 以像素指定，以UI尺度缩放后的纹理的理论尺寸（以1280与1920的宽之比来衡量放大倍数）
        private int _uiScreenHeight;// 以像素指定，以UI尺度缩放后的纹理的理论尺寸（以720与1080的高之比来衡量放大倍数）
        private int _halfUIScreenWidth;
        private int _halfUIScreenHeight;
        private Vector2 _screenToUIFactor;

        public static ResolutionManager Instance
        {
            get { return _instance ?? (_instance = new ResolutionManager()); }
        }

        /// <summary>
        /// Reads _instance rather than Instance, so it throws a NullReferenceException until
        /// Instance has been accessed.
        /// </summary>
        public static int Width
        {
            get {return _instance._curWidth;}
        }

        public static int Height
        {
            get { return _instance._curHeight; }
        }

        public static int HalfWidth
        {
            get { return _instance._curHalfWidth; }
        }

        public static int HalfHeight
        {
            get { return _instance._curHalfHeight; }
        }

        public static int ViewHeight
        {
            get { return _instance._curViewHeight; }
        }

        public static int UIScreenHeight
        {
            get
            {
                return _instance._uiScreenHeight;
            }
        }

        public static int UIScreenWidth
        {
            get
            {
                return _instance._uiScreenWidth;
            }
        }

        public static int HalfUIScreenHeight
        {
            get
            {
                return _instance._halfUIScreenHeight;
            }
        }

        public static int HalfUIScreenWidth
        {
            get
            {
                return _instance._halfUIScreenWidth;
            }
        } 

        /// <summary>
        /// 以像素指定，UI尺寸与实际尺寸的映射比例
        /// </summary>
        public static Vector2 ScreenToUIFactor
        {
            get
            {
                return _instance._screenToUIFactor;
            }
        }

        public bool Init()
        {
            Recalc();
            return true;
        }

        /// <summary>
        /// Uses integer division. Example: a height of 1080 gives a half of 540 and a view height
        /// of 1080*4/7 = 617, truncated. A UI width of 1280 on a screen width of 1920 gives an x
        /// factor of about 0.667.
        /// </summary>
        private void Recalc()
        {
            _curHeight = Screen.height;
            _curHalfHeight = _curHeight/2;
            _curViewHeight = _curHeight*4/7;
            _curWidth = Screen.width;
            _curHalfWidth = _curWidth/2;
            // 获取UI尺寸
            _uiScreenWidth = GUITools.GetUIPixelWidthRelativeToScreen();
            _uiScreenHeight = GUITools.GetUIPixelHeightRelativeToScreen();
            _halfUIScreenWidth = _uiScreenWidth/2;
            _halfUIScreenHeight = _uiScreenHeight/2;
            _screenToUIFactor = new Vector2(_uiScreenWidth*1.0f/_curWidth, _uiScreenHeight*1.0f/_curHeight);
        }

        /// <summary>
        /// 传入一个TouchPosition，以UI分辨率进行更改
        /// </summary>
        /// <param name="ori"></param>
        /// <param name="forceInt"></param>
        /// <returns></returns>
        public static Vector3 ScreenToUIScreen(Vector3 ori,bool forceInt = true)
        {
            // Recentres on the screen middle, then scales. Example: on a 1920x1080 screen with
            // factor 0.667, point (1920, 540) becomes (640, 0). z is restored after rounding, so
            // MakePixelPerfect cannot change it.
            Vector3 ret = new Vector3((ori.x - _instance._curHalfWidth) * _instance._screenToUIFactor.x, (ori.y - _instance._curHalfHeight) * _instance._screenToUIFactor.y, 0);
            if (forceInt)
            {
                ret = GUITools.MakePixelPerfect(ret, false); 
            }
            ret.z = ori.z;
            return ret;
        }

        /// <summary>
        /// Only scales and does not recentre, so it suits deltas and sizes rather than positions.
        /// </summary>
        public static Vector2 ScreenToUIScreen(Vector2 ori)
        {
            return new Vector2(ori.x*_instance._screenToUIFactor.x, ori.y*_instance._screenToUIFactor.y);
        }
    }

    #endregion ResolutionManager
}
