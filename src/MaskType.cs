/// <summary>
/// Empty is -1 so that Rect and Circle keep the values 0 and 1.
/// </summary>
public enum MaskType
{
    Empty = -1,
    Rect = 0,
    Circle = 1
}
