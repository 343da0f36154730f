/// <summary>
/// Finger hover phases: none, entering or leaving.
/// </summary>
public enum FingerHoverPhase
{
    None,
    Enter,
    Exit
}
