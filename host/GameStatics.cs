using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Host;

/// <summary>
/// The static state of the game's scripts and of the plugin stand-ins, put back as a new process
/// would have it, so that a second GameStart in one process (as tests do) starts like the first.
/// The first start records every static field after its type's static constructor; later starts
/// give each field its recorded value again, with collections refilled with their recorded items.
/// </summary>
public static class GameStatics
{
    private const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private static List<(FieldInfo field, object value)> _recorded;

    /// <summary>
    /// Records the static fields on the first call; puts them back on every later call.
    /// </summary>
    public static void Reset()
    {
        if (_recorded == null)
        {
            _recorded = new List<(FieldInfo, object)>();
            foreach (FieldInfo field in Fields())
            {
                _recorded.Add((field, Copy(field.GetValue(null))));
            }
            return;
        }
        foreach (var (field, value) in _recorded)
        {
            if (!field.IsInitOnly)
            {
                field.SetValue(null, Copy(value));
            }
            else if (value is IList list && !(value is Array))
            {
                var current = (IList)field.GetValue(null);
                current.Clear();
                foreach (object item in list)
                {
                    current.Add(item);
                }
            }
            else if (value is IDictionary dictionary)
            {
                var current = (IDictionary)field.GetValue(null);
                current.Clear();
                foreach (DictionaryEntry entry in dictionary)
                {
                    current.Add(entry.Key, entry.Value);
                }
            }
        }
    }

    /// <summary>
    /// The static fields (not constants) of the game's types and of the plugin stand-ins' types.
    /// </summary>
    private static IEnumerable<FieldInfo> Fields()
    {
        Assembly[] assemblies = { typeof(Main).Assembly, typeof(EtceteraAndroid).Assembly };
        return assemblies
            .SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(Statics))
            .Where(f => !f.IsLiteral);
    }

    /// <summary>
    /// A value to keep or give back: lists, dictionaries, sets and arrays are copied (their items
    /// are not), anything else is itself.
    /// </summary>
    private static object Copy(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is Array array)
        {
            return array.Clone();
        }
        Type type = value.GetType();
        if (type.IsGenericType)
        {
            Type definition = type.GetGenericTypeDefinition();
            if (definition == typeof(List<>) || definition == typeof(Dictionary<,>) || definition == typeof(HashSet<>))
            {
                return Activator.CreateInstance(type, value);
            }
        }
        return value;
    }
}
