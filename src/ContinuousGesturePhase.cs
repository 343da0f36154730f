/// <summary>
/// Phases of a continuous gesture: none, started, updated, ended.
/// </summary>
public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended
}
