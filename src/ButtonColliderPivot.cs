/// <summary>
/// Two pivot choices for a button collider: center or left-top.
/// </summary>
public enum ButtonColliderPivot
{
    Center,
    LeftTop
}
