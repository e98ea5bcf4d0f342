/// <summary>
/// Value type with two flags, HasUpdate and HasFixedUpdate, which both default to false.
/// </summary>
public struct LHMonoCounterData
{
    public bool HasUpdate;
    public bool HasFixedUpdate;
}
