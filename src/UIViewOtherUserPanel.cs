/*
 * List panel view with the scroll view, row parent and header label UICtrlOtherUserPanel draws
 * into, plus the search button handler.
 */
using UnityEngine;

public class UIViewOtherUserPanel : UIViewBase
{
    public E.UICtrlOtherUserPanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UILabel MyUserNum;

    #region 监听
    public void OnSearchClickHandler()
    {
        uictrl.OnSearchClickHandler();
    }
    #endregion
}
