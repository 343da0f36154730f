/*
 * Hosts the message tab and shows one sub-panel inside it: the user's message list, opened through
 * GUIFrontUIManager. Open resets the current sub-panel and switches to the message list, and Close
 * closes whichever sub-panel is recorded. Swipe-left and Android back events go on to the
 * controller that OpenSubPanel stored. The Instance property asks GUIManager for the controller on
 * first use and keeps the result.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class MessageManager : UICtrlViewRelateBase<UIViewMessageManager>
    {
        private static MessageManager _instance;
        public static MessageManager Instance
        {
            get
            {
                if(_instance == null)
                    _instance = GUIManager.Instance.GetUI<MessageManager>();
                return _instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Controller returned by the last OpenSubPanel; the two event forwarders do nothing while
        /// it is null.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        private IMessagePanel _curPanel;
        public IMessagePanel CurPanel { get { return _curPanel; } }

        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            // Resetting to None means ChangePanel never sees the message list as already current,
            // so each Open opens it again after Close has closed it.
            _curPanel = IMessagePanel.None;
            if(_curPanel == IMessagePanel.None)
                ChangePanel(IMessagePanel.UserMessage);
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            // The sub-panel closes with its host, so it does not stay open by itself.
            CloseSubPanel(_curPanel);
            return true;
        }

        private void ChangePanel(IMessagePanel panel)
        {
            if (panel == _curPanel)
                return;
            // Switching happens only while this host is open; otherwise _curPanel keeps its old
            // value.
            if(_isOpen)
            {
                CloseSubPanel(_curPanel);
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }

        private void OpenSubPanel(IMessagePanel panel)
        {
            // Sub-panels open without animation whenever the host is not in the Normal UI state.
            bool ignoreAnim = _currentUIState != EUIState.Normal;
            switch(panel)
            {
                case IMessagePanel.UserMessage:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlMyMessagePanel>(null, ignoreAnim);
                    break;
            }
        }

        private void CloseSubPanel(IMessagePanel panel)
        {
            // A panel value without a case here, None included, closes nothing.
            switch(panel)
            {
                case IMessagePanel.UserMessage:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlMyMessagePanel>(false);
                    break;
            }
        }

        public override void SwipeLeftEvent()
        {
            if (_curOpenPanel != null)
                _curOpenPanel.SwipeLeftEvent();
        }

        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
                _curOpenPanel.AndroidReturnEvent();
        }
    }
}
