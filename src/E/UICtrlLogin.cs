/*
 * Controls the login screen: Init links the view back to this controller, and OnLoginHandler
 * either shows an empty-input tip or sends the team account, user name and password to
 * HttpNetworkManager.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlLogin : UICtrlViewRelateBase<UIViewLogin>
    {
        public override void Awake()
        {
            base.Awake();
        }
        
        public override bool Open(object value, bool ignoreAnim = false)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            return true;
        }
        
        public override bool Close(bool ignoreAnim = false)
        {
            if(!base.Close(ignoreAnim))
                return false;
            return true;
        }
        
        public override void Destroy()
        {
            base.Destroy();
        }

        public override bool Init()
        {
            if(!base.Init())
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void OnLoginHandler()
        {
            // If any of the three fields is exactly empty, no request is sent; whitespace-only
            // text counts as filled because the check compares with string.Empty.
            if(_cachedView.teamAccount.value == string.Empty || _cachedView.userInput.value == string.Empty || _cachedView.passwordInput.value == string.Empty)
                UITipsManager.Instance.ShowMsg("输入内容不能为空");
            else
            {
                HttpNetworkManager.Instance.SendLoginClick(_cachedView.teamAccount.value, _cachedView.userInput.value, _cachedView.passwordInput.value);
            }
        }

        public void OnForgetPassword()
        {
            
        }
    }
}
