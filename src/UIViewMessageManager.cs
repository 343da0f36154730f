/*
 * Empty view for the message tab host; it adds nothing to UIViewBase.
 */
using UnityEngine;


public class UIViewMessageManager : UIViewBase
{

}
