// Stand-in for Unity's prefabs, Instantiate's copying and the Resources folder: views and assets are
// JSON files under Assets/Resources (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type) => Views.Load(path, type);
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The asset is loaded at once during this call, so the request is already complete, while
        /// in Unity LoadAsync loads in the background and the asset is ready only once the request
        /// is done.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type) };
        /// <summary>
        /// This does nothing here, and every loaded asset stays cached in s_Assets, while in Unity
        /// this frees assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        /// <summary>
        /// The body is empty, so the asset stays loaded and cached, whereas Unity unloads it from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    internal static class Views
    {
        static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static string FileOf(string path, string ext = ".json") => Path.Combine(Application.dataPath, "Resources", path + ext);

        // ---- Resources.Load ----
        internal static Object Load(string path, Type type)
        {
            // Without a type, the stub picks a view when a JSON file exists and a text asset
            // otherwise, while Unity returns the asset at that path whatever its kind.
            if (type == typeof(Object)) type = File.Exists(FileOf(path)) ? typeof(GameObject) : typeof(TextAsset);
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject)))?.GetComponent(type);
            if (s_Assets.TryGetValue((path, type), out Object cached) && cached) return cached;
            string file = FileOf(path);
            Object asset = null;
            if (type == typeof(GameObject))
            {
                // A missing view logs a warning before returning null, while Unity's
                // Resources.Load just returns null.
                if (!File.Exists(file)) { Debug.LogWarning($"Resources.Load: no view {path}"); return null; }
                var view = JObject.Parse(File.ReadAllText(file));
                asset = Build(view, Path.GetFileName(path), go => { go.m_View = view; s_Assets[(path, type)] = go; });
            }
            else if (type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(path);
                string found = Directory.Exists(dir) ? Directory.GetFiles(dir, stem + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
                if (found == null) return null;
                asset = new TextAsset(File.ReadAllBytes(found));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file)) { Debug.LogWarning($"Resources.Load: no asset {path}"); return null; }
                asset = ScriptableObject.CreateInstance(type);
                JsonConvert.PopulateObject(File.ReadAllText(file), asset, Settings(null));
            }
            else
            {
                // art (sprites, clips, atlases ...): a blank placeholder, or the values its JSON file gives
                asset = (Object)Activator.CreateInstance(type, true);
                if (File.Exists(file)) JsonConvert.PopulateObject(File.ReadAllText(file), asset, Settings(null));
            }
            asset.name = Path.GetFileName(path);
            s_Assets[(path, type)] = asset;
            return asset;
        }

        // ---- building a view ----
        internal static GameObject Build(JObject view, string defaultName, Action<GameObject> created = null)
        {
            var binds = new List<(Component, JObject)>();
            GameObject root = Create(view, defaultName, null, binds);
            created?.Invoke(root);
            foreach (var (c, j) in binds) Bind(c, j, root);
            return root;
        }

        static GameObject Create(JObject j, string defaultName, Transform parent, List<(Component, JObject)> binds)
        {
            var go = new GameObject((string)j["name"] ?? defaultName, false);
            go.m_ActiveSelf = (bool?)j["active"] ?? true;
            if (!string.IsNullOrEmpty((string)j["tag"])) go.tag = (string)j["tag"];
            go.layer = (int?)j["layer"] ?? 0;
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (JObject cj in j["components"] ?? new JArray())
            {
                Type type = FindType((string)cj["type"]);
                if (type == null) { Debug.LogError($"view {defaultName}: no component type {cj["type"]}"); continue; }
                Component c = go.m_Transform;
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    c = (Component)Activator.CreateInstance(type, true);
                    go.Attach(c);
                }
                binds.Add((c, cj));
            }
            foreach (JObject child in j["children"] ?? new JArray()) Create(child, "GameObject", go.m_Transform, binds);
            return go;
        }

        static void Bind(Component c, JObject j, GameObject root)
        {
            foreach (JProperty p in j.Properties())
            {
                if (p.Name == "type") continue;
                MemberInfo m = Member(c.GetType(), p.Name);
                if (m == null) { Debug.LogWarning($"view {root.name}: {c.GetType().Name} has no {p.Name}"); continue; }
                Type t = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                object value;
                try { value = p.Value.ToObject(t, JsonSerializer.Create(Settings(root))); }
                catch (Exception e) { Debug.LogError($"view {root.name}: {c.GetType().Name}.{p.Name}: {e.Message}"); continue; }
                if (m is FieldInfo fi) fi.SetValue(c, value);
                else ((PropertyInfo)m).SetValue(c, value);
            }
        }

        static MemberInfo Member(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        internal static Type FindType(string name)
        {
            if (name == null) return null;
            if (s_Types.TryGetValue(name, out Type t)) return t;
            var candidates = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .Where(x => x.FullName == name || x.Name == name).ToList();
            t = candidates.FirstOrDefault(x => x.FullName == name) ?? candidates.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x)) ?? candidates.FirstOrDefault();
            if (t != null) s_Types[name] = t;
            return t;
        }

        // A reference in a view: "@path" is another view (a prefab); with a view root, a path from the root
        // gives that object or its component; anything else is loaded from Resources by name.
        internal static Object Ref(string s, Type type, GameObject root)
        {
            bool isSceneType = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (s.StartsWith("@") || isSceneType && root == null)
            {
                var prefab = (GameObject)Load(s.TrimStart('@'), typeof(GameObject));
                return type == typeof(GameObject) || prefab == null ? prefab : prefab.GetComponent(type);
            }
            if (!isSceneType) return Load(s, type);
            Transform t = s == "" ? root.transform : root.transform.Find(s);
            Object found = t == null ? null : type == typeof(GameObject) ? t.gameObject : t.GetComponent(type);
            if (found == null) Debug.LogWarning($"view {root.name}: no {type.Name} at '{s}'");
            return found;
        }

        static JsonSerializerSettings Settings(GameObject root) => new JsonSerializerSettings
        {
            ContractResolver = UnityContractResolver.Instance,
            Converters = { new ObjectRefConverter(root) },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        sealed class ObjectRefConverter : JsonConverter
        {
            readonly GameObject m_Root;
            public ObjectRefConverter(GameObject root) { m_Root = root; }
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override bool CanWrite => false;
            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer) =>
                reader.TokenType == JsonToken.Null ? null : Ref(reader.Value.ToString(), t, m_Root);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }

        // Unity's rule: public fields and [SerializeField] private fields.
        sealed class UnityContractResolver : DefaultContractResolver
        {
            public static readonly UnityContractResolver Instance = new UnityContractResolver();
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                List<MemberInfo> list = base.GetSerializableMembers(t);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsDefined(typeof(SerializeField)) && !list.Contains(f)));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                JsonProperty p = base.CreateProperty(member, ms);
                if (member is FieldInfo f && f.IsDefined(typeof(SerializeField))) p.Readable = p.Writable = true;
                return p;
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 pos, Quaternion rot)? pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.MemberwiseCopy();
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Vector3 worldPos = src.transform.position;
            // A prefab loaded from a view is rebuilt from its JSON, so changes made at run time to
            // the loaded prefab object are not carried into the copy, while Unity's Instantiate
            // copies the object as it currently is.
            GameObject go = src.m_View != null ? Build(src.m_View, src.name) : CopyTree(src);
            go.name = src.name + "(Clone)";
            bool live = parent == null || parent.m_GameObject.m_Live;
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
                if (worldPositionStays) go.m_Transform.position = worldPos;
            }
            else if (live) Host.s_Roots.Add(go.m_Transform);
            if (pose.HasValue)
            {
                go.m_Transform.position = pose.Value.pos;
                go.m_Transform.rotation = pose.Value.rot;
            }
            if (live)
            {
                Host.SetLive(go);
                Host.ActiveChanged(go, false);
            }
            return original is GameObject ? go : go.m_Components[src.m_Components.IndexOf((Component)original)];
        }

        static GameObject CopyTree(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            return copy;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            RectTransform s = src.m_Transform, d = go.m_Transform;
            map[s] = d;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            d.anchorMin = s.anchorMin; d.anchorMax = s.anchorMax; d.pivot = s.pivot; d.sizeDelta = s.sizeDelta;
            if (parent != null) { d.m_Parent = parent; parent.m_Children.Add(d); }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_Transform.m_Children) CopyObjects(child.m_GameObject, d, map);
            return go;
        }

        // Copies what Unity would serialize: for the game's scripts public and [SerializeField] fields of
        // serializable types; for the stand-in's own components every field. References into the copied
        // tree are redirected to the copies; run-time listeners (delegates, UnityEvents) are not copied.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && (f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || IsUnityEvent(f.FieldType)) continue;
                    if (TryCopy(f.GetValue(src), f.FieldType, engine, map, out object v)) f.SetValue(dst, v);
                }
            }
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Events.UnityEventBase<>)) return true;
            return false;
        }

        static bool TryCopy(object v, Type type, bool engine, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null || v is string || type.IsValueType && !type.IsGenericType) return true;
            if (v is Object o) { result = map.TryGetValue(o, out Object m) ? m : o; return true; }
            if (v is Array a)
            {
                Type et = a.GetType().GetElementType();
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), et, engine, map, out object e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) nl.Add(TryCopy(item, et, engine, map, out object e) ? e : null);
                result = nl;
                return true;
            }
            if (engine) return true;
            if (!v.GetType().IsSerializable || v.GetType().Assembly == typeof(object).Assembly || v.GetType().GetConstructor(Type.EmptyTypes) == null) return false;
            result = Activator.CreateInstance(v.GetType());
            CopyFields(v, result, map);
            return true;
        }
    }
}
