/*
 * Drives the story guide both as a separate player process and in-process. The process tests feed
 * commands through Play, then read what show printed and the PlayerData.json saved in Play's data
 * folder; a second Play given the same folder resumes that player. The in-process test builds the
 * data and event singletons itself against a fresh save folder, calls the dialogue choice and
 * effect code directly, and destroys both objects in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The story guide and its dialogues.
/// </summary>
public class StoryGuideTests
{
    const string Start = "wait 1\nclick StartGameButton\nwait 4\n";

    // Each line: a click finishes the typing, the next goes on; the wait covers the keep-out panel.
    static string Lines(int n) =>
        string.Concat(Enumerable.Repeat("click enterButton1\nclick enterButton1\nwait 2.1\n", n));

    /// <summary>
    /// The player's part of the save, read from PlayerData.json in the Play's data folder, which is
    /// where a later Play on the same folder loads it from.
    /// </summary>
    static JsonNode Save(Play p) =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(p.Data, "PlayerData.json")))["PlayerData"];

    [Fact]
    public void TheYesChoiceRunsToDialogue18AndAResumeGoesOnFromTheUnfinishedGuide()
    {
        // A new player: name, the letter, dialogues 0 and 1 (是), then quit in dialogue 2.
        var p = new Play().Run(Start + "type NameInput 张三\nclick ConfirmButton\nwait 1\nshow\n" +
            "click CheckEventButton\nwait 1\n" + Lines(1) + "click enterButton1\nshow\nclick Option1\nwait 0.5\nshow\n");
        Assert.Contains("LetterNameLabel: 一封休书", p.Output);
        Assert.Contains("Option1/Text: 是", p.Output);
        Assert.Contains("Option2/Text: 否", p.Output);
        Assert.Contains("nameRoot/Right/Text: 钱 庄 老 板", p.Output);
        // After 是 in dialogue 1, guide 1 is stored as finished (2) and its choice as option 1, and
        // the money comes to 5005000.
        var save = Save(p);
        Assert.Equal(5005000, (int)save["m_MyAllMoney"]);
        Assert.Equal("{\"1\":2}", save["m_GuideData"].ToJsonString());
        Assert.Equal("{\"1\":1}", save["m_GuideOtherData"].ToJsonString());

        // The restart resumes with the second guide: dialogue 5 (是) to 10, the book, the box, 11 to 18.
        p = new Play(p.Data).Run(Start + "show\n" + Lines(6) + "show\nclick YueGuangBox\nwait 0.5\nclick TreasurePanel\n" +
            "show\nwait 3\nshow\nclick TreasurePanel\nwait 0.5\n" + Lines(7) + "click enterButton1\nshow\nclick enterButton1\n");
        // Each search starts one past the last match, so every text must appear after the one
        // before it, and the repeated 维密杂志 line must be shown twice.
        int at = 0;
        foreach (string seen in new[] { "Dialog/text: 这不是张三大少爷", "Guide_YueGuangBoxPanel/Canvas/YueGuangBox",
            "UILayer/name: 维密杂志", "UILayer/name: 维密杂志", "closeTips: 点击任意位置关闭", "Dialog/text: 天喵衣馆？我现在一穷二白" })
        {
            // In this order: the early click on the box does not close it; it closes once the tip shows.
            at = p.Output.IndexOf(seen, at + 1);
            Assert.True(at >= 0, seen + "\n" + p.Output);
        }
        // All three guides end finished.
        Assert.Equal("{\"1\":2,\"2\":2,\"3\":2}", Save(p)["m_GuideData"].ToJsonString());
        Assert.DoesNotContain("[exception]", p.Log);
    }

    [Fact]
    public void TheChoicesEffectsAddMoneyOrTakeHappinessOpenTheirDialogueAndStoreTheGuideValue()
    {
        // A fresh folder keeps this player apart from the save folder the module initializer set
        // and from earlier runs.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        var data = MonoSingleton<DataManager>.CreateInstance(null);
        var events = MonoSingleton<EventCenterManager>.CreateInstance(null);
        try
        {
            var pd = data.PlayerData;
            // Baselines, so the checks below hold whatever amounts a new player starts with.
            int money = pd.MyAllMoney, happy = pd.HappyValue;
            var opened = new List<int>();
            events.AddListener<int>(EventType.OpenDialogueView, opened.Add);
            var choice = Global.dialogueConfig.config[1];

            // Option 1 adds 5000 and asks for dialogue 2; option 2 leaves the money, takes 30
            // happiness and asks for dialogue 3. Each click overwrites the stored choice under key
            // "1", so it reads 1, then 2.
            SingletonBase<DialogueModelManager>.Instance.Click(choice, 1);
            Assert.Equal((money + 5000, happy, 1), (pd.MyAllMoney, pd.HappyValue, pd.GuideOtherData["1"]));
            SingletonBase<DialogueModelManager>.Instance.Click(choice, 2);
            Assert.Equal((money + 5000, happy - 30, 2), (pd.MyAllMoney, pd.HappyValue, pd.GuideOtherData["1"]));
            Assert.Equal(new[] { 2, 3 }, opened);

            // An unknown effect is logged and skipped; the others in the map still run.
            EventCompletionFunc.Invoke(new Dictionary<int, List<int>> { { 99, new List<int> { 1 } }, { 1, new List<int> { 7 } } });
            // 5007 is the earlier 5000 plus the 7 listed under effect 1, so effect 1 adds its
            // listed amount to the money.
            Assert.Equal(money + 5007, pd.MyAllMoney);
        }
        finally
        {
            // In finally, so both singletons are destroyed even when an assertion fails.
            Object.DestroyImmediate(events.gameObject);
            Object.DestroyImmediate(data.gameObject);
        }
    }

    [Fact]
    public void AStartRunsTheFirstUnfinishedGuideOnly()
    {
        var p = new Play().Run(Start + "type NameInput 张三\nclick ConfirmButton\nwait 1\nquit\n");
        // Guide values (1 executing, 2 finished), the stored choice, and what the returning player sees.
        var cases = new (string guide, string other, string seen)[]
        {
            ("{\"1\":1}", "{}", "LetterNameLabel: 一封休书"),
            ("{\"1\":2}", "{\"1\":1}", "Dialog/text: 这不是张三大少爷"),
            ("{\"1\":2}", "{\"1\":2}", "Dialog/text: 唉呦~年轻人不讲武德"),
            ("{\"1\":2}", "{}", null),
            ("{\"1\":2,\"2\":2}", "{\"1\":1}", "Dialog/text: 不会吧！还真的有用"),
            ("{\"1\":2,\"2\":2,\"3\":2}", "{\"1\":1}", null),
        };
        // Each case rewrites only the two guide fields of the same save, then starts a new process
        // on it.
        foreach (var (guide, other, seen) in cases)
        {
            string file = Path.Combine(p.Data, "PlayerData.json");
            var root = JsonNode.Parse(File.ReadAllText(file));
            root["PlayerData"]["m_GuideData"] = JsonNode.Parse(guide);
            root["PlayerData"]["m_GuideOtherData"] = JsonNode.Parse(other);
            File.WriteAllText(file, root.ToJsonString(), Encoding.UTF8);

            var run = new Play(p.Data).Run(Start + "click enterButton1\nshow\n");
            // Keeps only output lines naming a Guide object; an empty result means the start ran
            // no guide.
            string shown = string.Join("\n", run.Output.Split('\n').Where(l => l.Contains("Guide")));
            if (seen == null) Assert.Equal("", shown);
            else Assert.Contains(seen, shown);
        }
    }
}
