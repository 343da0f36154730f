/*
 * View for the calendar panel; uictrl is set by UICtrlCalendarPanel.Init.
 */
using UnityEngine;

public class UIViewCalendarPanel : UIViewBase
{
    public E.UICtrlCalendarPanel uictrl;
}
