/*
 * Proposal panel view holding the submit input, with two button handlers forwarded to uictrl.
 */
using UnityEngine;

public class UIViewProposalPanel : UIViewBase
{
    public E.UICtrlProposalPanel uictrl;

    public UIInput submit;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnSubmitClickHandler()
    {
        uictrl.OnSubmitClickHandler();
    }
}
