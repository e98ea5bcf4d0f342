/// <summary>
/// Five members valued 1 through 5, so default(BuildType), which is 0, names none of them.
/// </summary>
public enum BuildType
{
    TianMao = 1,
    ShunFen = 2,
    XiaoMi = 3,
    LuBan = 4,
    DongFan = 5
}
