/*
 * Drives the settings page in the information tab; its buttons switch the tab to my information,
 * about or proposal, or ask the server to log out.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 设置界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlSetPanel : UICtrlViewRelateBase<UIViewSetPanel>
    {
        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Moves the view under the tab's view, so it shows inside the tab.
            _uiTrans.parent = InformationManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        #region 监听
        public void OnReturnClickHandler()
        {
            InformationManager.Instance.OpenUserInformationPanel();
        }

        public void OnAboutClickHandler()
        {
            InformationManager.Instance.OpenAboutPanel();
        }

        public void OnProposalPanel()
        {
            InformationManager.Instance.OpenProposalPanel();
        }

        /// <summary>
        /// 退出登录; the reply takes the app back to the login screen.
        /// </summary>
        public void OnOutLoginClickHandler()
        {
            // Nothing closes here; the screens change once the reply arrives.
            HttpNetworkManager.Instance.SendOutLogin();
        }
        #endregion
    }
}
