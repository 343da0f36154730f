/*
 * View class for the information manager; it declares no members of its own.
 */
using UnityEngine;

public class UIViewInformationManager : UIViewBase
{
}
