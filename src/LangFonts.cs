/*
 * Pairs a language with its small and big text prefabs.
 */
using UnityEngine;

[System.Serializable]
public class LangFonts
{
    public Lang Language;
    public GameObject SmallStringPrefab;
    public GameObject BigFontPrefab;
}
