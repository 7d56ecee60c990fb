/// <summary>
/// Loads the saved map's level; if no map name is stored, flags a new game and hides the menu.
/// </summary>
public class ButtonLoadGameOk : ButtonBase 
{

    protected override void Action()
    {
        string mapName = Persist.GetValue<string>(SavedParam.MapName.ToString());
        GamePlay.IsNewGame = string.IsNullOrEmpty(mapName);
        if (!GamePlay.IsNewGame)
        {
            Main.LoadLevel(mapName);
        }
        else
        {
            parentMenu.Hide();
        }
    }
}
