/*
 * Runs the real start sequence from scripts and checks the printed Output, the Log and the save
 * file. Each Play keeps a data folder holding PlayerData.json. NewSave runs once to create a new
 * save, edits its PlayerData object with Newtonsoft's JObject, writes it back and returns a Play
 * on the same folder, so that the next Run loads the edited save.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public class MainStartTests
{
    static string SaveFile(Play p) => Path.Combine(p.Data, "PlayerData.json");

    // Starts once (a new save), then lets the test change the saved player.
    static Play NewSave(System.Action<JObject> edit)
    {
        // "quit" ends the run at once, leaving only the new save it wrote.
        var p = new Play().Run("quit\n");
        JObject save = JObject.Parse(File.ReadAllText(SaveFile(p)));
        edit((JObject)save["PlayerData"]);
        File.WriteAllText(SaveFile(p), save.ToString());
        // The returned Play shares the data folder with the first one but starts a new run.
        return new Play(p.Data);
    }

    [Fact]
    public void LoadingReachesMainScreen()
    {
        // Shows the screen before the click, 0.3 seconds after it, and once loading has had 4 more
        // seconds.
        var p = new Play().Run("wait 1\nshow\nclick StartGameButton\nwait 0.3\nshow\nwait 4\nshow\n");
        Assert.Contains("[button] GameRoot/Layer2/LoadingPage/StartGameButton", p.Output);
        Assert.Contains("[button off] GameRoot/Layer2/LoadingPage/StartGameButton", p.Output);
        Assert.Contains("LoadingProgress fill=0.00", p.Output);
        // The bar starts at 0.00 and is above 0.1 partway through.
        Assert.Matches(@"LoadingProgress fill=0\.[1-9]", p.Output);
        // Takes the output from the last main-panel listing onward. There the loading page must be
        // gone and naming must be open, since the save is new.
        string main = p.Output.Substring(p.Output.LastIndexOf("GameRoot/Layer5/MainPanel"));
        Assert.DoesNotContain("LoadingPage", main);
        Assert.Contains("Layer6/CreateNamePanel", main);
        // A new player starts with 5000000 coins, shown as 500万.
        Assert.Contains("MainPanel/TopBar/MoneyParent/MoneyLabel: 500万", p.Output);
        Assert.Contains("[audio] play StartLoad", p.Log);
        Assert.Contains("[audio] play 主界面", p.Log);
        Assert.DoesNotContain("[exception]", p.Log);
    }

    [Fact]
    public void NamingRefusesEmptyName()
    {
        // Tries to confirm a blank name first and then a real one. The blank name is refused with
        // 名称为空! and the input stays empty.
        var p = new Play().Run("wait 1\nclick StartGameButton\nwait 3\nclick RandomGetNameButton\n" +
            "type NameInput  \nclick ConfirmButton\nshow\ntype NameInput 李逍遥\nclick ConfirmButton\nwait 1\nshow\n");
        Assert.Contains("名称为空!", p.Log);
        // Everything before the first display of the accepted name belongs to the refused attempt,
        // and everything after it to the main screen that follows.
        int second = p.Output.IndexOf("NameLabel: 李逍遥");
        Assert.True(second > 0, p.Output);
        Assert.Contains("[input] GameRoot/Layer6/CreateNamePanel/Box/NameInput: \n", p.Output.Substring(0, second));
        string after = p.Output.Substring(second);
        Assert.DoesNotContain("CreateNamePanel", after);
        // After naming, the clock is at the first month, earnings are zero, the guide letter opens
        // and the name is in the save.
        Assert.Contains("TimeLabel: 0年01月", after);
        Assert.Contains("EarningLabel: 0/月", after);
        Assert.Contains("Guide_LetterContentPanel", after);
        Assert.Contains("\"m_PlayerName\":\"李逍遥\"", File.ReadAllText(SaveFile(p)));
    }

    [Fact]
    public void MonthOfDaysPaysIncome()
    {
        // The save holds job 1001 paying 3000. At one day per 0.2 seconds, the 6-second wait
        // passes the first month's 30 remaining days.
        var p = NewSave(pd => { pd["m_PlayerName"] = "李逍遥"; pd["m_CurrentWorkID"] = 1001; pd["m_WorkMoney"] = 3000; })
            .Run("wait 1\nclick StartGameButton\nwait 3\nshow\nwait 6\nshow\n");
        // LastIndexOf separates the second show from the first.
        int second = p.Output.LastIndexOf("NameLabel: 李逍遥");
        Assert.Contains("EarningLabel: 3000/月", p.Output.Substring(0, second));
        Assert.Contains("TimeLabel: 0年02月", p.Output.Substring(second));
        // The month's pay is added once: 5000000 + 3000 = 5003000, shown as 500.3万. The work plan
        // for job 1001 counts 1.
        Assert.Contains("MoneyLabel: 500.3万", p.Output.Substring(second));
        var pd2 = JObject.Parse(File.ReadAllText(SaveFile(p)))["PlayerData"];
        Assert.Equal(5003000, (int)pd2["m_MyAllMoney"]);
        Assert.Equal(1, (int)pd2["m_DicWorkPlan"]["1001"]);
    }

    [Fact]
    public void SaveIsReadBackWhole()
    {
        JObject saved = null;
        var p = NewSave(pd =>
        {
            pd["m_PlayerName"] = "李逍遥";
            pd["m_MyAllMoney"] = 1234567;
            // Moves the saved clock 400 days ahead.
            pd["m_MyTimeLong"] = (long)pd["m_MyTimeLong"] + 400;
            pd["m_CurrentWorkID"] = 1002; pd["m_WorkMoney"] = 8000;
            pd["m_CurrentByWorkID"] = new JArray(1004, 2003);
            pd["m_CurrentHouseID"] = 14002; pd["m_HouseZhiChuMoney"] = -2000;
            pd["m_CurrentClothesID"] = 13002;
            pd["m_DicWorkPlan"]["1002"] = 7;
            pd["m_DicRedFaces"] = JObject.Parse("{\"120101\":{\"m_Level\":3,\"m_Experience\":42}}");
            pd["m_GuideData"] = JObject.Parse("{\"1\":1,\"2\":1}");
            pd["m_GuideOtherData"] = JObject.Parse("{\"Guide1\":2}");
            saved = pd;
        });
        p.Run("quit\n");
        // Loading and resaving must leave every edited field exactly as written, compared as whole
        // JSON trees.
        Assert.True(JToken.DeepEquals(saved, JObject.Parse(File.ReadAllText(SaveFile(p)))["PlayerData"]));

        // A returning player skips naming and sees the saved player.
        p.Run("wait 1\nclick StartGameButton\nwait 3\nshow\n");
        Assert.Contains("NameLabel: 李逍遥", p.Output);
        Assert.DoesNotContain("CreateNamePanel", p.Output);
        // The saved clothes 13002 choose the role figure Role13002.
        Assert.Contains("RoleParent/Role13002", p.Output);

        // A save that is not JSON is replaced by a new player.
        File.WriteAllText(SaveFile(p), "not json");
        p.Run("wait 1\nclick StartGameButton\nwait 3\nshow\n");
        Assert.Contains("Layer6/CreateNamePanel", p.Output);
        // The unreadable save is overwritten with a new player whose name is empty.
        Assert.Contains("\"m_PlayerName\":\"\"", File.ReadAllText(SaveFile(p)));
    }

    [Fact]
    public void OnlyTheCurrentSaveIsLoadedAndOtherFilesAreLeftAsTheyAre()
    {
        var p = NewSave(pd => pd["m_PlayerName"] = "李逍遥");
        // an older save one folder down is read after the current one
        Directory.CreateDirectory(Path.Combine(p.Data, "old"));
        File.WriteAllText(Path.Combine(p.Data, "old", "PlayerData.json"), File.ReadAllText(SaveFile(p)).Replace("李逍遥", "王小虎"));
        // A file that is not a save and is not valid JSON must come through the run unchanged.
        File.WriteAllText(Path.Combine(p.Data, "Notes.json"), "{ not json");
        p.Run("wait 1\nclick StartGameButton\nwait 3\nshow\n");
        Assert.Contains("NameLabel: 李逍遥", p.Output);
        Assert.Contains("\"m_PlayerName\":\"李逍遥\"", File.ReadAllText(SaveFile(p)));
        Assert.Equal("{ not json", File.ReadAllText(Path.Combine(p.Data, "Notes.json")));
    }

    [Fact]
    public void PlayerDataClockRules()
    {
        var pd = new PlayerData();
        // CreatOneInit and SetDateTim start the clock at 0年01月01日. SetDaysInMonth returns the days
        // left after today: 31 - 1 = 30 on the first day and 29 on the second.
        pd.CreatOneInit();
        pd.SetDateTim();
        Assert.Equal("0年01月01日", pd.GetDataTime());
        Assert.True(pd.IsDayOne());
        Assert.True(pd.IsMonOne());
        Assert.Equal(30f, pd.SetDaysInMonth());

        pd.AddDateTim();
        Assert.False(pd.IsDayOne());
        Assert.True(pd.IsMonOne());
        Assert.Equal(29f, pd.SetDaysInMonth());

        for (int i = 0; i < 30; i++) pd.AddDateTim();
        // 1 + 31 days reaches 1 February, whose 28-day month leaves 27. IsMonOne is true only in
        // the first month.
        Assert.Equal("0年02月01日", pd.GetDataTime());
        Assert.True(pd.IsDayOne());
        Assert.False(pd.IsMonOne());
        Assert.Equal(27f, pd.SetDaysInMonth());

        // Age counts calendar years: the last day of the first year is still 18, the next day 19.
        for (int i = 0; i < 333; i++) pd.AddDateTim();
        // Day 365 of year 0 is its last day, so the age is still 18. GetYearFloat is the age over
        // 70, 18/70 here.
        Assert.Equal(18, pd.GetYear());
        Assert.Equal(18f / 70f, pd.GetYearFloat(), 4);
        pd.AddDateTim();
        Assert.Equal(19, pd.GetYear());
        Assert.True(pd.IsDayOne() && pd.IsMonOne());

        while (pd.GetYear() < 69) pd.AddDateTim();
        // The fraction stays below 1 at 69 and is 1 by 75.
        Assert.True(pd.GetYearFloat() < 1f);
        while (pd.GetYear() < 75) pd.AddDateTim();
        Assert.Equal(1f, pd.GetYearFloat());
    }
}
