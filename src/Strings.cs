/*
 * Loads the chosen language's strings from an XML resource into a static id-to-text table and
 * picks that language's text prefabs, all in Awake. The static Create overloads take a pooled text
 * component for a font type and set it up, and Get looks up one string by id. All static members
 * depend on Awake having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
public class Strings : MonoBehaviour
{
    public static readonly string NewLineSymbol = "\n";
    public static readonly string ParagraphSeparator = string.Format("{0} {0}", NewLineSymbol);
    /// <summary>
    /// Stays Unassigned until Awake reads the saved value or falls back to the system language.
    /// </summary>
    public static Lang Language = Lang.Unassigned;

    private static GameObject _smallStringPrefab = null;
    private static GameObject _bigStringPrefab = null;

    private const string GameTextFileName = "GameText-{0}";
    [SerializeField]
    private List<LangFonts> _availableLanguages = new List<LangFonts>();
    private static Dictionary<int, string> _stringList;

    private void Awake()
    {
        if (Persist.HasKey(SavedParam.Lang))
        {
            Language = (Lang)Enum.Parse(typeof(Lang), Persist.GetValue<string>(SavedParam.Lang));
        }
        if (Language == Lang.Unassigned)
        {
            Language = (Application.systemLanguage == SystemLanguage.Russian ? Lang.Ru : Lang.En);
        }
        // The lambda reads Language at save time, so whatever the static field holds then is what
        // gets saved.
        EventManager.onBeforeSave += () => Persist.SetValue(SavedParam.Lang, Language.ToString()); 

        _stringList = new Dictionary<int, string>();

        TextAsset textAsset = (TextAsset)Resources.Load(string.Format(GameTextFileName, Language), typeof(TextAsset));

        XmlDocument xml = new XmlDocument();
        // With no resolver, external DTDs or entities named in the file are not fetched.
        xml.XmlResolver = null;
        xml.LoadXml(textAsset.ToString());
        XmlNodeList list = xml.SelectNodes("//root/string");
        if (list != null)
        {
            foreach (XmlNode node in list)
            {
                if (node.Attributes != null)
                {
                    // Dictionary.Add throws on a repeated id and int.Parse throws on a non-numeric
                    // one; a literal backslash-n in the file becomes a real line break.
                    _stringList.Add(int.Parse(node.Attributes["id"].Value), node.InnerText.Replace("\\n", "\n"));
                }
            }
        }
        // Falls back to the first configured entry when no prefabs match the language, so the list
        // needs at least one entry.
        var chosenLanguagePrefabs = _availableLanguages.FirstOrDefault(x => x.Language == Language)
            ?? _availableLanguages.First();
        _smallStringPrefab = chosenLanguagePrefabs.SmallStringPrefab;
        _bigStringPrefab = chosenLanguagePrefabs.BigFontPrefab;
    }

    private static ToolkitTextComponent GetTextFromPool(FontType type, Transform parent)
    {
        // Any font type other than Small uses the big prefab.
        var container = type == FontType.Small ? ObjectPool.Get(_smallStringPrefab) : ObjectPool.Get(_bigStringPrefab);
        container.WakeUp(parent);
        return container.myGameObject.GetComponent<ToolkitTextComponent>();
    }

    public static ToolkitTextComponent Create(string str, Transform anchor, Vector3 anchorOffset, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign, FontType fontType, float scale, params object[] textParams)
    {
        ToolkitTextComponent textComponent = GetTextFromPool(fontType, anchor);
        textComponent.SetTextProperties(str, anchor, anchorOffset, horizontalAlign, verticalAlign, scale, textParams);

        return textComponent;
    }

    public static ToolkitTextComponent Create(int StrID, Transform anchor, Vector3 anchorOffset, HorizontalAlign horizontalAlign, VerticalAlign verticalAlign, FontType fontType, float scale, params object[] textParams)
    {
        // Unlike Get, the indexer throws for an unknown id instead of returning a placeholder.
        string text = _stringList[StrID];
        ToolkitTextComponent textComponent = GetTextFromPool(fontType, anchor);
        textComponent.SetTextProperties(text, anchor, anchorOffset, horizontalAlign, verticalAlign, scale, textParams);
        return textComponent;
    }
    public static string Get(int StrID)
    {
        string res;
        if (_stringList.TryGetValue(StrID, out res))
            return res;

        // A missing id 42 logs an error and yields *42*, so the gap shows on screen.
        Debug.LogError("StringId " + StrID.ToString(System.Globalization.CultureInfo.InvariantCulture) + " not found");
        return "*" + StrID.ToString(System.Globalization.CultureInfo.InvariantCulture) + "*";
    }

    public static int GetLineHeight()
    {
        return 18;
    }
}
