/*
 * View of the management screen; it only holds a ctrl reference to ManageManager.
 */
using UnityEngine;

public class UIViewManageManager : UIViewBase
{
    public E.ManageManager ctrl;
}
