// Stand-in for the Unity engine (UnityEngine): Instantiate, a copy of a hierarchy with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Cloner
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    const int MaxDepth = 10;
    static readonly Assembly engine = typeof(Object).Assembly;

    internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
    {
        if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var source = original as GameObject ?? (original as Component)?.go;
        if (source == null) return original.CopyAsset();

        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<(Component from, Component to)>();
        var copy = CopyObjects(source, null, map, pairs);
        copy.name = source.name + "(Clone)";
        foreach (var (from, to) in pairs) CopyFields(from, to, map);

        var t = copy.transform;
        if (parent != null) t.SetParent(parent, false);
        if (position.HasValue) t.position = position.Value;
        if (rotation.HasValue) t.rotation = rotation.Value;
        if (!Runtime.building) Runtime.Activate(copy);
        return map[original];
    }

    static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
    {
        var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeFlag = source.activeFlag };
        copy.transform.SetParentRaw(parent);
        copy.transform.CopyLocal(source.transform);
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (var c in source.components)
        {
            if (c is Transform) continue;
            var type = c.GetType();
            var made = type.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            var cc = (Component)made;
            copy.Attach(cc);
            map[c] = cc;
            pairs.Add((c, cc));
        }
        foreach (var child in source.transform.children) CopyObjects(child.go, copy.transform, map, pairs);
        return copy;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
        if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
        // Script types copy their serialized fields; the engine's own component types (Camera, BoxCollider...) all their state.
        for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            CopyDeclaredFields(t, from, to, map, 0, t.Assembly == engine);
    }

    static void CopyDeclaredFields(Type t, object from, object to, Dictionary<Object, Object> map, int depth, bool allFields)
    {
        foreach (var f in t.GetFields(Fields))
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
            if (!allFields && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(CompilerGeneratedAttribute), false))) continue;
            if (Convert(f.GetValue(from), f.FieldType, map, depth, out var value)) f.SetValue(to, value);
        }
    }

    // The value a copied field gets; false when the field's type is not one that is copied.
    static bool Convert(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
    {
        result = value;
        if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return true;
        if (typeof(Object).IsAssignableFrom(type))
        {
            if (value != null && map.TryGetValue((Object)value, out var mapped)) result = mapped;
            return true;
        }
        // Any struct is copied whole as it stands, without pointing the Object references inside
        // it at the copies. Unity copies only [Serializable] structs and its own structs, and it
        // redirects their references into the clone like any other field's.
        if (type.IsValueType) return true;
        if (type.IsArray && type.GetArrayRank() == 1)
        {
            var element = type.GetElementType();
            if (!IsCopied(element, depth)) return false;
            // A null array stays null in the copy here, and so does a null List below. Unity's
            // serialization gives the clone an empty one instead.
            if (value == null) return true;
            var source = (Array)value;
            var array = Array.CreateInstance(element, source.Length);
            for (int i = 0; i < source.Length; i++)
            {
                Convert(source.GetValue(i), element, map, depth + 1, out var e);
                array.SetValue(e, i);
            }
            result = array;
            return true;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var element = type.GetGenericArguments()[0];
            if (!IsCopied(element, depth)) return false;
            if (value == null) return true;
            var list = (IList)Activator.CreateInstance(type);
            foreach (var item in (IList)value)
            {
                Convert(item, element, map, depth + 1, out var e);
                list.Add(e);
            }
            result = list;
            return true;
        }
        if (!IsSerializableClass(type) || depth >= MaxDepth) return false;
        // A null [Serializable] class field stays null here. Unity has no null for such fields, so
        // it gives the clone a new instance.
        if (value == null) return true;
        // The copy takes the value's runtime type, so a subclass and its extra fields survive.
        // Unity serializes by the field's declared type and drops the subclass part.
        var vt = value.GetType();
        var copy = vt.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
        for (var t = vt; t != null && t != typeof(object); t = t.BaseType)
            CopyDeclaredFields(t, value, copy, map, depth + 1, false);
        result = copy;
        return true;
    }

    static bool IsCopied(Type type, int depth) =>
        type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
        || (IsSerializableClass(type) && depth < MaxDepth);

    // A project class marked [Serializable] (not one of the runtime's own collections or delegates).
    static bool IsSerializableClass(Type type) =>
        type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
        && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly
        && !(type.Namespace ?? "").StartsWith("System");
}
