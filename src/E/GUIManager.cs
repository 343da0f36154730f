using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// The UI root: creates each controller once, opens and closes it, and runs the controllers'
    /// Update every frame.
    /// </summary>
    public class GUIManager : MonoBehaviour
    {
        private static GUIManager _instance;
        private readonly Dictionary<Type, UICtrlBase> _ctrls = new Dictionary<Type, UICtrlBase>();

        /// <summary>
        /// Created with its "UI Root" object on first use.
        /// </summary>
        public static GUIManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GameObject("UI Root").AddComponent<GUIManager>();
                return _instance;
            }
        }

        public Transform CachedUIRoot
        {
            get { return transform; }
        }

        /// <summary>
        /// Null before the controller was first opened.
        /// </summary>
        public T GetUI<T>() where T : UICtrlBase
        {
            UICtrlBase ctrl;
            return _ctrls.TryGetValue(typeof(T), out ctrl) ? (T)ctrl : null;
        }

        public T OpenUI<T>(object value = null, bool ignoreAnim = false) where T : UICtrlBase, new()
        {
            T ctrl = GetUI<T>();
            if (ctrl == null)
            {
                ctrl = new T();
                _ctrls[typeof(T)] = ctrl;
                ctrl.Awake();
            }
            ctrl.Open(value, ignoreAnim);
            return ctrl;
        }

        public void CloseUI<T>(bool ignoreAnim = false) where T : UICtrlBase
        {
            T ctrl = GetUI<T>();
            if (ctrl != null)
                CloseUI(ctrl, ignoreAnim);
        }

        /// <summary>
        /// A controller whose close type is Destroy is destroyed and forgotten.
        /// </summary>
        public void CloseUI(UICtrlBase ctrl, bool ignoreAnim = false)
        {
            ctrl.Close(ignoreAnim);
            if (ctrl._uiCloseType == EUICloseType.Destroy)
            {
                ctrl.Destroy();
                _ctrls.Remove(ctrl.GetType());
            }
        }

        void Update()
        {
            foreach (UICtrlBase ctrl in new List<UICtrlBase>(_ctrls.Values))
                ctrl.Update();
        }
    }
}
