// Stand-in for the side of the Unity engine that real Unity hides: it plays frames for a program or a
// test. One Step is one frame: Start, Update, Invoke, coroutines, trigger messages, then the removal
// of destroyed objects. An exception in one callback is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float time, Action action, Object owner)> later = new List<(float, Action, Object)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame;

        /// <summary>The keys held down.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>The keys first held on this frame.</summary>
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        /// <summary>The exceptions that callbacks threw.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int SceneIndex { get; private set; }
        public static string SceneName { get; private set; } = "";
        /// <summary>The scene that SceneManager.LoadScene asked for, until the host builds it.</summary>
        public static int? RequestedScene { get; internal set; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static List<GameObject> Live() => objects.FindAll(o => o.InScene);
        /// <summary>The objects in the scene with this name.</summary>
        public static List<GameObject> Named(string name) => objects.FindAll(o => o.InScene && o.name == name);

        /// <summary>Makes an object that stays out of the scene, as a prefab asset does, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Destroys every object and starts the scene with this index and name.</summary>
        public static void LoadScene(int index, string name)
        {
            foreach (GameObject go in objects.ToArray()) if (!go.isPrefab && go.transform.parent == null) go.MarkDestroyed();
            Cleanup();
            Chronos.Timeline.timeScale = 1;
            SceneIndex = index;
            SceneName = name;
            RequestedScene = null;
        }

        /// <summary>A clean engine: no objects, no time, no keys, nothing pending.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.MarkDestroyed();
            objects.Clear();
            coroutines.Clear();
            later.Clear();
            touching.Clear();
            Keys.Clear();
            held.Clear();
            Down.Clear();
            Errors.Clear();
            AndroidJavaObject.Calls.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Chronos.Timeline.timeScale = 1;
            AnyThinkAds.Api.ATRewardedVideo.Instance = new AnyThinkAds.Api.ATRewardedVideo();
            SceneIndex = 0;
            SceneName = "";
            RequestedScene = null;
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds; t += dt) Step(dt);
        }

        public static void Step(float dt = 0.02f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Down.Clear();
            Down.UnionWith(Keys);
            Down.ExceptWith(held);
            held.Clear();
            held.UnionWith(Keys);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy) behaviours.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
            // Only Start and Update are sent to behaviours; this loop has no FixedUpdate or
            // LateUpdate, both of which Unity also calls each frame.
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Runs(mb)) Send(mb, "Update");
            foreach (var item in later.ToArray())
            {
                if (item.time > Time.time) continue;
                later.Remove(item);
                if (item.owner is null || item.owner != null) Guard(item.action);
            }
            // As in Unity, an object destroyed by a coroutine goes at the end of the frame, so its
            // other coroutines that are due in this frame still run.
            foreach (Coroutine co in coroutines.FindAll(c => c.owner != null))
            {
                if (!co.owner.destroyed && !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.waitUntil <= Time.time && co.frame < frame) Advance(co);
            }
            coroutines.RemoveAll(co => co.owner == null);
            Triggers();
            Cleanup();
        }

        static bool Runs(MonoBehaviour mb) => mb.enabled && mb != null && mb.gameObject.activeInHierarchy;

        static void Cleanup() => objects.RemoveAll(o => o.destroyed);

        static void Triggers()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy) foreach (Collider2D c in go.GetComponents<Collider2D>()) if (c.enabled) all.Add(c);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // A pair counts when either collider is a trigger and their boxes overlap;
                    // Unity also needs a Rigidbody2D on one side before it sends trigger messages.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.Min.x <= b.Max.x && b.Min.x <= a.Max.x && a.Min.y <= b.Max.y && b.Min.y <= a.Max.y) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Message(pair, "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Message(pair, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message((Collider2D a, Collider2D b) pair, string method)
        {
            foreach (MonoBehaviour mb in pair.a.GetComponents<MonoBehaviour>()) Send(mb, method, pair.b);
            foreach (MonoBehaviour mb in pair.b.GetComponents<MonoBehaviour>()) Send(mb, method, pair.a);
        }

        /// <summary>Calls a method by name, as the engine's messages and Invoke do; false when there is none.</summary>
        public static bool Send(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method, args.Length), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == method && m.GetParameters().Length == args.Length) { info = m; break; }
                methods[(type, method, args.Length)] = info;
            }
            if (info == null) return false;
            Guard(() => info.Invoke(target, args));
            return true;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Errors.Add(inner);
                Debug.LogException(inner);
            }
        }

        public static void Later(float delay, Action action, Object owner = null) => later.Add((Time.time + delay, action, owner));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutine(Coroutine co) => coroutines.Remove(co);
        internal static void StopCoroutines(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == owner);

        static void Advance(Coroutine co)
        {
            co.frame = frame;
            while (co.stack.Count > 0)
            {
                bool more = false;
                IEnumerator top = co.stack.Peek();
                Guard(() => more = top.MoveNext());
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any yielded value other than a nested IEnumerator or a WaitForSeconds, a
                // Coroutine included, waits one frame here; Unity waits for a yielded Coroutine to
                // finish.
                co.waitUntil = Time.time + (top.Current is WaitForSeconds w ? w.seconds : 0);
                return;
            }
            coroutines.Remove(co);
        }

        /// <summary>Awake for the behaviours of an active object and its children that have not had it.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        /// <summary>Public List, array and string fields left null are made empty, as the serializer does.</summary>
        internal static void FillEmpty(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        /// <summary>Copies an object, its children and its components' fields; references inside the copy point at the copy.</summary>
        internal static Object Copy(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            Wake(copy);
            return (Object)map[original];
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The copy takes every field as it stands, private ones included, and shares any
                // plain class object with the original; Unity's Instantiate copies only serialized
                // fields and gives serializable class values copies of their own.
                Component copy = (Component)memberwise.Invoke(c, null);
                copy.Attach(go);
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (map.TryGetValue(v, out object m)) f.SetValue(c, m);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) if (n.GetValue(i) != null && map.TryGetValue(n.GetValue(i), out object e)) n.SetValue(e, i);
                        f.SetValue(c, n);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        IList n = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) n.Add(e != null && map.TryGetValue(e, out object r) ? r : e);
                        f.SetValue(c, n);
                    }
                    else if (v is Events.UnityEventBase || v is IDictionary) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }
    }
}
