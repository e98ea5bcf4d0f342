/// <summary>
/// Condition codes in three numbered bands: 1 to 7 for stat comparisons, 100 to 150 in steps of ten
/// for counts, and 501 to 505 for buffs.
/// </summary>
public enum ConditionType
{
    MoneyMoreThan = 1,

    MoneyLessThan = 2,

    HappMoreThan = 3,

    HappLessThan = 4,

    LifeMoreThan = 5,

    LifeLessThan = 6,

    吃东西的时候 = 7,

    WorkMoreThan = 100,

    FoodMoreThan = 110,

    RedFaceMoreThan = 120,

    ClothesMoreThan = 130,

    HouseMoreThan = 140,

    ItemMoreThan = 150,

    BuffAddHappy = 501,

    BuffAddLife = 502,

    BuffAddMoneyRank = 503,

    BuffAddMoney = 504,

    BuffAddGambleRank = 505,
}
