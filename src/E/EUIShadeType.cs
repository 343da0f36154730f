/*
 * Shade types for UI: none or the first shade style.
 */
using UnityEngine;

namespace E
{
    public enum EUIShadeType
    {
        None,
        ShadeType1
    }
}
