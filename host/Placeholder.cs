using System;
using System.Reflection;
using UnityEngine;

namespace Host;

/// <summary>
/// Makes blank placeholder prefab assets: named GameObjects outside every scene that carry the
/// project components the code gets from them, with the inspector fields the code reads filled in.
/// No art: images and texts are the game's own ImageObject/TextBox records.
/// </summary>
public static class Placeholder
{
    /// <summary>
    /// A prefab asset with the given components, added in order.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = EngineHost.Prefab(name);
        foreach (Type type in components)
        {
            prefab.AddComponent(type);
        }
        return prefab;
    }

    /// <summary>
    /// A prefab that ObjectPool hands out: a Container first, then the given components.
    /// </summary>
    public static GameObject Pooled(string name, params Type[] components)
    {
        GameObject prefab = Prefab(name, typeof(Container));
        foreach (Type type in components)
        {
            prefab.AddComponent(type);
        }
        return prefab;
    }

    /// <summary>
    /// A child object of a prefab (or of a scene object), with the given components. It is
    /// parented before its components are added, so a prefab's child never wakes up.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
        {
            child.AddComponent(type);
        }
        return child;
    }

    /// <summary>
    /// Sets the local position of an object.
    /// </summary>
    public static GameObject At(this GameObject gameObject, float x, float y, float z = 0f)
    {
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Sets an inspector field (public or [SerializeField], possibly declared on a base class) of
    /// the object's component of type T, as the inspector would.
    /// </summary>
    public static GameObject Set<T>(this GameObject gameObject, string field, object value) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            throw new ArgumentException(gameObject.name + " has no " + typeof(T).Name);
        }
        SetField(component, field, value);
        return gameObject;
    }

    /// <summary>
    /// Sets an inspector field of an object, as the inspector would.
    /// </summary>
    public static void SetField(object target, string field, object value)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, flags);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    /// <summary>
    /// A new inspector record of a private serializable class nested in owner (such as
    /// OrbitRotator.OrbitEntry), with its fields set.
    /// </summary>
    public static object Record(Type owner, string nestedClass, params (string field, object value)[] fields)
    {
        object record = Activator.CreateInstance(owner.GetNestedType(nestedClass, BindingFlags.NonPublic | BindingFlags.Public), true);
        foreach (var (field, value) in fields)
        {
            SetField(record, field, value);
        }
        return record;
    }

    /// <summary>
    /// An array of such records, for an inspector array field.
    /// </summary>
    public static Array Records(Type owner, string nestedClass, System.Collections.Generic.List<object> records)
    {
        Array array = Array.CreateInstance(owner.GetNestedType(nestedClass, BindingFlags.NonPublic | BindingFlags.Public), records.Count);
        for (int i = 0; i < records.Count; i++)
        {
            array.SetValue(records[i], i);
        }
        return array;
    }
}
