// Stand-in for the ApplicationChrome plug-in (Android system bars, not available here): it keeps
// the states the app sets.
public static class ApplicationChrome
{
    public enum States
    {
        Hidden,
        TranslucentOverContent
    }

    public static States statusBarState;
    public static States navigationBarState;
}
