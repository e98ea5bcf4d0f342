/// <summary>
/// Gradient direction: Horizontal is 0, the default, and Vertical is 1.
/// </summary>
public enum GradientDir
{
    Horizontal = 0,
    Vertical = 1
}
