/*
 * Button target for the About panel; the click is forwarded to the controller in uictrl.
 */
using UnityEngine;

public class UIViewAboutPanel : UIViewBase
{
    public E.UICtrlAboutPanel uictrl;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
