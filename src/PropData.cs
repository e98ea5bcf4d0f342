/// <summary>
/// An item and its count, shown by a tip.
/// </summary>
public struct PropData
{
    public int ItemID;
    public int Count;

    public PropData(int itemID, int count)
    {
        ItemID = itemID;
        Count = count;
    }
}
