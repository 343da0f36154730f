/// <summary>
/// Gesture states; Recognized equals Ended (4), so FailAndRetry is 5.
/// </summary>
public enum GestureRecognitionState
{
    Ready,
    Started,
    InProgress,
    Failed,
    Ended, Recognized = Ended,
    FailAndRetry
}
