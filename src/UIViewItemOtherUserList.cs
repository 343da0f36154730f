/*
 * Row view that holds the four labels UICtrlItemOtherUserList fills, and forwards the row click to
 * that controller.
 */
using UnityEngine;

public class UIViewItemOtherUserList : UIItemBase
{
    public E.UICtrlItemOtherUserList uictrl;

    public UILabel UserId;

    public UILabel UserAccount;

    public UILabel UserName;

    public UILabel UserGrade;

    public void OnClickItemHandler()
    {
       uictrl.OnClickItemHandler();
    }
}
