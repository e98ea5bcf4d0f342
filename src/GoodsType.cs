/// <summary>
/// Five goods categories valued 1 through 5, with no zero member.
/// </summary>
public enum GoodsType
{
    GoodsCar = 1,
    GoodsHouse=2,
    GoodClothes=3,
    GoodWork = 4,
    GoodFood = 5

}
