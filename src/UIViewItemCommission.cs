/*
 * Labels for one list row; a click on the row is forwarded to its UICtrlItemCommission controller.
 */
using UnityEngine;
using E;

public class UIViewItemCommission : UIItemBase
{
    public UICtrlItemCommission uictrl;
    public UILabel UserId ;
    public UILabel UserAccount;
    public UILabel Money;
    public UILabel UserGrade;


    public void OnClickItem()
    {
        uictrl.OnClickItemHandler();
    }

}
