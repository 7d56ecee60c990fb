/// <summary>
/// Build indexes of the scenes: Loader is 0 and the main menu is 1.
/// </summary>
public enum Scenes
{
    Loader = 0,
    Menu = 1,
}
