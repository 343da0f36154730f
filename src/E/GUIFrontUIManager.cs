using System;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// Screens in front: opened and closed through GUIManager, in the order kept here, so that the
    /// back key and swipes go to the newest one that is still open.
    /// </summary>
    public class GUIFrontUIManager
    {
        private static GUIFrontUIManager _instance;
        private readonly List<UICtrlBase> _opened = new List<UICtrlBase>();

        public static GUIFrontUIManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GUIFrontUIManager();
                return _instance;
            }
        }

        public T OpenUI<T>(object value = null, bool ignoreAnim = false) where T : UICtrlBase, new()
        {
            T ctrl = GUIManager.Instance.OpenUI<T>(value, ignoreAnim);
            _opened.Remove(ctrl);
            _opened.Add(ctrl);
            return ctrl;
        }

        public void CloseUI<T>(bool ignoreAnim = false) where T : UICtrlBase
        {
            GUIManager.Instance.CloseUI<T>(ignoreAnim);
        }

        public void CloseUI(UICtrlBase ctrl, bool ignoreAnim = false)
        {
            GUIManager.Instance.CloseUI(ctrl, ignoreAnim);
        }

        /// <summary>
        /// True when a front screen took the event.
        /// </summary>
        public bool AndroidReturnEvent()
        {
            return Hand(ctrl => ctrl.AndroidReturnEvent());
        }

        public bool SwipeLeftEvent()
        {
            return Hand(ctrl => ctrl.SwipeLeftEvent());
        }

        /// <summary>
        /// The screens have no right-swipe handling: an open front screen only takes the event.
        /// </summary>
        public bool SwipeRightEvent()
        {
            return Hand(null);
        }

        private bool Hand(Action<UICtrlBase> handler)
        {
            for (int i = _opened.Count - 1; i >= 0; i--)
            {
                if (_opened[i].IsOpen)
                {
                    if (handler != null)
                        handler(_opened[i]);
                    return true;
                }
            }
            return false;
        }
    }
}
