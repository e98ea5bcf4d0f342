/// <summary>
/// Three stats spaced a hundred apart: Life 100, Happy 200, Money 300.
/// </summary>
public enum DataType
{
    Life = 100,
    Happy = 200,
    Money = 300
}
