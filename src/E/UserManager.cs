/*
 * Hosts the home tab and shows the dashboard panel inside it through GUIFrontUIManager. Open
 * switches to the dashboard and Close closes it. Swipe-left and Android back events go on to the
 * dashboard controller that OpenSubPanel stored. Instance asks GUIManager for the controller on
 * first use and keeps the result.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UserManager : UICtrlViewRelateBase<UIViewUserManager>
    {
        private static UserManager _instance;
        public static UserManager Instance
        {
            get
            {
                if(_instance == null)
                    _instance = GUIManager.Instance.GetUI<UserManager>();
                return _instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Holds the dashboard controller once it has been opened; until then the forwarded events
        /// have nowhere to go.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        private IUserPanel _curPanel;
        public IUserPanel CurPanel { get { return _curPanel; } }

        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            // Resetting to None lets ChangePanel open the dashboard again, which Close closed.
            _curPanel = IUserPanel.None;
            ChangePanel(IUserPanel.Index);
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            // The dashboard closes with its host, so it does not stay open by itself.
            CloseSubPanel(_curPanel);
            return true;
        }

        private void ChangePanel(IUserPanel panel)
        {
            if (panel == _curPanel)
                return;
            // ChangePanel acts only while this host is open, and it records the panel after
            // opening it.
            if(_isOpen)
            {
                CloseSubPanel(_curPanel);
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }

        private void OpenSubPanel(IUserPanel panel)
        {
            // Animation is skipped whenever the host is not in the Normal UI state.
            bool ignoreAnim = _currentUIState != EUIState.Normal;
            switch(panel)
            {
                case IUserPanel.Index:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlIndexPanel>(null, ignoreAnim);
                    break;
            }
        }

        private void CloseSubPanel(IUserPanel panel)
        {
            // A panel value without a case, None included, closes nothing.
            switch(panel)
            {
                case IUserPanel.Index:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlIndexPanel>(false);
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
