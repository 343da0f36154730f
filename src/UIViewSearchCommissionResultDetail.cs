/*
 * Scene references for the search results screen; the Return click is forwarded to its controller.
 */
using UnityEngine;
using E;

public class UIViewSearchCommissionResultDetail : UIViewBase
{
    public UICtrlSearchCommissionResultDetail uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UILabel UserMsg;


    public void OnReturnClick()
    {
        uictrl.OnReturnClickHandler();
    }
}
