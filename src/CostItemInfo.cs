/*
 * Plain data holder that pairs a cost ID with a count.
 */
using UnityEngine;

public class CostItemInfo
{
    public int costID;

    public int costCount;
}
