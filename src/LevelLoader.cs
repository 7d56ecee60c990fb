using UnityEngine;

/// <summary>
/// Script of the "Loader" scene, the empty scene Main.LoadLevel passes through so the old scene is
/// gone before the next one loads: it loads Main.LevelToLoad. The Loader is also the first scene
/// of the build (Scenes.Loader), where nothing is set yet and the main menu is loaded.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevel(string.IsNullOrEmpty(Main.LevelToLoad) ? Const.menuSceneName : Main.LevelToLoad);
    }
}
