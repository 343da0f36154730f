using UnityEngine;

/// <summary>
/// The app's log, written to the engine's log.
/// </summary>
public static class TKLog
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
