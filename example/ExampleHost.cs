using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: builds the scene's objects, runs frames and passes the player's
/// input in. Tests can use it in-process: Start("Main", dir), then Execute("click StartGameButton"),
/// Execute("show") (returns what a player sees), ..., Quit().
/// Commands: wait S | click PATH | type PATH TEXT | key NAME | touch X Y | drag X Y | show |
/// open TYPE [LAYER] | add TYPE | quit; '#' starts a comment.
/// </summary>
public class ExampleHost
{
    public bool Quitted { get; private set; }

    /// <summary>
    /// Sets the save folder, then creates the scene: GameRoot and the start object (Main or GARLELIX_Main).
    /// </summary>
    /// Scene values ("m_OpenFtp=true") set the start object's fields before it wakes, as a scene does.
    public void Start(string startName = "Main", string dataDir = "save", params string[] sceneValues)
    {
        Application.persistentDataPath = dataDir;
        Directory.CreateDirectory(Application.persistentDataPath);
        new GameObject("GameRoot");
        Type start = FindType(startName) ?? throw new ArgumentException("no start type " + startName);
        var go = new GameObject(startName);
        go.SetActive(false);
        Component main = go.AddComponent(start);
        foreach (string[] pair in sceneValues.Select(v => v.Split('=', 2)))
        {
            var field = start.GetField(pair[0]) ?? throw new ArgumentException("no scene value " + pair[0]);
            field.SetValue(main, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }
        go.SetActive(true);
        Host.Frame();
    }

    /// <summary>
    /// Runs one command line; returns what it printed for the player (only show prints).
    /// </summary>
    public string Execute(string commandLine)
    {
        string line = commandLine.Split('#')[0].Trim();
        if (line == "" || Quitted) return "";
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "wait": Host.RunSeconds(Number(words[1])); break;
                case "click": Act(() => Host.Click(FindActive(rest))); break;
                case "type":
                    {
                        string path = words[1], text = rest.Substring(path.Length).Trim();
                        InputField field = FindActive(path).GetComponentInChildren<InputField>() ?? throw new ArgumentException("no InputField at " + path);
                        Act(() => field.text = text);
                        break;
                    }
                case "key": Act(() => Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true))); break;
                case "touch": Act(() => Host.Touch(Number(words[1]), Number(words[2]))); break;
                case "drag": Act(() => Host.Drag(Number(words[1]), Number(words[2]))); break;
                case "show": return Show();
                case "open":
                    {
                        Type type = FindType(words[1]) ?? throw new ArgumentException("no type " + words[1]);
                        int layer = words.Length > 2 ? int.Parse(words[2]) : (int)UILayer.Second;
                        Act(() => SingletonBase<UIManager>.Instance.OpenPanel(type, layer));
                        break;
                    }
                case "add":
                    {
                        Type type = FindType(words[1]) ?? throw new ArgumentException("no type " + words[1]);
                        Act(() => new GameObject(words[1]).AddComponent(type));
                        break;
                    }
                case "quit": Quit(); break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            Console.Error.WriteLine($"[example] {line}: {e.Message}");
        }
        return "";
    }

    /// <summary>
    /// Quits as Unity does: OnApplicationQuit, then every object is destroyed (the game saves).
    /// </summary>
    public void Quit()
    {
        if (Quitted) return;
        Quitted = true;
        Host.Quit();
    }

    // The player's action, then a frame in which the game sees it.
    static void Act(Action action)
    {
        action();
        Host.Frame();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Type FindType(string name) =>
        new[] { typeof(UIManager).Assembly, typeof(GameObject).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name);

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static IEnumerable<GameObject> All(Transform t)
    {
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
            foreach (GameObject go in All(t.GetChild(i))) yield return go;
    }

    static IEnumerable<GameObject> Scene() => Host.Roots.SelectMany(r => All(r.transform));

    // Active and not faded out by a CanvasGroup at alpha 0.
    static bool Visible(GameObject go) =>
        go.activeInHierarchy && go.GetComponentsInParent<CanvasGroup>().All(g => !g.enabled || g.alpha > 0);

    // The active object at a full path or at a path's end; of several, the visible one drawn last (on top),
    // or with "PATH N" the Nth visible one in drawing order (list rows share a name).
    static GameObject FindActive(string path)
    {
        string[] words = path.Split(' ');
        int nth = words.Length > 1 && int.TryParse(words[^1], out int n) ? n : 0;
        if (nth > 0) path = path.Substring(0, path.LastIndexOf(' '));
        path = path.Trim('/');
        var found = Scene().Where(go => go.activeInHierarchy)
            .Where(go => { string p = PathOf(go.transform); return p == path || p.EndsWith("/" + path); }).ToList();
        if (nth > 0) return found.Where(Visible).ElementAtOrDefault(nth - 1) ?? throw new ArgumentException($"no visible object {nth} at {path}");
        return found.LastOrDefault(Visible) ?? found.LastOrDefault() ?? throw new ArgumentException("no active object at " + path);
    }

    /// <summary>
    /// What a player sees: every visible Text as "path: text", buttons, toggles, input fields and fills (images filled less than whole) marked.
    /// </summary>
    public string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject go in Scene().Where(Visible))
        {
            string path = PathOf(go.transform);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case Button button: sb.AppendLine((button.interactable ? "[button] " : "[button off] ") + path); break;
                    case Toggle toggle: sb.AppendLine((toggle.isOn ? "[toggle on] " : "[toggle off] ") + path); break;
                    case InputField input: sb.AppendLine($"[input] {path}: {input.text}"); break;
                    case Text text: sb.AppendLine($"{path}: {text.text?.Replace("\n", "\\n")}"); break;
                    case Image image when image.fillAmount < 1f: sb.AppendLine($"{path} fill={image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)}"); break;
                }
            }
        }
        foreach (string label in GUILayout.Drawn) sb.AppendLine("[gui] " + label);
        return sb.ToString();
    }
}
