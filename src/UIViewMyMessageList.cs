/*
 * Row view with id and title labels; its click goes to the row controller.
 */
using UnityEngine;

public class UIViewMyMessageList : UIItemBase
{
    public E.UICtrlMyMessageList uictrl;
    
    public UILabel MessageId;
    public UILabel MessageTitle;

    public void OnClickItemHandler()
    {
        uictrl.OnClickItemHandler();
    }
}
