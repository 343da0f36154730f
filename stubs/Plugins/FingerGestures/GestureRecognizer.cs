// Stand-in for the FingerGestures plug-in (not available here): recognizers that send a recognized
// gesture as a message; the host makes a swipe happen.
using UnityEngine;

public enum SwipeDirection
{
    Right,
    Left
}

public class SwipeGesture
{
    public SwipeDirection Direction;
}

public class PinchGesture
{
}

public class LongPressGesture
{
}

public class TapGesture
{
}

public class GestureRecognizer : MonoBehaviour
{
    public GameObject EventMessageTarget;

    /// <summary>
    /// Goes to EventMessageTarget, or to the recognizer's own object when that is null.
    /// </summary>
    protected void Raise(string message, object gesture)
    {
        (EventMessageTarget != null ? EventMessageTarget : gameObject).SendMessage(message, gesture);
    }
}

public class SwipeRecognizer : GestureRecognizer
{
    /// <summary>
    /// Host-facing: a swipe in that direction was recognized.
    /// </summary>
    public void Swipe(SwipeDirection direction)
    {
        Raise("OnSwipe", new SwipeGesture { Direction = direction });
    }
}

public class PinchRecognizer : GestureRecognizer
{
}

public class LongPressRecognizer : GestureRecognizer
{
    public float Duration = 1f;
}

public class TapRecognizer : GestureRecognizer
{
}
