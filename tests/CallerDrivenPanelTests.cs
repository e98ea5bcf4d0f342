/*
 * Exercises panels and components that nothing in the game opens by itself. Some tests drive a
 * running example with text commands such as click, wait, touch, drag, key, open and add, then
 * read its Show dump; others build the objects by hand and call their methods. Host-based tests
 * call Begin first and End last, so each one starts from a cleared exception list and fails if
 * anything threw along the way. Private state is read through Field, panel scripts through
 * UIManager and console output through Log. Tests without a host call Host.Quit before and after,
 * so no scene carries over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// Panels and components that no script opens: the example (in this process) opens or adds them; where
// only a caller can drive one, the test does the caller's part.
public class CallerDrivenPanelTests
{
    /// <summary>
    /// Only non-public instance members match these flags. Field and the reflected calls below
    /// therefore find no public member, and a name that does not match ends in a
    /// NullReferenceException.
    /// </summary>
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>
    /// Quits any host a previous test left and empties Host.Exceptions, so End's check sees only
    /// this test's errors. Every call gets a new GUID-named data folder under the temp path, and
    /// the closing one-second wait lets the start scene run before the first command.
    /// </summary>
    static ExampleHost Begin(string start = "Main")
    {
        Host.Quit();
        Host.Exceptions.Clear();
        var host = new ExampleHost();
        host.Start(start, Path.Combine(Path.GetTempPath(), "i12-" + Guid.NewGuid().ToString("N")));
        host.Execute("wait 1");
        return host;
    }

    /// <summary>
    /// Quits first, then fails the test if any exception was recorded since Begin, even when every
    /// assert before it passed.
    /// </summary>
    static void End(ExampleHost host)
    {
        host.Quit();
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Each line of the script is one host command, executed in order, so a wait line lets time
    /// pass before the next click or touch.
    /// </summary>
    static void Run(ExampleHost host, string script) => script.Split('\n').ToList().ForEach(l => host.Execute(l));

    /// <summary>
    /// Counts dump lines that contain part, not occurrences; for example, Count(s,
    /// "TriggerButton/") is the number of trigger-button entries in the dump.
    /// </summary>
    static int Count(string show, string part) => show.Split('\n').Count(l => l.Contains(part));

    /// <summary>
    /// Console.Error goes to a StringWriter only while action runs, and finally restores the old
    /// writer even if action throws.
    /// </summary>
    static string Log(Action action)
    {
        TextWriter old = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Own).GetValue(o);

    static T Of<T>() where T : UIPanel => SingletonBase<UIManager>.Instance.GetScript<T>();

    /// <summary>
    /// A panel counts as open while its CanvasGroup alpha is above zero, so one that is still
    /// fading out counts as open.
    /// </summary>
    static bool Open<T>() where T : UIPanel => Of<T>().CanvasGroup.alpha > 0;

    [Fact]
    public void TreasureBoxRunsOnePropAndOneGiftToTheirClaim()
    {
        const string prop = "ItemContent/TreasureBoxPropItem(Clone)/BTs/", gift = "GiftContent/TreasureBoxGiftItem(Clone)/BTs/";
        // int.Parse throws a FormatException when the dump has no matching InfoLabel line, because
        // the group value is then empty.
        Func<string, int> left = s => int.Parse(Regex.Match(s, @"InfoLabel: 剩余：(\d+)天").Groups[1].Value);
        var h = Begin();
        Run(h, $"click StartGameButton\nwait 3\nopen TreasureBoxPanel\nclick {prop}TriggerButton");
        string s = h.Show();
        // Starting one prop hides every prop start button; after the gift is started, ten seconds
        // remove the prop list and cut the days figure by more than 40.
        Assert.Equal(0, Count(s, "TriggerButton/"));
        int days = left(s);
        Run(h, $"click GiftToggle\nclick {gift}TriggerButton\nwait 10");
        s = h.Show();
        Assert.True(!s.Contains("ItemContent/") && Count(s, "TriggerButton/") == 0 && left(s) < days - 40);
        // The gift was started 38 seconds earlier by now (10 + 28), and its GetButton shows the
        // claim text.
        h.Execute("wait 28");
        Assert.Contains(gift + "GetButton/Text: 领取", h.Show());
        var gifts = MonoSingleton<DataManager>.Instance.PlayerData.DicGiftCount;
        int had = gifts["16004"];
        Run(h, $"click {gift}GetButton\nclick PropToggle\nclick {prop}GetButton");
        s = h.Show();
        Assert.Contains(prop + "FinishedFlag: 已领取", s);
        // Claiming adds exactly one to the 16004 gift count; the prop list then shows two start
        // buttons again and the gift list four.
        Assert.Equal((2, had + 1), (Count(s, "TriggerButton/Text: 开始"), gifts["16004"]));
        h.Execute("click GiftToggle");
        Assert.Equal(4, Count(h.Show(), gift + "TriggerButton/"));
        End(h);
    }

    [Fact]
    public void CurtainClosesThenOpensWithItsEffectAndClosesItself()
    {
        var h = Begin();
        h.Execute("open CurtainPanel");
        GameObject effect = Of<CurtainPanel>().transform.Find("MainEffect").gameObject;
        // Timings add up from opening: the effect is inactive at 0.5 s, playing at 1.2 s, the
        // panel is still open at 6.7 s and closed by 7.3 s.
        h.Execute("wait 0.5");
        Assert.False(effect.activeSelf);
        h.Execute("wait 0.7");
        Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
        h.Execute("wait 5.5");
        Assert.True(Open<CurtainPanel>());
        h.Execute("wait 0.6");
        Assert.False(Open<CurtainPanel>());
        End(h);
    }

    [Fact]
    public void HappyAndLifePagesSlideInAndClose()
    {
        var h = Begin();
        foreach (UIPanel page in new UIPanel[] { Of<HappyPage>(), Of<LifePage>() })
        {
            h.Execute("open " + page.name);
            var bar = (RectTransform)page.transform.Find("TopBar");
            var close = (RectTransform)page.transform.Find("CloseRect");
            // Right after opening, both parts are mid-slide: TopBar y lies strictly between 1 and
            // 159 and CloseRect x strictly between -119 and -1. Half a second later both sit at
            // zero.
            Assert.True(bar.anchoredPosition.y is > 1 and < 159 && close.anchoredPosition.x is > -119 and < -1);
            h.Execute("wait 0.5");
            Assert.Equal(Vector2.zero, new Vector2(close.anchoredPosition.x, bar.anchoredPosition.y));
            Assert.Contains(page.name + "/TopBar/Title", h.Show());
            // HappyPage closes through its CloseRect and LifePage through Escape; either way, no
            // dump line under the page's name remains.
            h.Execute(page is HappyPage ? "click HappyPage/CloseRect" : "key Escape");
            Assert.DoesNotContain(page.name + "/", h.Show());
        }
        End(h);
    }

    [Fact]
    public void TestDialogueShowsOptionsRunsThemAndClosesWhenNoneAreLeft()
    {
        var h = Begin();
        PlayerData pd = MonoSingleton<DataManager>.Instance.PlayerData;
        // The test opens the view itself and feeds it dialogue row 1 directly.
        SingletonBase<UIManager>.Instance.OpenPanel<TestDialogueViewDefault>().InitConfig(Global.dialogueConfig.config[1]);
        h.Execute("wait 0.1");
        string s = h.Show();
        Assert.Contains("TestDialogueViewDefault/Image/Text: 你看着面前", s);
        Assert.Equal(new[] { "是", "否" }, Regex.Matches(s, @"Option\d/Text: (.+)").Select(m => m.Groups[1].Value));
        // Clicking the root while options are shown leaves the view open; picking Option1 of row 1
        // adds 5000 to MyAllMoney.
        h.Execute("click TestDialogueViewDefault/btnRoot");
        Assert.True(Open<TestDialogueViewDefault>());
        int money = pd.MyAllMoney;
        h.Execute("click btnRoot/Option1");
        Assert.Equal(money + 5000, pd.MyAllMoney);
        // Row 2 has no options, so the same root click now closes the view.
        Of<TestDialogueViewDefault>().InitConfig(Global.dialogueConfig.config[2]);
        Assert.DoesNotContain("Option1", h.Show());
        h.Execute("click TestDialogueViewDefault/btnRoot");
        Assert.False(Open<TestDialogueViewDefault>());
        End(h);
    }

    [Fact]
    public void GarlelixDialogueStepsThroughRowsByTheirCloseType()
    {
        var h = Begin();
        h.Execute("open GARLELIX_DialoguePanel");
        var panel = GARLELIX_DialoguePanel.instance;
        panel.DialogueInit(Dialogue.Instance[1]);
        h.Execute("wait 1");
        Assert.Contains("MessageText: " + Dialogue.Instance[1].DialogueText, h.Show());
        // a finger already on the screen does not go on; a new touch does
        Run(h, "drag 500 500\nwait 1");
        Assert.Contains("MessageText: " + Dialogue.Instance[1].DialogueText, h.Show());
        // row 1 goes on at a touch; row 2 only by its button
        Run(h, "touch 500 500\nwait 1\ntouch 500 500\nwait 1");
        string s = h.Show();
        Assert.Contains("MessageText: " + Dialogue.Instance[2].DialogueText, s);
        Assert.DoesNotContain("RunBT", s);
        // After the two touches the dialogue sits on row 2: it shows no skip button, and the head
        // image is at x 300 with the Head1 texture.
        Assert.Equal((300f, "Head1"), (panel.HeadImage.rectTransform.anchoredPosition.x, panel.HeadImage.texture.name));
        // MessageBT moves row 2 on to row 3, and a touch moves that to row 4, which shows the skip
        // button that closes the panel.
        Run(h, "click MessageBT\nwait 1");
        Assert.Contains("MessageText: " + Dialogue.Instance[3].DialogueText, h.Show());
        Run(h, "touch 500 500\nwait 1");
        s = h.Show();
        Assert.Contains("MessageText: " + Dialogue.Instance[4].DialogueText, s);
        Assert.Contains("RunBT/Text: 跳过", s);
        h.Execute("click RunBT");
        Assert.False(Open<GARLELIX_DialoguePanel>());
        End(h);
    }

    [Fact]
    public void ADialogueRowOfATypeWithNoViewOpensNothing()
    {
        var h = Begin();
        // Row 99 has the Select type, which has no view. The finally block removes it, so the
        // shared config never keeps it past this test, even if the broadcast throws.
        Global.dialogueConfig.config[99] = new DialogueInfoConfig { id = 99, type = (int)DialogueViewType.Select, content = "选" };
        try { MonoSingleton<EventCenterManager>.Instance.BroadCastEvent(EventType.OpenDialogueView, 99); }
        finally { Global.dialogueConfig.config.Remove(99); }
        Assert.DoesNotContain("GuideDialogPanel", h.Show());
        End(h);
    }

    [Fact]
    public void GuideMasksEachPointOfARowInTurn()
    {
        var h = Begin();
        Run(h, "click StartGameButton\nwait 3\nopen GARLELIX_GuidePanel");
        string[] points = Guide.Instance[2].GuidePoints;
        // Each guide point is moved to its own spot (100·i, -800), so each mask hole can be
        // matched to one target.
        for (int i = 0; i < points.Length; i++)
            GameObject.Find(points[i]).GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, -800);
        Transform tips = SingletonBase<UIManager>.Instance.UITipNode;
        GARLELIX_GuidePanel.Instance.GuidePlay(Guide.Instance[2]);
        // Masks pile up instead of replacing each other: after step i there are i + 1, and the
        // newest hole carries its target's world position and rect size.
        for (int i = 0; i < points.Length; i++)
        {
            h.Execute("wait 1");
            var masks = tips.GetComponentsInChildren<RectGuidanceController>();
            var target = GameObject.Find(points[i]).GetComponent<RectTransform>();
            Assert.Equal(i + 1, masks.Length);
            Assert.Equal((target.position, target.rect.size), (masks[i].Hole.position, masks[i].Hole.sizeDelta));
            GARLELIX_GuidePanel.Instance.DoNextGuide();
        }
        GameObject work = GameObject.Find("WorkToggle");
        work.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 80);
        // A circle mask over the 200×80 toggle is expected to get a square 200×200 hole and a
        // sorting order of 100.
        SingletonBase<GuideManager>.Instance.PopMask(work, MaskType.Circle);
        h.Execute("wait 1");
        var last = tips.GetComponentsInChildren<RectGuidanceController>().Last();
        Assert.Equal((new Vector2(200, 200), 100), (last.Hole.sizeDelta, last.GetComponent<Canvas>().sortingOrder));
        End(h);
    }

    [Fact]
    public void DrawPanelDrawsSpinsShrinksAndClearsLines()
    {
        var h = Begin("GARLELIX_Main");
        Run(h, "open GARLELIX_DrawPanel\ntouch 100 100\ndrag 200 300\ndrag 300 400\ntouch 500 500\ndrag 600 600");
        Func<LineRenderer[]> lines = () => GameObject.FindGameObjectsWithTag("DarwLine").Select(g => g.GetComponent<LineRenderer>()).ToArray();
        Transform all = GARLELIX_Main.Instance.AllLineT;
        // The first stroke (one touch, two drags) leaves a line of two points and the second (one
        // touch, one drag) a line of one point, both under AllLineT.
        Assert.Equal(new[] { 2, 1 }, lines().Select(l => l.positionCount));
        Assert.All(lines(), l => Assert.Same(all, l.transform.parent));
        Assert.Equal(GARLELIX_Main.Instance.LineCamera.ScreenToWorldPoint(new Vector3(300, 450, 1)), lines()[0].GetPosition(1));
        // Two seconds after ChangeBT, AllLineT is shrunk partway and turned, and a touch adds no
        // line. After 3.5 s more, the lines are gone and the scale is back to one.
        Run(h, "click ChangeBT\nwait 2\ntouch 100 100");
        Assert.True(all.localScale.x is > 0.1f and < 0.9f && !all.localRotation.Equals(Quaternion.identity) && lines().Length == 2);
        h.Execute("wait 3.5");
        Assert.Empty(lines());
        Assert.Equal(Vector3.one, all.localScale);
        Run(h, "touch 100 100\ndrag 200 200");
        Assert.Single(lines());
        // A right-mouse press clears the lines too.
        h.Execute("key Mouse1");
        Assert.Empty(lines());
        // a second press before the first shrink ends leaves no spin behind
        Run(h, "click ChangeBT\nwait 1\nclick ChangeBT\nwait 5.5");
        Quaternion still = all.localRotation;
        h.Execute("wait 0.5");
        Assert.Equal((Vector3.one, still), (all.localScale, all.localRotation));
        End(h);
    }

    [Fact]
    public void UseringRunsIdelAndItsButtonsSwitchStates()
    {
        var h = Begin();
        string log = Log(() => Run(h, "add Usering\nwait 0.1"));
        // Adding the component logs entry into Idel and then its update. BT2 leaves Idel for
        // Aciton and runs only Aciton updates; BT1 enters Idel again with no further Aciton
        // update.
        Assert.Contains("InStatus:Idel\nStatusAIUpdate:Idel", log);
        Usering user = UnityEngine.Object.FindObjectOfType<Usering>();
        log = Log(() => { user.BT2(); h.Execute("wait 0.1"); });
        Assert.Contains("OutStatus:Idel\nInStatus:Aciton\nStatusAIUpdate:Aciton", log);
        Assert.DoesNotContain("StatusAIUpdate:Idel", log);
        log = Log(() => { user.BT1(); h.Execute("wait 0.1"); });
        Assert.Contains("InStatus:Idel", log);
        Assert.DoesNotContain("StatusAIUpdate:Aciton", log);
        End(h);
    }

    [Fact]
    public void WishingGameButtonsChangeItsState()
    {
        Host.Quit();
        var game = new GameObject("WishingGame").AddComponent<WishingGameManager>();
        var steps = new[] { ("m_StartButton", WishingGameState.Run), ("m_PauseButton", WishingGameState.Pause),
                            ("m_ContinueButton", WishingGameState.Run), ("m_ExitButton", WishingGameState.None) };
        // The buttons go into the private fields before Init and AddListener run, so the listeners
        // are added to these same buttons.
        foreach (var (name, _) in steps)
            typeof(WishingGameManager).GetField(name, Own).SetValue(game, new GameObject(name).AddComponent<Button>());
        game.Init();
        game.AddListener();
        game.OnUpdate();
        Assert.Equal(WishingGameState.None, game.CurrentState);
        // The steps run in order, each click followed by OnUpdate: Start gives Run, Pause gives
        // Pause, Continue gives Run again and Exit returns to None.
        foreach (var (name, state) in steps)
        {
            Host.Click(GameObject.Find(name));
            game.OnUpdate();
            Assert.Equal(state, game.CurrentState);
        }
        Host.Quit();
    }

    [Fact]
    public void SplashPlaysEachClipOnceThenLoadsMain()
    {
        Host.Quit();
        var go = new GameObject("SP");
        // The object stays inactive while VideoPlayer and SP are added, so Unity runs SP's
        // start-up callbacks only after clips is set and the object is activated.
        go.SetActive(false);
        VideoPlayer video = go.AddComponent<VideoPlayer>();
        SP sp = go.AddComponent<SP>();
        sp.clips = new[] { new VideoClip(), new VideoClip { frameCount = 90 } };
        go.SetActive(true);
        // By 1.5 s the first clip is assigned, and by 2.5 s the 90-frame clip is playing. By 5.1 s
        // the object is destroyed, which go == null detects through Unity's overloaded equality.
        Host.RunSeconds(1.5f);
        Assert.Same(sp.clips[0], video.clip);
        Host.RunSeconds(1f);
        Assert.True(video.clip == sp.clips[1] && video.isPlaying);
        Host.RunSeconds(2.6f);
        Assert.True(go == null);
    }

    [Fact]
    public void GradientBlendsVerticallyAndHorizontally()
    {
        Host.Quit();
        var gradient = new GameObject("Label").AddComponent<Gradient>();
        Color32 red = new Color32(255, 0, 0, 255), blue = new Color32(0, 0, 255, 255);
        gradient.topColor = gradient.leftColor = red;
        gradient.bottomColor = gradient.rightColor = blue;
        Color32[] Blend(GradientDir dir, float value)
        {
            gradient.gradientDir = dir;
            gradient.verticalValue = gradient.horizontalValue = value;
            var vh = new VertexHelper();
            // The vertices sit at y 0, 10, 40 and x 0, 25, 100, so the middle one lies a quarter
            // of the way along each axis.
            vh.AddUIVertexTriangleStream(new[] { (0, 0), (25, 10), (100, 40) }.Select(p => new UIVertex { position = new Vector3(p.Item1, p.Item2) }).ToList());
            gradient.ModifyMesh(vh);
            var list = new List<UIVertex>();
            vh.GetUIVertexStream(list);
            return list.Select(v => v.color).ToArray();
        }
        // With vertical value 0, y 0 is blue, y 40 is red and y 10 is 10/40 = 0.25 toward red; a
        // value of 0.5 moves that vertex to 0.75.
        Assert.Equal(new[] { blue, Color32.Lerp(blue, red, 0.25f), red }, Blend(GradientDir.Vertical, 0));
        Assert.Equal(Color32.Lerp(blue, red, 0.75f), Blend(GradientDir.Vertical, 0.5f)[1]);
        // Horizontally, x 0 is red and x 100 is blue, so x 25 sits at 0.75 toward red.
        Assert.Equal(new[] { red, Color32.Lerp(blue, red, 0.75f), blue }, Blend(GradientDir.Horizontal, 0));
        Host.Quit();
    }

    [Fact]
    public void ParticleEffectsShrinkOnNarrowerScreens()
    {
        Host.Quit();
        float Scale(int width, int height)
        {
            Host.SetScreen(width, height);
            var root = new GameObject("Effect");
            // The root stays inactive while the spark child and UIParticleScale are added, so the
            // scaler starts with the child already in place.
            root.SetActive(false);
            var spark = new GameObject("Spark").AddComponent<ParticleSystem>().transform;
            spark.SetParent(root.transform);
            spark.localScale = Vector3.one * 2;
            root.AddComponent<UIParticleScale>();
            root.SetActive(true);
            Host.Frame();
            return spark.localScale.x;
        }
        // The finally block puts the screen back to 1080×1920, so a failed assert does not leave
        // later tests on another size.
        try
        {
            // The spark starts at 2. The 720×1600 case expects 1.6, which equals 2 × 0.45 /
            // 0.5625, the ratio of the two width-to-height values; the wider 1440×1920 screen
            // leaves it at 2.
            Assert.Equal(1.6f, Scale(720, 1600), 4);
            Assert.Equal(2f, Scale(1440, 1920), 4);
        }
        finally { Host.SetScreen(1080, 1920); Host.Quit(); }
    }

    [Fact]
    public void RoleModelsSetTheirLayersAndSpeechBubble()
    {
        var h = Begin();
        GameObjectPool pool = MonoSingleton<GameObjectPool>.Instance;
        var show = pool.Get("Prefabs/Roles/ShowRole", null).GetComponent<ShowRoleController>();
        var beauty = pool.Get("Prefabs/Beauty_ShowRoles/BeautyShow120101", null).GetComponent<BeautyRoleController>();
        h.Execute("wait 0.1");
        // SetLayer(7) gives every renderer in the show role's effect list sorting order 7.
        show.SetLayer(7);
        Assert.All(Field<List<ParticleSystemRenderer>>(show, "m_EffectList"), r => Assert.Equal(7, r.sortingOrder));
        var bubble = Field<CanvasGroup>(beauty, "m_DialogCanvasGroup");
        var rect = Field<RectTransform>(beauty, "m_DialogRect");
        Action<string> call = name => typeof(BeautyRoleController).GetMethod(name, Own).Invoke(beauty, null);
        // With Index 2, the shown bubble is fully opaque, takes raycasts and has its pivot at x 1.
        // Turning DialogFlip off moves the pivot to x 0 and the anchor to x 40 at once.
        beauty.Index = 2;
        call("ShowDialog");
        h.Execute("wait 0.6");
        Assert.True(bubble.alpha == 1 && bubble.blocksRaycasts && rect.pivot.x == 1);
        beauty.DialogFlip = false;
        Assert.Equal((40f, 0f), (rect.anchoredPosition.x, rect.pivot.x));
        // Hiding stops raycasts at once, while the alpha only reaches 0 about 0.6 s later.
        call("HideDialog");
        Assert.False(bubble.blocksRaycasts);
        h.Execute("wait 0.6");
        Assert.Equal(0, bubble.alpha);
        End(h);
    }

    [Fact]
    public void GameEventTimerTaskRunsEveryTwoSeconds()
    {
        var h = Begin();
        // Begin's one-second wait plus these ten seconds make eleven, in which a 2000 interval
        // fits five whole times. Single fails unless exactly one task has that interval.
        h.Execute("wait 10");
        var tasks = Field<IList>(MonoSingleton<VELBEVEX.TimeManager>.Instance, "m_Tasks").Cast<VELBEVEX.Timers.LHTimeTask>();
        Assert.Equal(5, tasks.Single(t => t.interval == 2000).count);
        End(h);
    }
}
