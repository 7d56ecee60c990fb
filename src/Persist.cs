using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Saved game values of the active save slot, under SavedParam names or free keys. The values are
/// kept in memory and written to PlayerPrefs on Save: one text per slot, stored in parts of
/// Const.PersistCapacity characters under the keys "Slot1_0", "Slot1_1"... with the number of
/// parts under "Slot1_Parts".
/// </summary>
public static class Persist
{
    private static PersistSlot _slot = PersistSlot.Slot1;
    private static Dictionary<string, object> _values = new Dictionary<string, object>();
    private static bool _loadedAtLeastOneTime;

    /// <summary>
    /// False makes the next LoadActualPersistSlot read the slot from storage again, dropping
    /// values that were set but not saved; Main.LoadLevel clears it before every level.
    /// </summary>
    public static bool LoadedAtLeastOneTime
    {
        set { _loadedAtLeastOneTime = value; }
    }

    /// <summary>
    /// Makes the slot current. It is read from storage when it is another slot or nothing was read
    /// since the flag was cleared; then onAfterLoad is raised.
    /// </summary>
    public static void LoadActualPersistSlot(PersistSlot slot)
    {
        if (_loadedAtLeastOneTime && slot == _slot)
        {
            return;
        }

        _slot = slot;
        _values = Read(slot);
        _loadedAtLeastOneTime = true;

        if (EventManager.onAfterLoad != null)
        {
            EventManager.onAfterLoad();
        }
    }

    /// <summary>
    /// Erases the slot's saved values; the current slot is emptied in memory too.
    /// </summary>
    public static void DeletePersistSlot(PersistSlot slot)
    {
        DeleteParts(slot, 0);

        if (slot == _slot)
        {
            _values.Clear();
        }
    }

    public static bool HasKey(SavedParam key)
    {
        return HasKey(key.ToString());
    }

    public static bool HasKey(string key)
    {
        return _values.ContainsKey(key);
    }

    public static T GetValue<T>(SavedParam key)
    {
        return GetValue(key.ToString(), default(T));
    }

    public static T GetValue<T>(string key)
    {
        return GetValue(key, default(T));
    }

    /// <summary>
    /// The value under key, converted to T (int, float or string), or defaultValue when the slot
    /// has no such key.
    /// </summary>
    public static T GetValue<T>(string key, T defaultValue)
    {
        object value;
        if (!_values.TryGetValue(key, out value))
        {
            return defaultValue;
        }

        if (value is T)
        {
            return (T)value;
        }

        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static void SetValue<T>(SavedParam key, T value)
    {
        SetValue(key.ToString(), value);
    }

    public static void SetValue<T>(string key, T value)
    {
        _values[key] = value;
    }

    public static void Save()
    {
        Save(true);
    }

    /// <summary>
    /// Raises onBeforeSave so every owner puts its values in, writes the slot to PlayerPrefs and
    /// raises onAfterSave. flush also asks PlayerPrefs to write its file at once; without it the
    /// engine writes the file later.
    /// </summary>
    public static void Save(bool flush)
    {
        if (EventManager.onBeforeSave != null)
        {
            EventManager.onBeforeSave();
        }

        Write();

        if (flush)
        {
            PlayerPrefs.Save();
        }

        if (EventManager.onAfterSave != null)
        {
            EventManager.onAfterSave();
        }
    }

    private static string PartKey(PersistSlot slot, int part)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", slot, part);
    }

    private static string PartsCountKey(PersistSlot slot)
    {
        return slot + "_Parts";
    }

    /// <summary>
    /// One line per value: a type letter (i, f or s), the key and the value, split by tabs; key
    /// and value are escaped so they hold no tab or line break.
    /// </summary>
    private static void Write()
    {
        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, object> pair in _values)
        {
            string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
            string value = pair.Value is float
                ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
                : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            text.Append(type).Append('\t')
                .Append(Uri.EscapeDataString(pair.Key)).Append('\t')
                .Append(Uri.EscapeDataString(value ?? string.Empty)).Append('\n');
        }

        string all = text.ToString();
        int parts = (all.Length + Const.PersistCapacity - 1) / Const.PersistCapacity;
        for (int i = 0; i < parts; i++)
        {
            int start = i * Const.PersistCapacity;
            PlayerPrefs.SetString(PartKey(_slot, i), all.Substring(start, Math.Min(Const.PersistCapacity, all.Length - start)));
        }

        DeleteParts(_slot, parts);
        PlayerPrefs.SetInt(PartsCountKey(_slot), parts);
    }

    private static Dictionary<string, object> Read(PersistSlot slot)
    {
        StringBuilder text = new StringBuilder();
        int parts = PlayerPrefs.GetInt(PartsCountKey(slot), 0);
        for (int i = 0; i < parts; i++)
        {
            text.Append(PlayerPrefs.GetString(PartKey(slot, i), string.Empty));
        }

        Dictionary<string, object> values = new Dictionary<string, object>();
        foreach (string line in text.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] fields = line.Split('\t');
            string key = Uri.UnescapeDataString(fields[1]);
            string value = Uri.UnescapeDataString(fields[2]);
            switch (fields[0])
            {
                case "i":
                    values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case "f":
                    values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                    break;
                default:
                    values[key] = value;
                    break;
            }
        }

        return values;
    }

    /// <summary>
    /// Deletes the stored parts of the slot from part firstPart on; from 0 it erases the slot.
    /// </summary>
    private static void DeleteParts(PersistSlot slot, int firstPart)
    {
        int parts = PlayerPrefs.GetInt(PartsCountKey(slot), 0);
        for (int i = firstPart; i < parts; i++)
        {
            PlayerPrefs.DeleteKey(PartKey(slot, i));
        }

        if (firstPart == 0)
        {
            PlayerPrefs.DeleteKey(PartsCountKey(slot));
        }
    }
}
