/*
 * Drives the about page shown inside the information tab.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 关于界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlAboutPanel : UICtrlViewRelateBase<UIViewAboutPanel>
    {
        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Moves the view under the tab's own view.
            _uiTrans.parent = InformationManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        public void OnReturnClickHandler()
        {
            // Returns to settings, from which about is opened.
            InformationManager.Instance.OpenSetPanel();
        }
    }
}
