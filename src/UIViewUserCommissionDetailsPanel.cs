/*
 * Seven detail labels filled by UICtrlUserCommissionDetailsPanel.Open; the return button's click
 * is forwarded to that controller.
 */
using UnityEngine;
using E;

public class UIViewUserCommissionDetailsPanel : UIViewBase
{
    public UICtrlUserCommissionDetailsPanel uictrl;

    public UILabel userAccount ;
    public UILabel userName;
    public UILabel userphone;
    public UILabel userGrade;
    public UILabel time;
    public UILabel chargePeople;
    public UILabel chargeMoney;

    public void OnReturnClick()
    {
        uictrl.OnReturnClickHandler();
    }

}
