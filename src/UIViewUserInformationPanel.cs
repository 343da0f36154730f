/*
 * Information panel view with the labels UICtrlUserInformationPanel fills, plus return and set
 * buttons forwarded to it.
 */
using UnityEngine;

public class UIViewUserInformationPanel : UIViewBase
{
    public E.UICtrlUserInformationPanel uictrl;


    public UILabel UserAccount;

    public UILabel UserName;

    public UILabel UserPhone;

    public UILabel UserGrade;

    /// <summary>
    /// Receives the user's recommendAccount from the controller.
    /// </summary>
    public UILabel AccAccount;

    public UILabel Reviewed;

    public UILabel MyOtherUserNum;

    public UILabel OneGrade;

    public UILabel TwoGrade;

    public UILabel Tuiguang;

    #region 监听
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnSetClickHandler()
    {
        uictrl.OnSetClickHandler();
    }
    #endregion
}
