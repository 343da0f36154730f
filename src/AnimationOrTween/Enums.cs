/*
 * Enums for trigger events, play direction and the enable and disable conditions used when playing
 * animations or tweens.
 */
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }

    public enum Direction
    {
        /// <summary>
        /// Direction and DisableCondition both use -1, 0 and 1, so each reverse value is the
        /// negation of its forward value.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
