/*
 * References the message scroll view and the parent transform that new rows attach to.
 */
using UnityEngine;

public class UIViewMyMessagePanel : UIViewBase
{
    public E.UICtrlMyMessagePanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;
    
    public UILabel MyUserNum;
}
