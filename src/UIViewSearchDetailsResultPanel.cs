/*
 * Result panel view with the scroll view, row parent and header label the controller draws into;
 * return is forwarded to uictrl.
 */
using UnityEngine;

public class UIViewSearchDetailsResultPanel : UIViewBase
{
    public E.UICtrlSearchDetailsResultPanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UILabel MyUserNum;

    #region 监听
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    #endregion
}
