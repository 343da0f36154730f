/*
 * Holds the commission list's scene references and forwards the search button click to its
 * controller.
 */
using UnityEngine;
using E;

public class UIViewCommissionPanel : UIViewBase
{

	public UICtrlCommissionPanel uictrl;
    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UILabel UserMsg;


    public void OnsearchClick()
    {
        uictrl.OnSearchClickHandler();
    }

}
