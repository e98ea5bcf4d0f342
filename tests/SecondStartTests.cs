/*
 * Runs the game from the "GARLELIX_Main" entry and checks that panel's top bar, the main panel it
 * also opens, the logged table values and a restart on the same data folder. Top is the path
 * prefix of that panel's texts.
 */
using Xunit;

/// <summary>
/// The second start, GARLELIX_Main, through the example.
/// </summary>
public class SecondStartTests
{
    const string Top = "GameRoot/Layer1/GARLELIX_MainPanel/TopBg/";

    [Fact]
    public void GarlelixMainOpensBothPanelsAndTheDateMovesADayEachDay()
    {
        // Shows the screen at the start, after 0.2 seconds and after 0.4 seconds.
        var p = new Play().Run("show\nwait 0.2\nshow\nwait 0.2\nshow\n", "GARLELIX_Main");
        Assert.DoesNotContain("[exception]", p.Log);
        // Splitting on the time label prefix gives one piece before the first show and one for
        // each show, four in all. The first date is still empty, then one day passes per 0.2
        // seconds.
        string[] shows = p.Output.Split(Top + "TimeText: ");
        Assert.Equal(4, shows.Length);
        Assert.StartsWith("\n", shows[1]);
        Assert.StartsWith("0年01月02日", shows[2]);
        Assert.StartsWith("0年01月03日", shows[3]);
        Assert.Contains(Top + "YearText: 当前年龄:18岁", shows[2]);
        // The main panel is open too and shows the same date.
        Assert.Contains("GameRoot/Layer5/MainPanel/TopBar/TimeLabel: 0年01月03日", shows[3]);
    }

    [Fact]
    public void TheLogShowsNewSkillRow10001sParsedColumns()
    {
        // Quitting at once is enough, since row 10001's parsed columns are logged at start.
        string log = new Play().Run("quit\n", "GARLELIX_Main").Log;
        Assert.Contains("NewSkill.Instance[10001].Hp==>100", log);
        Assert.Contains("NewSkill.Instance[10001].Skill==>横扫千军", log);
        Assert.Contains("NewSkill.Instance[10001].Skillints[0]==>1", log);
        Assert.Contains("NewSkill.Instance[10001].Skillstrs[0]==>火", log);
        Assert.Contains("NewSkill.Instance[10001].Skillstrint[1]==>100", log);
        // List and pair cells print as comma-joined values.
        Assert.Contains("NewSkill.Instance[10001].Skillstrlistint[10]==>1,2", log);
        Assert.Contains("NewSkill.Instance[10001].CostItemInfoData[1]==>10001,500", log);
    }

    [Fact]
    public void AYearChangeAgesThePlayerAndARestartKeepsTheBirthDate()
    {
        // 73.2 seconds at 0.2 per day is 366 days. Year 0 has 365 days, so the date is 1年01月02日.
        // The age is 19, the fill is 19/70 ≈ 0.27 and 70 - 19 = 51 years remain.
        var p = new Play().Run("wait 73.2\nshow\n", "GARLELIX_Main");
        Assert.Contains(Top + "TimeText: 1年01月02日", p.Output);
        Assert.Contains(Top + "YearText: 当前年龄:19岁", p.Output);
        Assert.Contains(Top + "MonthFill fill=0.27", p.Output);
        Assert.Contains(Top + "MonthFillText: 离去世还有51年", p.Output);

        // The restart continues from the saved date with the age unchanged, so the birth date was
        // kept rather than reset.
        var again = new Play(p.Data).Run("wait 0.2\nshow\n", "GARLELIX_Main");
        Assert.Contains(Top + "TimeText: 1年01月03日", again.Output);
        Assert.Contains(Top + "YearText: 当前年龄:19岁", again.Output);
    }
}
