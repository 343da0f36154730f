/*
 * Detail panel view: OnUpdateUserDetails fills its thirteen labels, and the return button is
 * forwarded to that controller.
 */
using UnityEngine;

public class UIViewUserDetailsPanel : UIViewBase
{
    public E.UICtrlUserDetailsPanel uictrl;

    public UILabel UserAccount;

    public UILabel UserName;

    public UILabel UserPhone;

    public UILabel UserGrade;

    /// <summary>
    /// Receives the user's recommendAccount from the controller.
    /// </summary>
    public UILabel AccAccount;

    public UILabel timeInfo;

    public UILabel Reviewed;

    public UILabel Signed;

    public UILabel MyOtherUserNum;

    public UILabel OneGrade;

    public UILabel TwoGrade;

    public UILabel UnReviewedNum;

    public UILabel UnSignedNum;

    #region 监听
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    #endregion
}
