/*
 * Hosts the my-information tab and keeps one sub-panel open at a time: my information, settings,
 * about or proposal. Each sub-panel opens and closes through GUIFrontUIManager, so back and swipe
 * events reach the newest one. Open shows my information, and ChangePanel closes the current
 * sub-panel before opening the next one. Close shuts the sub-panel and resets the choice, so the
 * next Open starts on my information again.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Tab host for my information; it switches between my information, settings, about and the
    /// proposal.
    /// </summary>
    [UICtrlBase]
    public class InformationManager : UICtrlViewRelateBase<UIViewInformationManager>
    {
        /// <summary>
        /// Filled from GUIManager on first read; it stays null, and is asked for again, until
        /// GUIManager has created the tab.
        /// </summary>
        private static InformationManager _instance;
        public static InformationManager Instance
        {
            get
            {
                if(_instance == null)
                    _instance = GUIManager.Instance.GetUI<InformationManager>();
                return _instance;
            }
        }

        /// <summary>
        /// The sub-panel controller that back and left-swipe events are forwarded to.
        /// </summary>
        public UICtrlBase _curOpenPanel;
        private InformationPanel _curPanel;
        public InformationPanel CurPanel { get { return _curPanel; } }

        public override bool Open(object value, bool ignoreAnim)
        {
            // base.Open sets _isOpen first, which ChangePanel needs; without it no sub-panel would
            // open.
            if(!base.Open(value, ignoreAnim))
                return false;
            ChangePanel(InformationPanel.UserInformation);
            return true;
        }

        /// <summary>
        /// Closes the open sub-panel with its container, so the tab opens on my information again.
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            CloseSubPanel(_curPanel);
            // With None stored, the next Open's switch to UserInformation differs from the current
            // panel and is not skipped.
            _curPanel = InformationPanel.None;
            return true;
        }

        public void OpenUserInformationPanel()
        {
            ChangePanel(InformationPanel.UserInformation);
        }

        public void OpenSetPanel()
        {
            ChangePanel(InformationPanel.Set);
        }

        public void OpenAboutPanel()
        {
            ChangePanel(InformationPanel.About);
        }

        public void OpenProposalPanel()
        {
            ChangePanel(InformationPanel.Proposal);
        }

        private void ChangePanel(InformationPanel panel)
        {
            if (panel == _curPanel)
                return;
            // While the tab is closed nothing changes, not even _curPanel.
            if(_isOpen)
            {
                CloseSubPanel(_curPanel);
                OpenSubPanel(panel);
                _curPanel = panel;
            }
        }

        private void OpenSubPanel(InformationPanel panel)
        {
            // While the tab itself is still animating in, for example right after Open started its
            // OpenAnim, the first sub-panel appears at once; later switches, made in Normal state,
            // animate.
            bool ignoreAnim = _currentUIState != EUIState.Normal;
            switch(panel)
            {
                case InformationPanel.UserInformation:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlUserInformationPanel>(null, ignoreAnim);
                    break;
                case InformationPanel.Set:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlSetPanel>(null, ignoreAnim);
                    break;
                case InformationPanel.About:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlAboutPanel>(null, ignoreAnim);
                    break;
                case InformationPanel.Proposal:
                    _curOpenPanel = GUIFrontUIManager.Instance.OpenUI<UICtrlProposalPanel>(null, ignoreAnim);
                    break;
            }
        }

        private void CloseSubPanel(InformationPanel panel)
        {
            // Sub-panels close with their own animation; None matches no case and closes nothing.
            switch(panel)
            {
                case InformationPanel.UserInformation:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlUserInformationPanel>(false);
                    break;
                case InformationPanel.Set:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlSetPanel>(false);
                    break;
                case InformationPanel.About:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlAboutPanel>(false);
                    break;
                case InformationPanel.Proposal:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlProposalPanel>(false);
                    break;
            }
        }

        public override void SwipeLeftEvent()
        {
            // Null until the first sub-panel has opened.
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
