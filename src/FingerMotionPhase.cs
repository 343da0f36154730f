/// <summary>
/// Phases of a finger motion: none, started, updated, ended.
/// </summary>
public enum FingerMotionPhase
{
    None,
    Started,
    Updated,
    Ended
}
