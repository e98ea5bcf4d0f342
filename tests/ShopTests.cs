using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The three shops (houses, food, clothes) opened from WorkPage, their viewers, and the record of
/// the dearest goods.
/// </summary>
public class ShopTests
{
    // A new player reaches WorkPage with the guide's letter put away.
    const string ToWorkPage = "wait 1\nclick StartGameButton\nwait 3\nclick ConfirmButton\nwait 1\nclick WorkToggle\nwait 2\nclick CheckEventButton\nwait 1\n";

    // The list rows' titles, one array per show of the list (each show ends with the page's title).
    static string[][] Lists(string output, string item, string title) =>
        output.Split(title).SkipLast(1)
            .Select(s => Regex.Matches(s, Regex.Escape(item) + @"\(Clone\)/TitleLabel: (\S+)").Select(m => m.Groups[1].Value).ToArray())
            .Where(l => l.Length > 0).ToArray();

    [Fact]
    public void EachShopBuysThroughItsViewerAndTheMainScreenAndAccountBookFollow()
    {
        var p = new Play().Run(ToWorkPage +
            // houses: the last row, two steps left, buy, close
            "click WorkPage/BottomBar/VillaToggle\nwait 1\nclick HouseItem(Clone)\nclick HouseChoosePanel/LeftBtn\nclick HouseChoosePanel/LeftBtn\n" +
            "click HouseChoosePanel/CostBtn\nshow\nclick HouseChoosePanel/CloseRect\nshow\nclick HousePage/CloseRect\nwait 1\n" +
            // food: the last row (11005), one step left, buy, close
            "click WorkPage/BottomBar/FoodToggle\nwait 1\nclick EnterButton\nclick DiningTablePage/LeftBtn\nclick DiningTablePage/BuyButton\nshow\n" +
            "click DiningTablePage/CloseRect\nclick FoodPage/CloseRect\nwait 1\n" +
            // clothes: the last row, one step left, buy, close
            "click WorkPage/BottomBar/CostumeToggle\nwait 1\nclick EnterBT\nclick ClothChoosePanel/UILayer/LeftBT\nclick ClothChoosePanel/UILayer/CostBtn\nshow\n" +
            "click ClothChoosePanel/CloseRect\nclick ClothPage/CloseRect\nwait 1\n" +
            "click WorkPage/BottomBar/MenuToggle\nwait 2\nclick AccountBookButton\nwait 1\nshow\n");
        string o = p.Output;

        Assert.Contains("HouseChoosePanel/NameIcon/Name: 青砖瓦房", o);
        Assert.Contains("[button] GameRoot/Layer15/HouseChoosePanel/UsingBtn", o);
        Assert.Equal(new[] { "青砖瓦房", "茅草屋", "四合院", "江南园林" }, Lists(o, "HouseItem", "HousePage/TopBar/Title").Last());
        Assert.Contains("DiningTablePage/FoodTitle/FoodName: 八大碗", o);
        Assert.Contains("[button] GameRoot/Layer14/DiningTablePage/UsingBtn", o);
        Assert.Contains("ClothChoosePanel/UILayer/NameIcon/Name: 锦缎华服", o);
        Assert.Contains("ClothChoosePanel/UILayer/UseButton", o);
        Assert.Contains("UITipNode(Clone)/PropParent/Content: 购买成功！", o);
        // the main screen wears the new outfit; the book has each purchase's monthly cost
        Assert.Contains("MainPanel/RoleParent/Role13003(Clone)", o);
        Assert.Contains("MainPanel/TopBar/EarningLabel: -1.3万/月", o);
        Assert.Contains("AccountBookPanel/Book/DisburseLabel: 支出：-1.3万/月", o);
        Assert.Contains("Content: -2000/月", o);
        Assert.Contains("Content: -6000/月", o);
        Assert.Contains("Content: -5000/月", o);
        Assert.DoesNotContain("[exception]", p.Log);
    }

    [Fact]
    public void TheListPutsTheCurrentChoiceFirstAndTheViewerStopsAtBothEnds()
    {
        var p = new Play().Run(ToWorkPage +
            "click WorkPage/BottomBar/CostumeToggle\nwait 1\nshow\n" +
            // the last row: no right arrow; buy it
            "click EnterBT\nclick ClothChoosePanel/UILayer/RightBT\nshow\nclick ClothChoosePanel/UILayer/CostBtn\nclick ClothChoosePanel/CloseRect\nshow\n" +
            // the last row is now 锦缎华服: one step left buys 青衫长袍; three more steps left stop at the first row (the
            // viewer keeps the order it opened with)
            "click EnterBT\nclick ClothChoosePanel/UILayer/LeftBT\nclick ClothChoosePanel/UILayer/CostBtn\n" +
            "click ClothChoosePanel/UILayer/LeftBT\nclick ClothChoosePanel/UILayer/LeftBT\nclick ClothChoosePanel/UILayer/LeftBT\nshow\n" +
            "click ClothChoosePanel/CloseRect\nshow\n");
        string o = p.Output;

        string[][] lists = Lists(o, "ClothItem", "ClothPage/TopBar/Title");
        Assert.Equal(new[] { "粗布麻衣", "青衫长袍", "锦缎华服", "蟒袍玉带" }, lists[0]);
        Assert.Equal(new[] { "蟒袍玉带", "粗布麻衣", "青衫长袍", "锦缎华服" }, lists[2]);
        Assert.Equal(new[] { "青衫长袍", "粗布麻衣", "锦缎华服", "蟒袍玉带" }, lists.Last());
        // at the last row only the left arrow shows, at the first only the right one
        string[] viewers = Regex.Matches(o, @"ClothChoosePanel/UILayer/NameIcon/Name: \S+(\s+\S+ClothChoosePanel/UILayer/CostNum: \S+)?(\s+\[button\] \S+/(LeftBT|RightBT))+")
            .Select(m => m.Value).ToArray();
        Assert.Equal(2, viewers.Length);
        Assert.Contains("Name: 蟒袍玉带", viewers[0]);
        Assert.Contains("LeftBT", viewers[0]);
        Assert.DoesNotContain("RightBT", viewers[0]);
        Assert.Contains("Name: 蟒袍玉带", viewers[1]);
        Assert.Contains("RightBT", viewers[1]);
        Assert.DoesNotContain("LeftBT", viewers[1]);
        Assert.DoesNotContain("[exception]", p.Log);
    }

    [Fact]
    public void SetMaxGoodsKeepsTheDearestGoodsEverHeldEachTypeApart()
    {
        var pd = new PlayerData();
        pd.SetCurrentHouse(new HouseRow { ID = 14001, HouseExpend = 500 });
        Assert.Equal(14001, pd.DicMaxGoods["GoodsHouse"].MaxValue);
        pd.SetCurrentHouse(new HouseRow { ID = 14003, HouseExpend = 8000 });
        Assert.Equal(14003, pd.DicMaxGoods["GoodsHouse"].MaxValue);

        // two moves down, then one up that stays below the record
        pd.SetCurrentHouse(new HouseRow { ID = 14001, HouseExpend = 500 });
        pd.SetCurrentHouse(new HouseRow { ID = 14000, HouseExpend = 100 });
        pd.SetCurrentHouse(new HouseRow { ID = 14002, HouseExpend = 2000 });
        pd.SetCurrentFood(new FoodRow { Index = 11004, FoodExpend = 6000 });
        pd.SetCurrentFood(new FoodRow { Index = 11001, FoodExpend = 300 });
        pd.SetCurrentClothes(new ClothesRow { Index = 13002, ClothesExpend = 1000 });

        Assert.Equal(new[] { "GoodsHouse", "GoodFood", "GoodClothes" }, pd.DicMaxGoods.Keys);
        Assert.Equal(14003, pd.DicMaxGoods["GoodsHouse"].MaxValue);
        Assert.Equal(pd.GetDataTime(), pd.DicMaxGoods["GoodsHouse"].TimeData);
        Assert.Equal(11004, pd.DicMaxGoods["GoodFood"].MaxValue);
        Assert.Equal(13002, pd.DicMaxGoods["GoodClothes"].MaxValue);
        Assert.Equal(14002, pd.CurrentHouseID);
        Assert.Equal((-2000, -300, -1000), (pd.HouseZhiChuMoney, pd.FoodZhiChuMoney, pd.ClothesZhiChuMoney));
    }
}
