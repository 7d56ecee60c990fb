using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads the game settings file (towers, units, skills, missions, economy) once at start and
/// holds the result.
/// </summary>
public static class GameSettings
{
    private const string SettingsFileName = "GameSettings";

    public static bool Initialized { get; private set; }

    public static XmlSettings settings { get; private set; }

    /// <summary>
    /// Reads the settings resource and builds the tables keyed by type. The file is small, so it
    /// is read at once and owner runs nothing; every scene's Main.Start calls this, and the
    /// calls after the first keep the tree already loaded.
    /// </summary>
    public static void initialize(MonoBehaviour owner)
    {
        if (Initialized)
        {
            return;
        }

        TextAsset textAsset = (TextAsset)Resources.Load(SettingsFileName, typeof(TextAsset));
        XmlSerializer serializer = new XmlSerializer(typeof(XmlSettings));
        using (StringReader reader = new StringReader(textAsset.text))
        {
            settings = (XmlSettings)serializer.Deserialize(reader);
        }

        settings.parsed_building_list = settings.building_list.ToDictionary(x => x.type);
        foreach (XmlBuilding building in settings.building_list)
        {
            building.parsed_kit_list = building.kit_list;
        }
        settings.parsed_unit_list = settings.unit_list.ToDictionary(x => x.type);
        settings.parsed_skill_list = settings.skill_list.ToDictionary(x => x.title);

        Initialized = true;
    }
}
