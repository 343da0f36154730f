/*
 * Twist gesture methods: standard rotation or rotation around a pivot.
 */
using UnityEngine;

public enum TwistMethod
{
    Standard,
    Pivot
}
