// Stand-in for the Unity engine (UnityEngine): GameObject, a named holder of components with one Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    readonly Transform ownTransform;
    internal bool activeFlag = true, dontDestroy, prefabAsset;
    string tagName = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        ownTransform = new Transform();
        Attach(ownTransform);
        Runtime.objects.Add(this);
    }

    public Transform transform => ownTransform;
    public GameObject gameObject => this;
    public int layer { get; set; }
    /// <summary>
    /// Any tag string is stored here, and null is stored as "Untagged". Unity throws when the tag
    /// is not one defined in the project.
    /// </summary>
    public string tag { get => tagName; set => tagName = value ?? "Untagged"; }

    public bool activeInHierarchy
    {
        get
        {
            for (var t = ownTransform; !ReferenceEquals(t, null); t = t.parentTransform)
                if (!t.go.activeFlag) return false;
            return true;
        }
    }

    // Part of a prefab asset: a host-made object that lives outside every scene.
    internal bool IsPrefab => ownTransform.root.go.prefabAsset;
    // In a scene, active in the hierarchy and not destroyed: the objects that get messages.
    internal bool IsLive => !destroyed && activeInHierarchy && !IsPrefab;

    public void SetActive(bool value)
    {
        if (activeFlag == value) return;
        bool wasLive = IsLive;
        activeFlag = value;
        Runtime.LiveChanged(this, wasLive);
    }

    internal void Attach(Component c)
    {
        c.go = this;
        components.Add(c);
        Runtime.Register(c);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
        {
            Debug.LogError($"AddComponent: cannot add '{type}' to '{name}'");
            return null;
        }
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        if (c is MonoBehaviour mb && !Runtime.building && IsLive) Runtime.WakeAndEnable(mb);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default;
    }

    public T[] GetComponents<T>()
    {
        var list = new List<T>();
        foreach (var c in components) if (c is T t) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

    public T GetComponentInChildren<T>(bool includeInactive)
    {
        foreach (var go in Subtree(includeInactive))
            if (go.GetComponent<T>() is T t && t != null) return t;
        return default;
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var list = new List<T>();
        foreach (var go in Subtree(includeInactive))
            foreach (var c in go.components) if (c is T t) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInParent<T>()
    {
        for (var t = ownTransform; !ReferenceEquals(t, null); t = t.parentTransform)
            if (t.go.activeInHierarchy && t.go.GetComponent<T>() is T found && found != null) return found;
        return default;
    }

    // This object and its descendants, depth first; inactive ones (and what is below them) only when asked.
    internal List<GameObject> Subtree(bool includeInactive)
    {
        var list = new List<GameObject>();
        if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
        return list;
    }

    static void Collect(GameObject go, bool includeInactive, List<GameObject> list)
    {
        list.Add(go);
        foreach (var child in go.ownTransform.children)
            if (includeInactive || child.go.activeFlag) Collect(child.go, includeInactive, list);
    }

    public void SendMessage(string methodName, object value) => Runtime.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver);
    public void SendMessage(string methodName, SendMessageOptions options) => Runtime.SendMessage(this, methodName, null, options);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => Runtime.SendMessage(this, methodName, value, options);

    public static GameObject Find(string name)
    {
        if (name == null) return null;
        if (name.Contains('/'))
        {
            var path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            if (slash < 0) return FindLive(go => go.transform.parentTransform == null && go.name == path);
            var rootName = path.Substring(0, slash);
            foreach (var root in Runtime.objects.ToArray())
            {
                if (!ReferenceEquals(root.transform.parentTransform, null) || root.name != rootName || !root.IsLive) continue;
                var t = root.transform.Find(path.Substring(slash + 1));
                if (t != null && t.go.IsLive) return t.go;
            }
            return null;
        }
        return FindLive(go => go.name == name);
    }

    /// <summary>
    /// A tag that no live object has gives null here, whether or not it is defined. Unity throws
    /// when the tag is not defined.
    /// </summary>
    public static GameObject FindWithTag(string tag) => FindLive(go => go.tagName == tag);

    static GameObject FindLive(Predicate<GameObject> match)
    {
        foreach (var go in Runtime.objects) if (go.IsLive && match(go)) return go;
        return null;
    }
}
