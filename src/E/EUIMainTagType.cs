/*
 * Main tag types, holding only None and a Max bound.
 */
using UnityEngine;

namespace E
{
    public enum EUIMainTagType
    {
        None,
        Max,
    }
}
