/// <summary>
/// Implementers must supply a parameterless ReLoad method, which returns nothing.
/// </summary>
public interface IJsonTable
{
    void ReLoad();
}
