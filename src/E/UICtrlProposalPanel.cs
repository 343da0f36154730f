using UnityEngine;

namespace E
{
    /// <summary>
    /// 意见反馈界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlProposalPanel : UICtrlViewRelateBase<UIViewProposalPanel>
    {
        public override bool Init()
        {
            if (!base.Init()) { return false; }
            _uiTrans.parent = InformationManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        public void OnReturnClickHandler()
        {
            InformationManager.Instance.OpenSetPanel();
        }

        /// <summary>
        /// An empty text shows the same tip as the login; otherwise it is sent and the input cleared.
        /// </summary>
        public void OnSubmitClickHandler()
        {
            if (_cachedView.submit.value == string.Empty)
            {
                UITipsManager.Instance.ShowMsg("输入内容不能为空");
                return;
            }
            HttpNetworkManager.Instance.SendProposal(_cachedView.submit.value);
            _cachedView.submit.value = string.Empty;
        }
    }
}
