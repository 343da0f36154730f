/*
 * Empty view for the home tab host; it adds nothing to UIViewBase.
 */
using UnityEngine;


public class UIViewUserManager : UIViewBase
{

}
