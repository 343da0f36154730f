/*
 * Search form view holding three text inputs for account, name and phone, two date labels and
 * three choice labels whose text the controller maps to codes. Each button handler forwards to
 * uictrl, including the two date buttons that open the calendar.
 */
using UnityEngine;

public class UIViewSearchUserDetailsPanel : UIViewBase
{
    public E.UICtrlSearchUserDetailsPanel uictrl;

    public UIInput UserAccount;

    public UIInput UserName;

    public UIInput UserPhone;

    /// <summary>
    /// The dates are labels, not inputs; their text is written by the controller's CreateTime or
    /// reset to empty.
    /// </summary>
    public UILabel startTime;

    public UILabel endTime;

    public UILabel Reviewed;

    public UILabel Signed;

    public UILabel UserGrade;

    #region 监听
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnChaXunClickHandler()
    {
        uictrl.OnChaXunClickHandler();
    }
    public void OnStartTimeClickHandler()
    {
        uictrl.OnStartTimeClickHandler();
    }
    public void OnEndTimeClickHandler()
    {
        uictrl.OnEndTimeClickHandler();
    }

    public void OnCleatClickHandler()
    {
        uictrl.OnCleatClickHandler();
    }
    #endregion
}
