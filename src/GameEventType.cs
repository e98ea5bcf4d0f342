/// <summary>
/// Event kinds: Timer valued 0 and Food valued 1.
/// </summary>
public enum GameEventType
{
    Timer = 0,
    Food = 1
}
