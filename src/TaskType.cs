/// <summary>
/// Two task kinds: 后台类型 valued 0, the default, and 点击类型 valued 1.
/// </summary>
public enum TaskType
{
    后台类型 = 0,
    点击类型 = 1,
}
