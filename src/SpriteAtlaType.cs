/// <summary>
/// Atlas keys numbered in order, from AccountIcon at 0 to GiftAtlas at 11.
/// </summary>
public enum SpriteAtlaType
{
    AccountIcon = 0,
    BaiBaoIcon,
    House,
    HouseHead,
    Food,
    FoodHead,
    CommonAtlas,
    FellingState,
    HeadAtlas,
    MiniHeadAtlas,
    WorkIconAtlas,
    GiftAtlas
}
