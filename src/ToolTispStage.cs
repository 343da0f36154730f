/// <summary>
/// Tooltip stages: none, waiting for the delay, then shown.
/// </summary>
public enum ToolTispStage
{
    None,
    WaitTime,
    Show
}
