using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// Base of every UI controller: its open state, the root and panel of its view, and the
    /// Messenger listeners that Destroy removes again.
    /// </summary>
    public abstract class UICtrlBase
    {
        /// <summary>
        /// Frames that an open or close animation takes.
        /// </summary>
        private const int AnimFrames = 3;

        protected Transform _uiTrans;
        protected UIPanel _uiPanel;
        protected bool _isInit;
        protected bool _isOpen;
        protected EUIState _currentUIState = EUIState.Close;
        protected internal EUICloseType _uiCloseType = EUICloseType.Hide;

        private EUIStyle _openStyle;
        private EUIStyle _closeStyle;
        private int _animFrames;
        private readonly List<Action> _removeListeners = new List<Action>();

        public Transform UITrans { get { return _uiTrans; } }

        public bool IsOpen { get { return _isOpen; } }

        public bool IsInit { get { return _isInit; } }

        public virtual void Awake()
        {
        }

        /// <summary>
        /// Returns false when already done.
        /// </summary>
        public virtual bool Init()
        {
            if (_isInit)
                return false;
            _isInit = true;
            return true;
        }

        /// <summary>
        /// Returns false when already open; otherwise runs Init the first time and shows the view.
        /// </summary>
        public virtual bool Open(object value, bool ignoreAnim = false)
        {
            if (_isOpen)
                return false;
            Init();
            _isOpen = true;
            if (_uiTrans != null)
                _uiTrans.gameObject.SetActive(true);
            SetState(ignoreAnim || _openStyle == 0 ? EUIState.Normal : EUIState.OpenAnim);
            return true;
        }

        /// <summary>
        /// Returns false when not open; otherwise hides the view, after its animation if it has one.
        /// </summary>
        public virtual bool Close(bool ignoreAnim = false)
        {
            if (!_isOpen)
                return false;
            _isOpen = false;
            SetState(ignoreAnim || _closeStyle == 0 ? EUIState.Close : EUIState.CloseAnim);
            return true;
        }

        public virtual void Destroy()
        {
            foreach (Action remove in _removeListeners)
                remove();
            _removeListeners.Clear();
            if (_uiTrans != null)
                UnityEngine.Object.Destroy(_uiTrans.gameObject);
            _uiTrans = null;
            _uiPanel = null;
            _isInit = false;
            _isOpen = false;
            _currentUIState = EUIState.Close;
        }

        public virtual void Update()
        {
            if (_animFrames > 0 && --_animFrames == 0)
                SetState(_currentUIState == EUIState.OpenAnim ? EUIState.Normal : EUIState.Close);
        }

        public virtual void SwipeLeftEvent()
        {
        }

        public virtual void AndroidReturnEvent()
        {
        }

        private void SetState(EUIState state)
        {
            _currentUIState = state;
            _animFrames = state == EUIState.OpenAnim || state == EUIState.CloseAnim ? AnimFrames : 0;
            if (state == EUIState.Close && _uiTrans != null)
                _uiTrans.gameObject.SetActive(false);
        }

        protected void AddListener(string eventType, Callback handler)
        {
            Messenger.AddListener(eventType, handler);
            _removeListeners.Add(() => Messenger.RemoveListener(eventType, handler));
        }

        protected void AddListener<T>(string eventType, Callback<T> handler)
        {
            Messenger<T>.AddListener(eventType, handler);
            _removeListeners.Add(() => Messenger<T>.RemoveListener(eventType, handler));
        }

        /// <summary>
        /// Opens and closes with a fade, as a message dialog does.
        /// </summary>
        protected void SetAnimInfoMsgDialog()
        {
            _openStyle = EUIStyle.AnimFadeIn;
            _closeStyle = EUIStyle.AnimFadeOut;
        }

        /// <summary>
        /// Moves in and out, as a child page of the home page does.
        /// </summary>
        protected void SetAnimInfoHomePageChildPageNew()
        {
            _openStyle = EUIStyle.AnimMoveIn;
            _closeStyle = EUIStyle.AnimMoveOut;
        }
    }
}
