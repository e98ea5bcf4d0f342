/// <summary>
/// Empty base class that declares no members of its own.
/// </summary>
public class ConfigBase
{
}
