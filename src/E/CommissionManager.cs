/*
 * Controller for the commission screen: a lazily fetched singleton that keeps one of three
 * sub-panels open at a time and forwards swipe and Android back events to it. Open picks the
 * starting sub-panel, ChangePanel closes the old one and opens the new, and the public isSearch
 * flag is read by CommissiomData to route list updates.
 */
using UnityEngine;

namespace E
{
    //佣金管理
    [UICtrlBaseAttribute]
    public class CommissionManager : UICtrlViewRelateBase<UIViewCommissionManager>
    {
        private static CommissionManager _instance;

        public static CommissionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Fetched from GUIManager on first use and cached; if GUIManager returns null,
                    // the next call asks again.
                    _instance = GUIManager.Instance.GetUI<CommissionManager>();
                }
                return _instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
        }


        #region logic
        private CommissionPanel _curPanel;
        public CommissionPanel CurPanel
        {
            get
            {
                return _curPanel;
            }
        }

        public override bool Open(object value, bool ignoreAnim = false)
        {
            if (!base.Open(value,ignoreAnim)) //已经打开过了
            {
                return false;
            }
            // The first open, and the first after a log out closed the sub-screen, picks the list
            // screen. Otherwise _curPanel survives Close, so a later open shows the last sub-screen
            // again.
            if (_curPanel == CommissionPanel.None || !_curOpenPanel.IsOpen)
            {
                // Resetting to None lets ChangePanel's same-panel check pass, and closing None
                // does nothing. Testing None first in the condition above keeps _curOpenPanel from
                // being read before any sub-panel was opened.
                _curPanel = CommissionPanel.None;
                ChangePanel(CommissionPanel.Commission);
            }
            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            if (!base.Close(ignoreAnim)) //已经关闭过了
            {
                return false;
            }
            return true;
        }
        public void OpenSearchCommissionDetail()
        {

            ChangePanel(CommissionPanel.SearchCommissionDetails);
        }
        public void OpenCommissionPanel()
        {
            ChangePanel(CommissionPanel.Commission);
        }

        public void OpenSearchCommissionResultDetail()
        {
            ChangePanel(CommissionPanel.SearchCommissionResultDetails);
        }
        private void ChangePanel(CommissionPanel panel)
        {
            // Switching to the shown panel does nothing, and while the controller is closed
            // nothing changes, not even _curPanel. The old sub-panel is closed before the new one
            // opens.
            if (panel == _curPanel)
            {
                return;
            }

            if (_isOpen)
            {
                CloseSubPanel(_curPanel);//打开状态
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }
        public bool isSearch;
        /// <summary>
        /// Sub-panel opened last; used to forward events and by Open to see whether it is still
        /// open.
        /// </summary>
        public UICtrlBase _curOpenPanel;

        private void OpenSubPanel(CommissionPanel panel)
        {
            // None opens nothing and leaves _curOpenPanel pointing at the previous sub-panel.
            switch (panel)
            {
                case (CommissionPanel.Commission):
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlCommissionPanel>();
                    break;
                case (CommissionPanel.SearchCommissionDetails):
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchCommissionDetail>();
                    break;
                case (CommissionPanel.SearchCommissionResultDetails):
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchCommissionResultDetail>();
                    break;
            }
        }

        private void CloseSubPanel(CommissionPanel panel)
        {
            switch (panel)
            {
                case (CommissionPanel.Commission):
                    GUIManager.Instance.CloseUI<UICtrlCommissionPanel>();
                    break;
                case (CommissionPanel.SearchCommissionDetails):
                    GUIManager.Instance.CloseUI<UICtrlSearchCommissionDetail>();
                    break;
                case (CommissionPanel.SearchCommissionResultDetails):
                    GUIManager.Instance.CloseUI<UICtrlSearchCommissionResultDetail>();
                    break;
            }

        }

        public override void SwipeLeftEvent()
        {
            // Events are dropped until a sub-panel has been opened.
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
        #endregion
    }
}
