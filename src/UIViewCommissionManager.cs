/*
 * View component whose only field links it to an E.ManageManager controller.
 */
using UnityEngine;

public class UIViewCommissionManager : UIViewBase
{

    public E.ManageManager ctrl;

}
