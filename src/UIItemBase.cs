using UnityEngine;

/// <summary>
/// Base of the list row views.
/// </summary>
public class UIItemBase : MonoBehaviour
{
}
