using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads each panel's view from Prefabs/UIPrefabs/&lt;panel class&gt; once, and opens and closes it
/// on a layer. Under the UI root each layer has a parent, in layer order, and the tip node comes
/// last; the panel opened last on a layer is its last child.
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    const string PanelPath = "Prefabs/UIPrefabs/";

    Transform m_Root;
    Transform m_UITipNode;
    readonly Dictionary<System.Type, UIPanel> m_Panels = new Dictionary<System.Type, UIPanel>();
    readonly List<UIPanel> m_OpenPanels = new List<UIPanel>();
    readonly SortedDictionary<int, Transform> m_Layers = new SortedDictionary<int, Transform>();

    /// <summary>
    /// While on, every open panel's OnUpdate runs once a frame.
    /// </summary>
    public bool EnableClock { get; set; }

    /// <summary>
    /// Parent of tips and guide masks, over every layer.
    /// </summary>
    public Transform UITipNode => m_UITipNode;

    /// <summary>
    /// Makes root the UI root, kept across scene loads.
    /// </summary>
    public void Init(GameObject root)
    {
        m_Panels.Clear();
        m_OpenPanels.Clear();
        m_Layers.Clear();
        m_Root = root.transform;
        Object.DontDestroyOnLoad(root);
        root.AddComponent<UIRoot>();
        m_UITipNode = new GameObject("UITipNode").transform;
        m_UITipNode.SetParent(m_Root, false);
    }

    public T OpenPanel<T>(int layer = (int)UILayer.Second, UnityAction callback = null) where T : UIPanel
    {
        return (T)OpenPanel(typeof(T), layer, callback);
    }

    public T OpenPanel<T>(UILayer layer, UnityAction callback = null) where T : UIPanel
    {
        return OpenPanel<T>((int)layer, callback);
    }

    public T OpenPanel<T>(LayerEnum layer, UnityAction callback = null) where T : UIPanel
    {
        return OpenPanel<T>((int)layer, callback);
    }

    /// <summary>
    /// Opens the panel last on layer and runs callback once it is open.
    /// </summary>
    public UIPanel OpenPanel(System.Type type, int layer, UnityAction callback = null)
    {
        UIPanel panel = Load(type);
        panel.transform.SetParent(GetLayer(layer), false);
        panel.transform.SetAsLastSibling();
        panel.SetLayer(layer);
        m_OpenPanels.Remove(panel);
        m_OpenPanels.Add(panel);
        panel.OpenUI();
        callback?.Invoke();
        return panel;
    }

    public void ClosePanel<T>(UnityAction callback = null) where T : UIPanel
    {
        ClosePanel(typeof(T), callback);
    }

    /// <summary>
    /// Closes the panel if it is open, then runs callback.
    /// </summary>
    public void ClosePanel(System.Type type, UnityAction callback = null)
    {
        UIPanel panel;
        if (m_Panels.TryGetValue(type, out panel) && m_OpenPanels.Remove(panel))
        {
            panel.CloseUI();
        }
        callback?.Invoke();
    }

    /// <summary>
    /// The panel, loaded first if it is not loaded yet.
    /// </summary>
    public T GetScript<T>() where T : UIPanel
    {
        return (T)Load(typeof(T));
    }

    /// <summary>
    /// Loads and initialises the panel without opening it.
    /// </summary>
    public T PreLoad<T>() where T : UIPanel
    {
        return (T)Load(typeof(T));
    }

    public void Update()
    {
        if (!EnableClock)
        {
            return;
        }
        // A panel may close itself (or another) from its OnUpdate.
        foreach (UIPanel panel in m_OpenPanels.ToArray())
        {
            if (m_OpenPanels.Contains(panel))
            {
                panel.OnUpdate();
            }
        }
    }

    UIPanel Load(System.Type type)
    {
        UIPanel panel;
        if (!m_Panels.TryGetValue(type, out panel))
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(PanelPath + type.Name), m_Root);
            go.name = type.Name;
            m_UITipNode.SetAsLastSibling();
            panel = (UIPanel)go.GetComponent(type);
            // Registered before its OnInit, which may ask for other panels.
            m_Panels.Add(type, panel);
            panel.InitUI();
        }
        return panel;
    }

    Transform GetLayer(int layer)
    {
        Transform parent;
        if (!m_Layers.TryGetValue(layer, out parent))
        {
            parent = new GameObject("Layer" + layer).transform;
            parent.SetParent(m_Root, false);
            m_Layers.Add(layer, parent);
            foreach (Transform item in m_Layers.Values)
            {
                item.SetAsLastSibling();
            }
            m_UITipNode.SetAsLastSibling();
        }
        return parent;
    }
}

/// <summary>
/// Put on the UI root by UIManager.Init; runs UIManager's clock every frame.
/// </summary>
public class UIRoot : MonoBehaviour
{
    void Update()
    {
        SingletonBase<UIManager>.Instance.Update();
    }
}
