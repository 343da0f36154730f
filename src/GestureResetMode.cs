/*
 * When a gesture resets: default, next frame, or sequence end.
 */
using UnityEngine;

public enum GestureResetMode
{
    Default,
    NextFrame,
    EndOfTouchSequence
}
