// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns (names, ids, destroy, instantiate, find).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    static int nextId;
    int id = ++nextId;
    string objectName = "";
    internal bool destroyed, dying;

    public string name
    {
        get => this is Component c ? c.go?.name : objectName;
        set { if (this is Component c && c.go != null) c.go.name = value; else objectName = value ?? ""; }
    }

    public override string ToString() => $"{name} ({GetType().FullName})";
    public override int GetHashCode() => id;
    public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);

    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object exists) => !IsNull(exists);

    // A copy of a non-scene object (material, texture, text asset): same field values, new id.
    internal virtual Object CopyAsset()
    {
        var copy = (Object)MemberwiseClone();
        copy.id = ++nextId;
        copy.objectName = objectName + "(Clone)";
        return copy;
    }

    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Runtime.RequestDestroy(obj, t); }

    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.go;
        // A child object marks its root as kept here, while Unity only accepts root objects (or
        // components on them) and logs a warning for a child.
        if (go != null) go.transform.root.gameObject.dontDestroy = true;
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);

    public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);

    public static Object[] FindObjectsOfType(Type type)
    {
        var found = new List<Object>();
        foreach (var go in Runtime.objects.ToArray())
        {
            if (!go.IsLive) continue;
            if (type.IsInstanceOfType(go)) found.Add(go);
            foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
        }
        return found.ToArray();
    }
}
