/// <summary>
/// Four feeling stages valued 1 through 4 in the order they are declared.
/// </summary>
public enum FeelingStateType
{
    初识 = 1,
    熟悉 = 2,
    亲密 = 3,
    知己 = 4,
}
