/*
 * Tip popup view; its click goes to the controller set in Init.
 */
using UnityEngine;

public class UIViewCommonTips : UIViewBase
{
    public E.UICtrlCommonTips uictrl;
    public UILabel TipsLabel;
    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }
}
