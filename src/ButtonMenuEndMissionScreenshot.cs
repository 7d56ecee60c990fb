/// <summary>
/// Button that sets the static ShowMenuEndMission flag, hides its parent menu and opens ScreenMenu.
/// </summary>
public class ButtonMenuEndMissionScreenshot : ButtonBase
{
    public static bool ShowMenuEndMission;

	protected override void Action()
	{
        ShowMenuEndMission = true;
        parentMenu.Hide();
        myGUI.ShowMenu("ScreenMenu");
	}
}
