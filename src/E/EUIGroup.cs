/*
 * UI group base values; groups start at 0, 100 and 200.
 */
using UnityEngine;

namespace E
{
    public enum EUIGroup
    {
        StaticStart,
        DynamicStart = 100,
        EffectStart = 200
    }
}
