// Stand-in for the Unity engine (UnityEngine): the runtime state behind objects, script messages, the frame loop and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Runtime
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Animation> animations = new List<Animation>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
    internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    internal static int pendingLoad = -1;
    internal static int loadedLevel = -1;
    internal static string loadedLevelName = "";
    // inFrame: a Step is running; deferDestroy: Destroy waits for the end of the frame; building: a scene build action runs.
    internal static bool inFrame, deferDestroy, building, loading;
    internal static Action<LogType, string> logSink = DefaultSink;

    static void DefaultSink(LogType type, string message) =>
        Console.Out.WriteLine(type == LogType.Log ? message : $"{type}: {message}");

    internal static void Log(LogType type, string message) => logSink?.Invoke(type, message);

    internal static void Register(Component c)
    {
        if (c is MonoBehaviour mb) behaviours.Add(mb);
        else if (c is Animation a) animations.Add(a);
    }

    // ---- script messages ----

    const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal sealed class Messages
    {
        /// <summary>
        /// No FixedUpdate is looked up or called in this stub, while Unity calls it on each fixed
        /// physics step.
        /// </summary>
        internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;
    }

    static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
    static readonly Dictionary<(Type, string), MethodInfo[]> receiverCache = new Dictionary<(Type, string), MethodInfo[]>();

    internal static Messages MessagesOf(MonoBehaviour mb)
    {
        var type = mb.GetType();
        if (!messageCache.TryGetValue(type, out var m))
            messageCache[type] = m = new Messages
            {
                Awake = Find(type, "Awake"), OnEnable = Find(type, "OnEnable"), Start = Find(type, "Start"),
                Update = Find(type, "Update"), LateUpdate = Find(type, "LateUpdate"), OnGUI = Find(type, "OnGUI"),
                OnDisable = Find(type, "OnDisable"), OnDestroy = Find(type, "OnDestroy"),
            };
        return m;
    }

    // A parameterless instance method of any visibility, declared on the script type or any of its script base types.
    static MethodInfo Find(Type type, string name)
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            var m = t.GetMethod(name, AnyInstance, null, Type.EmptyTypes, null);
            if (m != null) return m;
        }
        return null;
    }

    // Methods named so with 0 or 1 parameter, most derived first.
    static MethodInfo[] Receivers(Type type, string name)
    {
        if (receiverCache.TryGetValue((type, name), out var found)) return found;
        var list = new List<MethodInfo>();
        for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(AnyInstance))
                if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
        return receiverCache[(type, name)] = list.ToArray();
    }

    // The method SendMessage calls: one taking the value if there is one that fits, else a parameterless one.
    internal static MethodInfo FindReceiver(Type type, string name, object value)
    {
        MethodInfo none = null, nullable = null;
        foreach (var m in Receivers(type, name))
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) { none ??= m; continue; }
            var pt = ps[0].ParameterType;
            if (value != null && pt.IsInstanceOfType(value)) return m;
            if (value == null && nullable == null) nullable = m;
        }
        return none ?? nullable;
    }

    internal static object Call(MonoBehaviour target, MethodInfo method, object[] args = null)
    {
        if (method == null) return null;
        try { return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { Debug.LogException(e, target); return null; }
    }

    static object[] ArgsFor(MethodInfo m, object value)
    {
        var ps = m.GetParameters();
        if (ps.Length == 0) return null;
        var pt = ps[0].ParameterType;
        return new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
    }

    // Returns whether some script of the object received the message.
    internal static bool SendMessage(GameObject go, string name, object value, SendMessageOptions options)
    {
        if (go == null || !go.IsLive) return false;
        bool received = false;
        foreach (var c in go.components.ToArray())
        {
            if (c is not MonoBehaviour mb || mb.destroyed) continue;
            var m = FindReceiver(mb.GetType(), name, value);
            if (m == null) continue;
            received = true;
            Call(mb, m, ArgsFor(m, value));
        }
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError($"SendMessage {name} has no receiver! (object '{go.name}')");
        return received;
    }

    internal static void SendToAll(string name, object value)
    {
        foreach (var mb in behaviours.ToArray())
        {
            if (mb.destroyed || !mb.go.IsLive) continue;
            var m = FindReceiver(mb.GetType(), name, value);
            if (m != null) Call(mb, m, ArgsFor(m, value));
        }
    }

    // ---- activation ----

    internal static void WakeAndEnable(MonoBehaviour mb)
    {
        if (mb.destroyed || !mb.go.IsLive) return;
        if (!mb.awakened)
        {
            mb.awakened = true;
            Call(mb, MessagesOf(mb).Awake);
        }
        if (mb.enabledFlag && !mb.enabledSent && !mb.destroyed && mb.go.IsLive)
        {
            mb.enabledSent = true;
            Call(mb, MessagesOf(mb).OnEnable);
        }
    }

    // Awake (first time) and OnEnable for the scripts of a live object and its live descendants.
    internal static void Activate(GameObject go)
    {
        if (building || !go.IsLive) return;
        foreach (var c in go.components.ToArray())
            if (c is MonoBehaviour mb) WakeAndEnable(mb);
        foreach (var child in go.transform.children.ToArray()) Activate(child.go);
    }

    // OnDisable for the scripts below an object that stopped being live; their coroutines end.
    internal static void Deactivate(GameObject go)
    {
        foreach (var c in go.components.ToArray())
        {
            if (c is not MonoBehaviour mb) continue;
            StopCoroutines(co => ReferenceEquals(co.owner, mb));
            if (!mb.enabledSent) continue;
            mb.enabledSent = false;
            Call(mb, MessagesOf(mb).OnDisable);
        }
        foreach (var child in go.transform.children.ToArray()) Deactivate(child.go);
    }

    internal static void LiveChanged(GameObject go, bool wasLive)
    {
        bool live = go.IsLive;
        if (live && !wasLive) Activate(go);
        else if (!live && wasLive) Deactivate(go);
    }

    internal static void EnabledChanged(MonoBehaviour mb)
    {
        if (mb.go == null) return;
        if (mb.enabledFlag) { if (!building && mb.go.IsLive) WakeAndEnable(mb); }
        else if (mb.enabledSent)
        {
            mb.enabledSent = false;
            Call(mb, MessagesOf(mb).OnDisable);
        }
    }

    // ---- destruction ----

    internal static void RequestDestroy(Object obj, float delay)
    {
        // Outside a frame, a Destroy with no delay takes effect at once here, while Unity always
        // delays destruction until after the current Update loop.
        if (!deferDestroy && delay <= 0) DestroyNow(obj);
        else pendingDestroy.Add((obj, Time.time + delay));
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj.destroyed || obj.dying) return;
        obj.dying = true;
        switch (obj)
        {
            case GameObject go: DestroyGameObject(go); break;
            case Transform t:
                t.dying = false;
                Debug.LogError($"Can't destroy Transform component of '{t.name}'. Destroy the GameObject instead."); break;
            case Component c:
                if (c is MonoBehaviour mb) Retire(mb);
                c.go.components.Remove(c);
                Forget(c);
                break;
            default: obj.destroyed = true; break;
        }
    }

    static void DestroyGameObject(GameObject go)
    {
        var all = go.Subtree(true);
        foreach (var g in all) g.dying = true;
        foreach (var g in all)
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabledSent) { mb.enabledSent = false; Call(mb, MessagesOf(mb).OnDisable); }
        foreach (var g in all)
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb) Retire(mb);
        go.transform.SetParentRaw(null);
        foreach (var g in all)
        {
            foreach (var c in g.components) Forget(c);
            g.destroyed = true;
            objects.Remove(g);
        }
    }

    // OnDisable/OnDestroy for a script that goes away; its coroutines end.
    static void Retire(MonoBehaviour mb)
    {
        if (mb.enabledSent) { mb.enabledSent = false; Call(mb, MessagesOf(mb).OnDisable); }
        if (mb.awakened && !mb.destroyed) Call(mb, MessagesOf(mb).OnDestroy);
        StopCoroutines(co => ReferenceEquals(co.owner, mb));
    }

    static void Forget(Component c)
    {
        c.destroyed = true;
        if (c is MonoBehaviour mb) behaviours.Remove(mb);
        else if (c is Animation a) animations.Remove(a);
    }

    static void ProcessDestroys()
    {
        while (true)
        {
            int i = pendingDestroy.FindIndex(p => p.due <= Time.time);
            if (i < 0) return;
            var obj = pendingDestroy[i].obj;
            pendingDestroy.RemoveAt(i);
            if (!obj.destroyed) DestroyNow(obj);
        }
    }

    internal static void StopCoroutines(Predicate<Coroutine> match)
    {
        foreach (var c in coroutines) if (match(c)) c.Stop();
    }

    // ---- the frame loop ----

    internal static void Step(float frameLength)
    {
        if (inFrame) throw new InvalidOperationException("A frame is already running");
        inFrame = deferDestroy = true;
        try
        {
            Time.Advance(frameLength);
            Input.BeginFrame();
            // Only scripts enabled as the frame begins run in it: one made or enabled during the frame starts in the next.
            var ready = behaviours.FindAll(mb => !mb.destroyed && mb.enabledSent);
            foreach (var mb in ready)
            {
                if (mb.destroyed || !mb.enabledSent || mb.started) continue;
                mb.started = true;
                if (Call(mb, MessagesOf(mb).Start) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            RunPhase(ready, m => m.Update);
            RunCoroutines(false);
            RunPhase(ready, m => m.LateUpdate);
            // Animations advance after LateUpdate here, while Unity updates animation before
            // LateUpdate, so there a LateUpdate can override animated values.
            foreach (var a in animations.ToArray()) a.Advance(Time.deltaTime);
            // OnGUI runs once per frame here, with no events, while Unity may call it several
            // times a frame, once for each GUI event such as layout and repaint.
            RunPhase(ready, m => m.OnGUI);
            RunCoroutines(true);
            deferDestroy = false;
            ProcessDestroys();
            if (pendingLoad >= 0) ProcessLoads();
        }
        finally
        {
            inFrame = deferDestroy = false;
            Input.EndFrame();
        }
    }

    static void RunPhase(List<MonoBehaviour> ready, Func<Messages, MethodInfo> pick)
    {
        foreach (var mb in ready)
            if (!mb.destroyed && mb.enabledSent && mb.started) Call(mb, pick(MessagesOf(mb)));
    }

    static void RunCoroutines(bool endOfFrame)
    {
        foreach (var c in coroutines.ToArray())
            if (!c.done && c.endOfFrame == endOfFrame && c.Ready()) c.Advance();
        coroutines.RemoveAll(c => c.done);
    }

    // ---- scenes ----

    internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

    internal static void RequestLoad(int index, string asked)
    {
        if (index < 0 || index >= scenes.Count)
        {
            Debug.LogError($"Level '{asked}' couldn't be loaded because it has not been added to the build settings.");
            return;
        }
        pendingLoad = index;
        // Outside a frame the scene loads at once here, while Unity completes a scene load in the
        // next frame.
        if (!inFrame && !loading) ProcessLoads();
    }

    static void ProcessLoads()
    {
        while (pendingLoad >= 0)
        {
            int index = pendingLoad;
            pendingLoad = -1;
            Load(index);
        }
    }

    static void Load(int index)
    {
        bool wasDeferring = deferDestroy;
        loading = true;
        deferDestroy = false;
        try
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null && !go.prefabAsset && !go.dontDestroy) DestroyNow(go);
            pendingDestroy.RemoveAll(p => p.obj.destroyed);
            loadedLevel = index;
            loadedLevelName = scenes[index].name;
            building = true;
            try { scenes[index].build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null) Activate(go);
        }
        finally
        {
            loading = false;
            deferDestroy = wasDeferring;
        }
    }

    // ---- the host's reset ----

    internal static void Reset()
    {
        inFrame = deferDestroy = building = loading = false;
        foreach (var go in objects.ToArray())
            if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
        objects.Clear();
        behaviours.Clear();
        animations.Clear();
        coroutines.Clear();
        pendingDestroy.Clear();
        scenes.Clear();
        pendingLoad = loadedLevel = -1;
        loadedLevelName = "";
    }
}
