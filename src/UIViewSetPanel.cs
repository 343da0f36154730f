/*
 * Settings panel view with four button handlers: return, about, proposal and log-out. Each one
 * forwards to the controller in uictrl.
 */
using UnityEngine;

public class UIViewSetPanel : UIViewBase
{
    public E.UICtrlSetPanel uictrl;


    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnAboutClickHandler()
    {
        uictrl.OnAboutClickHandler();
    }

    public void OnProposalPanel()
    {
        uictrl.OnProposalPanel();
    }

    public void OnOutLoginClickHandler()
    {
        uictrl.OnOutLoginClickHandler();
    }
}
