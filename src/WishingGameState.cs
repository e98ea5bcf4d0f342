/// <summary>
/// Wishing game phases: None is 0 and the default, followed by Start, Pause and Run valued 1
/// through 3.
/// </summary>
public enum WishingGameState
{
    None = 0,
    Start = 1,
    Pause = 2,
    Run = 3
}
