/// <summary>
/// Layer for a panel opened over a Second-layer panel (LetterContentPanel over LetterPanel).
/// </summary>
public enum LayerEnum
{
    Panel = 16,
}
