// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, typed values kept in one text file that survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

// File format: one line per key, "int|float|string <TAB> key <TAB> value", with \\, \t, \n and \r escaped.
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    static string path = "PlayerPrefs.txt";
    static bool loaded;

    internal static string FilePath
    {
        get => path;
        set { path = value; loaded = false; }
    }

    internal static IReadOnlyList<KeyValuePair<string, object>> Entries()
    {
        Load();
        var list = new List<KeyValuePair<string, object>>(values);
        list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
        return list;
    }

    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetFloat(string key, float value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value ?? "");
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => Get(key) is int v ? v : defaultValue;
    public static float GetFloat(string key) => GetFloat(key, 0f);
    public static float GetFloat(string key, float defaultValue) => Get(key) is float v ? v : defaultValue;
    public static string GetString(string key, string defaultValue) => Get(key) is string v ? v : defaultValue;
    public static bool HasKey(string key) { Load(); return values.ContainsKey(key ?? ""); }
    public static void DeleteKey(string key) { Load(); if (values.Remove(key ?? "")) Save(); }

    public static void Save()
    {
        Load();
        var text = new StringBuilder();
        foreach (var e in Entries())
        {
            var (type, value) = e.Value switch
            {
                int i => ("int", i.ToString(CultureInfo.InvariantCulture)),
                float f => ("float", f.ToString("R", CultureInfo.InvariantCulture)),
                _ => ("string", (string)e.Value),
            };
            text.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
        }
        var full = Path.GetFullPath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        var temp = full + ".tmp";
        File.WriteAllText(temp, text.ToString(), new UTF8Encoding(false));
        File.Move(temp, full, true);
    }

    static object Get(string key)
    {
        Load();
        return values.TryGetValue(key ?? "", out var v) ? v : null;
    }

    static void Set(string key, object value)
    {
        if (key == null) throw new ArgumentNullException(nameof(key));
        Load();
        values[key] = value;
        // Every set, and every DeleteKey that removes a key, rewrites the whole file at once here,
        // while Unity keeps changes in memory until Save is called or the application quits.
        Save();
    }

    static void Load()
    {
        if (loaded) return;
        loaded = true;
        values.Clear();
        if (!File.Exists(path)) return;
        foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
        {
            var parts = line.Split('\t');
            if (parts.Length != 3) continue;
            var key = Unescape(parts[1]);
            var text = Unescape(parts[2]);
            switch (parts[0])
            {
                case "int" when int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i): values[key] = i; break;
                case "float" when float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var f): values[key] = f; break;
                case "string": values[key] = text; break;
            }
        }
    }

    static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

    static string Unescape(string s)
    {
        var sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
            c = s[++i];
            sb.Append(c switch { 't' => '\t', 'n' => '\n', 'r' => '\r', _ => c });
        }
        return sb.ToString();
    }
}
