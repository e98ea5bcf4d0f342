/*
 * Tests work rules. Two scripted runs use a returning player's save edited through Player. Four
 * in-process tests cover ConditionFunc's condition types, the daily check in TaskManager and
 * PlayerData's side-job list. Player creates a save, sets a name and guide entries 1 to 3, applies
 * the test's edits and returns a Play on the same folder. Saved reads the PlayerData object back
 * after a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Work: the work map, jobs and their conditions, the side-job rule and the daily check.
/// </summary>
public class WorkTests
{
    // A returning player (named, guides done) whose save the test edits first.
    static Play Player(Action<JsonObject> edit)
    {
        // A short run creates the save that is edited below.
        var p = new Play().Run("wait 0.1\n");
        string file = Path.Combine(p.Data, "PlayerData.json");
        JsonNode save = JsonNode.Parse(File.ReadAllText(file));
        JsonObject pd = save["PlayerData"].AsObject();
        pd["m_PlayerName"] = "测试";
        pd["m_GuideData"] = new JsonObject { ["1"] = 2, ["2"] = 2, ["3"] = 2 };
        edit(pd);
        File.WriteAllText(file, save.ToJsonString());
        return new Play(p.Data);
    }

    static JsonNode Saved(Play p) => JsonNode.Parse(File.ReadAllText(Path.Combine(p.Data, "PlayerData.json")))["PlayerData"];

    const string ToWork = "wait 1\nclick StartGameButton\nwait 3\nclick WorkToggle\nwait 2\n";

    [Fact]
    public void ApplyingASideAndAMainJobThroughThePanels()
    {
        // Sets food 11004 and house 14001, so that those conditions hold for the jobs applied
        // through the panels.
        var p = Player(pd => { pd["m_CurrentFoodID"] = 11004; pd["m_CurrentHouseID"] = 14001; }).Run(ToWork +
            "click FoodButton\nwait 1\nclick TriggerButton\nwait 0.5\nshow\n" +
            // 门口吆喝 asks for 青衫长袍: its line opens the clothes, buy them, look again
            "click NeedLabel\nwait 1\nclick CostBtn\nclick ClothChoosePanel/CloseRect\nclick WorkConditionPanel/BackGround/CloseButton\n" +
            "click TriggerButton\nwait 0.5\nshow\nclick JoinButton\n" +
            "click TriggerButton\nclick JoinButton\n" +                 // 摘菜帮厨, side
            "click TriggerButton\nclick JoinButton\n" +                 // 掌勺大厨, main
            "click TriggerButton\nclick JoinButton\nwait 0.5\nshow\n" + // 洗碗工, a lower main job asks first
            "click SureBT\nclick CloseRect/CloseButton\nwait 1\nclick MenuToggle\nwait 1\nshow\n");

        // Unmet in the first show, met and with the apply button only in the second.
        Assert.Contains("WorkCondtionItem(Clone)/NeedLabel: 青衫长袍", p.Output);
        Assert.Contains("WorkCondtionItem(Clone)/Icon/OffBT/Text: 未达成", p.Output);
        Assert.Contains("WorkCondtionItem(Clone)/Icon/OnBT/Text: 已达成", p.Output);
        // The apply button appears only once the clothes condition is met, so it is listed in
        // exactly one show.
        Assert.Single(p.Output.Split('\n'), l => l == "[button] GameRoot/Layer11/WorkConditionPanel/BackGround/JoinButton");
        // Choosing 洗碗工 under the current 掌勺大厨 asks for confirmation, and SureBT accepts, making
        // 3001 the main job.
        Assert.Contains("GameRoot/Layer12/TipPanel/Box/Message: 新工作的职位低于当前工作，确定要换吗？", p.Output);
        JsonNode pd = Saved(p);
        Assert.Equal(3001, (int)pd["m_CurrentWorkID"]);
        Assert.Equal(new[] { 3004, 3003 }, pd["m_CurrentByWorkID"].AsArray().Select(n => (int)n));
        // 2500 + 1000 + 800 in pay, less the clothes' 1000 a month
        Assert.Contains("MainPanel/TopBar/EarningLabel: 3300/月", p.Output);
    }

    [Fact]
    public void AJobWhoseConditionIsLostIsDroppedTheNextDay()
    {
        // 掌勺大厨 needs food 11004 (the player eats 11001), 门口吆喝 clothes 13002 (wears 13001)
        var p = Player(pd =>
        {
            // Both the main job 3002 and side job 3004 have conditions this save breaks, while
            // 3003 keeps its own.
            pd["m_CurrentWorkID"] = 3002; pd["m_WorkMoney"] = 12000;
            pd["m_CurrentByWorkID"] = new JsonArray(3003, 3004); pd["m_ByWorkMoney"] = 1800;
            pd["m_CurrentFoodID"] = 11001; pd["m_CurrentHouseID"] = 14001;
        }).Run("wait 1\nclick StartGameButton\nwait 3\nshow\n");

        JsonNode pd = Saved(p);
        // The daily check clears the main job and side job 3004, leaving 3003's 800 as the whole
        // income.
        Assert.Equal(0, (int)pd["m_CurrentWorkID"]);
        Assert.Equal(new[] { 3003 }, pd["m_CurrentByWorkID"].AsArray().Select(n => (int)n));
        Assert.Contains("MainPanel/TopBar/EarningLabel: 800/月", p.Output);
    }

    static PlayerData Data()
    {
        // Creates DataManager only once, with persistentDataPath in a new temporary folder. Later
        // calls reuse it, and ConditionFunc is initialised on every call.
        if (MonoSingleton<DataManager>.GetSingleton() == null)
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-i8-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            MonoSingleton<DataManager>.CreateInstance(null);
        }
        SingletonBase<ConditionFunc>.Instance.Init();
        return MonoSingleton<DataManager>.GetSingleton().PlayerData;
    }

    static List<int> L(params int[] v) => v.ToList();

    [Fact]
    public void EachConditionTypeIsCheckedAndTheDailyCheckIgnoresMoney()
    {
        PlayerData pd = Data();
        // Leaves exactly 1000 coins, so a money condition of 1000 holds and one of 1001 fails.
        pd.SubtractMoney(pd.MyAllMoney);
        pd.AddMoney(1000);
        Assert.True(ConditionFunc.Invoke(1, L(1000)));
        Assert.False(ConditionFunc.Invoke(1, L(1001)));

        // Condition 100 with 10023 fails while the work plan for 1002 is 2 and holds at 3.
        pd.DicWorkPlan["1002"] = 2;
        Assert.False(ConditionFunc.Invoke(100, L(10023)));
        pd.DicWorkPlan["1002"] = 3;
        Assert.True(ConditionFunc.Invoke(100, L(10023)));

        pd.SetCurrentFood(Food.Instance[11003]);
        pd.SetCurrentClothes(Clothes.Instance[13002]);
        pd.SetCurrentHouse(House.Instance[14001]);
        // Food, clothes and house are compared with the current items. Clothes 13002 meet a 13001
        // condition but not a 13003 one, and an unknown type such as 999 is false.
        Assert.True(ConditionFunc.Invoke(110, L(11003)));
        Assert.False(ConditionFunc.Invoke(110, L(11004)));
        Assert.True(ConditionFunc.Invoke(130, L(13001)));
        Assert.False(ConditionFunc.Invoke(130, L(13003)));
        Assert.True(ConditionFunc.Invoke(140, L(14001)));
        Assert.False(ConditionFunc.Invoke(140, L(14002)));
        Assert.False(ConditionFunc.Invoke(999, L(1)));
        // Life above and below compare the life value
        Assert.Equal((true, false), (ConditionFunc.Invoke(5, L(pd.MoodValue)), ConditionFunc.Invoke(5, L(pd.MoodValue + 1))));
        Assert.Equal((false, true), (ConditionFunc.Invoke(6, L(pd.MoodValue)), ConditionFunc.Invoke(6, L(pd.MoodValue + 1))));

        // Money alone never drops a job; any other lost condition does.
        pd.SetCurrentWork(Work.Instance[3002]);
        // Only 1000 coins against 30000 and the house condition met: the job stays. With food
        // 11004 unmet, the job and its pay both go to 0.
        SingletonBase<TaskManager>.Instance.BackGroundWorkCondition(new Dictionary<int, List<int>> { { 1, L(30000) }, { 140, L(14001) } });
        Assert.Equal(3002, pd.CurrentWorkID);
        SingletonBase<TaskManager>.Instance.BackGroundWorkCondition(new Dictionary<int, List<int>> { { 1, L(30000) }, { 110, L(11004) } });
        Assert.Equal(0, pd.CurrentWorkID);
        Assert.Equal(0, pd.WorkMoney);
    }

    [Fact]
    public void AFifthSideJobReplacesTheLowestIdAndSwapsItsPay()
    {
        var pd = new PlayerData();
        // Side jobs are added in turn. The second 2004 is a duplicate and is ignored, and their
        // pay is summed into ByWorkMoney.
        foreach (int id in new[] { 2003, 1004, 3003, 2004, 2004 })
            pd.AddByWork(Work.Instance[id]);
        Assert.Equal(new[] { 2003, 1004, 3003, 2004 }, pd.CurrentByWorkID);
        Assert.Equal(1000 + 1200 + 800 + 2000, pd.ByWorkMoney);

        // A fifth side job replaces the lowest id, 1004. Its 1200 pay is swapped for 3004's 1000,
        // and the list takes the order shown.
        pd.AddByWork(Work.Instance[3004]);
        Assert.Equal(new[] { 3004, 2003, 2004, 3003 }, pd.CurrentByWorkID);
        Assert.Equal(1000 + 1000 + 800 + 2000, pd.ByWorkMoney);

        // RemoveByWork takes the job out and subtracts its 2000 pay.
        pd.RemoveByWork(2004);
        Assert.Equal(new[] { 3004, 2003, 3003 }, pd.CurrentByWorkID);
        Assert.Equal(1000 + 1000 + 800, pd.ByWorkMoney);
    }
}
