/*
 * Holds the web panel's title label and sends close clicks to CloseWebHandler.
 */
using UnityEngine;

public class UIViewUniWebView : UIViewBase
{
    public E.UICtrlUniWebView UICtrl;
    public UILabel TitleLabel;

    public void OnCloseClickHandler()
    {
        UICtrl.CloseWebHandler();
    }
}
