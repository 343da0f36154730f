/*
 * Holds the login screen's three input fields and forwards the login and forgot-password button
 * events to UICtrlLogin.
 */
using UnityEngine;

public class UIViewLogin : UIViewBase
{
    public E.UICtrlLogin uictrl;
    
    public UIInput teamAccount;
    
    public UIInput userInput;
    
    public UIInput passwordInput;
    
    public void OnLogin()
    {
        uictrl.OnLoginHandler();
    }
    
    public void OnForgetPassword()
    {
        uictrl.OnForgetPassword();
    }
}
