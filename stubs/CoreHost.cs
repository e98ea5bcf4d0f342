// Stand-in for Unity's player loop and scene: messages, coroutines, destruction, input injection (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // The host API (the stand-in's own, not Unity's). A host program drives the game with:
    //   Host.Frame()            run one frame of 1/30 s (Start, Update, coroutines, Updated, LateUpdate, OnGUI,
    //                           end-of-frame coroutines, then pending Destroy calls)
    //   Host.RunSeconds(s)      run the frames of s seconds (at least one)
    //   Host.Click(go)          a frame with the left mouse pressed, then pointer down/up/click handlers (nearest
    //                           to go upwards; none under a CanvasGroup that does not block raycasts)
    //   Host.PressKey(KeyCode)  GetKeyDown/GetKey/GetKeyUp are true in the next frame (Mouse0.. press mouse buttons)
    //   Host.Touch(x, y) / Host.Drag(x, y)   one finger begins / moves at x y during the next frame
    //   Host.Pause(bool), Host.Focus(bool)   OnApplicationPause / OnApplicationFocus
    //   Host.SetScreen(w, h)    the screen's size in pixels (1080 x 1920 at first)
    //   Host.Quit()             OnApplicationQuit, then every object is destroyed (OnDisable, OnDestroy)
    //   Host.Roots              the scene's root objects in order;  Host.Exceptions: exceptions thrown by messages
    //   Host.Updated            event raised each frame after Update and coroutines (tweens and animations advance there)
    public static class Host
    {
        public const float Step = 1f / 30f;
        public static event Action Updated;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static GameObject[] Roots => s_Roots.Select(t => t.m_GameObject).ToArray();

        internal static readonly List<Transform> s_Roots = new List<Transform>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double s_Time;

        public static void RunSeconds(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0; i--) Frame();
        }

        /// <summary>
        /// Unlike Unity's player loop, no FixedUpdate message is ever sent here.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            s_Time += Time.deltaTime;
            Time.time = (float)s_Time;
            Time.unscaledTime += Step;
            Time.realtimeSinceStartup += Step;
            Input.BeginFrame();

            Behaviour[] list = s_Behaviours.ToArray();
            foreach (Behaviour b in list)
                if (!b.m_Destroyed && !b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Send(b, "Start", null); }
            foreach (Behaviour b in list)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Send(b, "Update", null);
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && c.Ready()) c.Step();
            Updated?.Invoke();
            foreach (Behaviour b in list)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Send(b, "LateUpdate", null);
            foreach (Behaviour b in list)
                if (!b.m_Destroyed && b.m_Started && b.isActiveAndEnabled) Send(b, "OnGUI", null);
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && c.m_Wait is WaitForEndOfFrame) c.Step();
            foreach (var d in s_DestroyQueue.ToArray())
                if (d.time <= Time.time + 1e-4f) { s_DestroyQueue.Remove(d); DestroyNow(d.obj); }
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.EndFrame();
        }

        /// <summary>
        /// The press position comes from go's transform, and no raycast is made. Objects covering
        /// go therefore never take the click, unlike Unity, where the click goes to whatever the
        /// pointer's raycast hits first.
        /// </summary>
        public static void Click(GameObject go)
        {
            Vector3 p = go.transform.position;
            // The press is seen in a frame of its own before the click reaches the handlers (on release).
            Input.Press(KeyCode.Mouse0, new Vector2(p.x, p.y));
            Frame();
            foreach (CanvasGroup g in go.GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !g.blocksRaycasts) { Debug.LogWarning($"click on {go.name}: a CanvasGroup blocks it"); return; }
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(p.x, p.y), pressPosition = new Vector2(p.x, p.y), pointerPress = go, pointerEnter = go };
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
        }
        // Calls the handlers on the nearest object from go upwards that has an active one (as Unity's event system does).
        static void Execute<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                var handlers = t.m_GameObject.m_Components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToArray();
                if (handlers.Length == 0) continue;
                foreach (Component c in handlers) Guard(() => call((T)(object)c));
                return;
            }
        }

        public static void PressKey(KeyCode key) => Input.Press(key, null);
        public static void Touch(float x, float y) => Input.SetTouch(new Vector2(x, y), TouchPhase.Began);
        public static void Drag(float x, float y) => Input.SetTouch(new Vector2(x, y), TouchPhase.Moved);
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void Pause(bool paused) { foreach (Behaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Send(b, "OnApplicationPause", paused); }
        public static void Focus(bool focused) { foreach (Behaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Send(b, "OnApplicationFocus", focused); }

        public static void Quit()
        {
            foreach (Behaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Send(b, "OnApplicationQuit", null);
            foreach (Transform t in s_Roots.ToArray()) DestroyNow(t.m_GameObject);
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            s_Behaviours.Clear();
        }

        // ---- scene ----
        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(s_Roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.m_GameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        internal static void SetLive(GameObject go)
        {
            go.m_Live = true;
            foreach (Transform c in go.m_Transform.m_Children) SetLive(c.m_GameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && !b.m_Destroyed) Wake(b);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.activeInHierarchy) Activate(child.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is Behaviour b) Disable(b, true);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
        }

        // Awake once, then OnEnable if enabled; called when the behaviour's object is (or becomes) active.
        internal static void Wake(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                s_Behaviours.Add(b);
                Send(b, "Awake", null);
            }
            if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnabled = true;
                Send(b, "OnEnable", null);
            }
        }

        static void Disable(Behaviour b, bool objectInactive)
        {
            if (objectInactive && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
            if (!b.m_OnEnabled) return;
            b.m_OnEnabled = false;
            Send(b, "OnDisable", null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || b.m_Destroyed) return;
            if (b.m_Enabled) { if (b.m_GameObject.activeInHierarchy) Wake(b); }
            else Disable(b, false);
        }

        internal static void QueueDestroy(Object obj, float delay) => s_DestroyQueue.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else s_Roots.Remove(t);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is Behaviour b) DestroyBehaviour(b);
                c.m_Destroyed = true;
                c.m_GameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b) DestroyBehaviour(b);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
        }

        static void DestroyBehaviour(Behaviour b)
        {
            Disable(b, true);
            if (b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy", null);
            b.m_Destroyed = true;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (s_Methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return s_Methods[(type, name, args)] = m;
        }

        // Calls a Unity message on target if it defines it (with arg, or without arguments); true if it was found.
        internal static bool Send(object target, string message, object arg)
        {
            MethodInfo m = arg != null ? FindMethod(target.GetType(), message, 1) : null;
            object[] args = m != null ? new[] { arg } : null;
            m ??= FindMethod(target.GetType(), message, 0);
            if (m == null) return false;
            Guard(() =>
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            });
            return true;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Exceptions.Add(inner);
                Debug.LogException(inner);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == owner && match(c)) c.m_Done = true;
        }

        internal static void RunGuarded(Action a) => Guard(a);
        internal static double Now => s_Time;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal bool m_Done;
        int m_ResumeFrame;
        double m_ResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal bool Ready()
        {
            switch (m_Wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return Host.Now >= m_ResumeTime - 1e-4;
                case Coroutine other: return other.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount >= m_ResumeFrame;
            }
        }

        // Runs the routine (and the routines it yields) to its next wait.
        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more = false;
                Host.RunGuarded(() => more = top.MoveNext());
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    m_Wait = null;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                m_ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) m_ResumeTime = Host.Now + w.m_Seconds;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Here every operation is done at once. In Unity, loading operations finish over later
        /// frames and report progress between 0 and 1.
        /// </summary>
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// This flag is only stored here. In Unity, setting it to false holds a scene load before
        /// activation.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are not written: loading one destroys the root objects not kept with DontDestroyOnLoad.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            foreach (GameObject go in Host.Roots)
                if (!go.m_KeepOnLoad) Object.Destroy(go);
            return new AsyncOperation();
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex.ToString());
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
    }
}
