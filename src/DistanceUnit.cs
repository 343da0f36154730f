/// <summary>
/// Units for measuring distance: pixels, inches or centimeters.
/// </summary>
public enum DistanceUnit
{
    Pixels,
    Inches,
    Centimeters
}
