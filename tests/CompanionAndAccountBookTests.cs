/*
 * Tests companion gifts and the account book in two ways. One way runs the game from a script
 * through Play and reads its printed Output and Log. The other way builds the managers in-process
 * through InProcessGame and calls panels and PlayerData directly. The in-process tests share
 * static singletons, so InProcessGame must run before any panel is opened. Start is the script
 * prefix that reaches the main screen, and Clicks repeats the gift button click.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Companions and gifts, and the account book.
/// </summary>
public class CompanionAndAccountBookTests
{
    /// <summary>
    /// Presses StartGameButton and then ConfirmButton, with waits between, so any script that
    /// begins with it is past loading and naming.
    /// </summary>
    const string Start = "wait 1\nclick StartGameButton\nwait 3\nclick ConfirmButton\nwait 2\n";

    /// <summary>
    /// Repeats the gift button line n times; Clicks(3) gives three "click ClickBT" lines, and
    /// Clicks(0) gives no text.
    /// </summary>
    static string Clicks(int n) => string.Concat(Enumerable.Repeat("click ClickBT\n", n));

    [Fact]
    public void GiftsRaiseTheCompanionsLevelUpToTheLast()
    {
        // The last entry of 林黛儿's gift list is 绫罗团扇 (80): two reach her 100, 14 reach level 4.
        var p = new Play().Run(Start + "click WorkToggle\nwait 3\nclick WorkPage/BottomBar/BeautyToggle\nwait 1\n" +
            "click Beauty120101(Clone)\nwait 1\n" + Clicks(2) + "wait 1\nshow\n" + Clicks(12) + "show\n" + Clicks(1) + "show\n");

        Assert.Contains("TopBar/NameLabel: 林黛儿", p.Output);
        // Two gifts of 80 give 160, which passes her first threshold of 100. The level rises and
        // the remainder is dropped, so the bar reads 0 against the next threshold of 300.
        Assert.Contains("Bar/ValueLabel: 0/300", p.Output);
        // The gift count drops by one per gift: 97 after two and 85 after fourteen. The fifteenth
        // click is refused with the max-level message, so the count never reaches 84.
        Assert.Contains("ClickBT/GiftCountLabel: 97", p.Output);
        Assert.Matches("DialogContent: (公子有心了|这礼物真好看|下回可要)", p.Output);
        // At the last level the bar shows a text instead of a value/threshold pair.
        Assert.Contains("Bar/ValueLabel: 长相厮守", p.Output);
        Assert.Contains("ClickBT/GiftCountLabel: 85", p.Output);
        Assert.Contains("Content: 该红颜已经满级了", p.Output);
        Assert.DoesNotContain("GiftCountLabel: 84", p.Output);
        Assert.Contains("[audio] play 红颜攻略进度音效", p.Log);
        Assert.DoesNotContain("[exception]", p.Log);
    }

    // The managers that Main creates and these panels use, then a fresh UI root.
    static PlayerData InProcessGame()
    {
        // Each CreateInstance(null) registers one manager singleton. UIManager is a SingletonBase
        // and gets a fresh GameRoot through Init on every call.
        MonoSingleton<DataManager>.CreateInstance(null);
        MonoSingleton<AudioManager>.CreateInstance(null);
        MonoSingleton<EffectManager>.CreateInstance(null);
        MonoSingleton<GameObjectPool>.CreateInstance(null);
        MonoSingleton<ResourcesManager>.CreateInstance(null);
        MonoSingleton<TimeCenterManager>.CreateInstance(null);
        MonoSingleton<EventCenterManager>.CreateInstance(null);
        MonoSingleton<AtlasMenager>.CreateInstance(null);
        MonoSingleton<CanvasManager>.CreateInstance(null);
        var ui = SingletonBase<UIManager>.Instance;
        ui.Init(new GameObject("GameRoot"));
        ui.EnableClock = true;
        // Returns the PlayerData that the DataManager holds, so whatever the test changes in it is
        // what the panels read.
        return MonoSingleton<DataManager>.GetSingleton().PlayerData;
    }

    [Fact]
    public void TheCoinGiftCostsTenThousandAndIsRefusedWhenMoneyIsShort()
    {
        PlayerData pd = InProcessGame();
        // Gives the player companion 120102 with a new RedFaceData, so that Binding finds an entry
        // to show and update.
        pd.DicRedFaces["120102"] = new PlayerData.RedFaceData();
        var page = SingletonBase<UIManager>.Instance.OpenPanel<BeautyDetailPage>(14);
        page.Binding(RedFace.Instance[120102]);
        // The first GirftItem on the page is the coin gift, and its ClickBT carries the price
        // label.
        GameObject coin = page.GetComponentsInChildren<GirftItem>()[0].transform.Find("ClickBT").gameObject;
        Assert.Equal("1万", coin.transform.Find("GiftCountLabel").GetComponent<Text>().text);

        // Leaves exactly 9999 coins, one short of the 10000 price, so the click must be refused
        // and nothing changes.
        pd.SubtractMoney(pd.MyAllMoney - 9999);
        Host.Click(coin);
        // One frame lets the refusal tip appear under UITipNode.
        Host.Frame();
        Assert.Equal(9999, pd.MyAllMoney);
        Assert.Equal(0, pd.DicRedFaces["120102"].Experience);
        Assert.Contains(SingletonBase<UIManager>.Instance.UITipNode.GetComponentsInChildren<Text>(), t => t.text == "铜钱不足，加油呀少年！");

        // With exactly 10000 coins the gift goes through and spends everything. The 1.2 seconds
        // let the dialog, the particle effect and the GoodFeelingTip run.
        pd.AddMoney(1);
        Host.Click(coin);
        Host.RunSeconds(1.2f);
        Assert.Equal(0, pd.MyAllMoney);
        // The coin gift is worth 10 experience, and the bar reads 10 against a threshold of 120.
        Assert.Equal(10, pd.DicRedFaces["120102"].Experience);
        Assert.Equal("10/120", page.transform.GetComponentsInChildren<Text>().First(t => t.name == "ValueLabel").text);
        Assert.Contains(page.GetComponentsInChildren<Text>(), t => t.name == "DialogContent" && t.text.Length > 0);
        Assert.Contains(MonoSingleton<EffectManager>.GetSingleton().GetComponentsInChildren<ParticleSystem>(), e => e.isPlaying);
        Assert.NotNull(SingletonBase<UIManager>.Instance.UITipNode.GetComponentInChildren<GoodFeelingTip>());
    }

    [Fact]
    public void ExperienceLevelsUpOnceAtTheThresholdAndDropsTheRest()
    {
        var data = new PlayerData.RedFaceData();
        // MathExperience(gain, threshold) adds the gain and rises at most one level, dropping any
        // excess. 90 below 100 stays at level 1 with 90. Adding 30 makes 120, so the level becomes
        // 2 with 0 left. 300 of 300 gives level 3. 5000 of 600 still gives only level 4, with 0
        // left.
        data.MathExperience(90, 100);
        Assert.Equal((1, 90), (data.Level, data.Experience));
        data.MathExperience(30, 100);
        Assert.Equal((2, 0), (data.Level, data.Experience));
        data.MathExperience(300, 300);
        Assert.Equal((3, 0), (data.Level, data.Experience));
        data.MathExperience(5000, 600);
        Assert.Equal((4, 0), (data.Level, data.Experience));
    }

    [Fact]
    public void TheAccountBookListsEachNonZeroSourceOnceAndTheBackKeyClosesIt()
    {
        PlayerData pd = InProcessGame();
        // Takes the first work row with positive pay, so that the income row has a non-zero entry
        // to list.
        WorkRow work = Work.Instance.GetAllRows().Values.First(w => w.WorkMake > 0);
        pd.SetCurrentWork(work);
        // Food 11002 is the expense source; its row reads -800 a month.
        pd.SetCurrentFood(Food.Instance[11002]);
        var ui = SingletonBase<UIManager>.Instance;
        AccountBookItem[] rows = null;
        // Closes and opens the panel twice. The rows come from the second opening, so any
        // duplicated rows from reopening would fail the next check.
        for (int i = 0; i < 2; i++)
        {
            ui.ClosePanel<AccountBookPanel>();
            rows = ui.OpenPanel<AccountBookPanel>().GetComponentsInChildren<AccountBookItem>();
        }
        Text Label(AccountBookItem row, string name) => row.GetComponentsInChildren<Text>().First(t => t.name == name);

        // Distinct keeps the order, so the two sequences are equal only when no title repeats.
        Assert.Equal(rows.Select(r => Label(r, "TitleLabel").text).Distinct(), rows.Select(r => Label(r, "TitleLabel").text));
        // A source worth zero must produce no row at all.
        Assert.DoesNotContain(rows, r => Label(r, "Content").text == "0/月");
        AccountBookItem income = rows.Single(r => Label(r, "TitleLabel").text == "主业收入");
        AccountBookItem food = rows.Single(r => Label(r, "TitleLabel").text == "食物支出");
        Assert.Equal(Utils.CoinToUnitCoin(work.WorkMake) + "/月", Label(income, "Content").text);
        Assert.Equal("-800/月", Label(food, "Content").text);
        // Income and expense entries are drawn in different colours.
        Assert.NotEqual(Label(income, "Content").color, Label(food, "Content").color);

        var panel = ui.GetScript<AccountBookPanel>();
        // Escape closes the topmost panel. After one second it is hidden with alpha 0 rather than
        // destroyed, since the script reference still works.
        Host.PressKey(KeyCode.Escape);
        Host.RunSeconds(1f);
        Assert.Equal(0f, panel.CanvasGroup.alpha);
    }
}
