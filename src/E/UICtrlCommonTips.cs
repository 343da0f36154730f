/*
 * Controller for the tip popup: Open copies UITipsManager.Msg into the label, so the message must
 * be set before the panel opens, and OnClickHandler dismisses the popup.
 */
namespace E
{
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlCommonTips : UICtrlViewRelateBase<UIViewCommonTips>
    {
        public int id;
        public override bool Open(object value,bool ignoreAnim)
        {
            if (!base.Open(value,ignoreAnim))
            {
                return false;
            }
            // The text is read only when the popup opens, so a change to Msg while the tip is
            // showing does not update the label.
            _cachedView.TipsLabel.text = UITipsManager.Instance.Msg;
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            
            _cachedView.uictrl = this;
            return true;
        }


        public void OnClickHandler()
        {
            _cachedView.TipsLabel.text = string.Empty;
            GUIFrontUIManager.Instance.CloseUI(this, false);
            // A web page hidden for this tip is shown again, or closed, now.
            UICtrlUniWebView web = GUIManager.Instance.GetUI<UICtrlUniWebView>();
            if (web != null)
                web.WebShow();
        }
    }
}
