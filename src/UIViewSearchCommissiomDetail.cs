/*
 * Scene references for the search form: three text inputs, and four labels for the dates, grade
 * and display type. Each button handler forwards to the matching UICtrlSearchCommissionDetail
 * method.
 */
using UnityEngine;
using E;

public class UIViewSearchCommissiomDetail : UIViewBase
{

    public UICtrlSearchCommissionDetail uictrl;

    public UIInput userAccount;
    public UIInput userName;
    public UIInput userPhone;
    public UILabel startTime;
    public UILabel endTime;
    public UILabel userGrade;
    public UILabel showType;

    public void OnReturnClick()
    {
       uictrl.OnReturnClickHandler();
    }

    public void OnStartCalenderClick()
    {
        uictrl.OnStartCalenderClickHandler();
    }

    /// <summary>
    /// Button events must bind to this name exactly as spelled.
    /// </summary>
    public void OnEndCalendlerClick()
    {

        uictrl.OnEndCalenderClickHandler();
    }

    public void OnClearClick()
    {
        uictrl.OnClearClickHandelr();
    }

    public void OnSearchClick()
    {
        uictrl.OnSearchClickHandler();
    }
}
