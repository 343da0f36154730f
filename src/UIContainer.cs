using UnityEngine;

/// <summary>
/// Base of the screen views.
/// </summary>
public class UIContainer : MonoBehaviour
{
}
