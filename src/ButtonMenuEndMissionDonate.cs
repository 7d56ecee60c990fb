/*
 * Button that logs, hides every menu, then opens MenuDonate.
 */
using UnityEngine;

public class ButtonMenuEndMissionDonate : ButtonBase
{
	protected override void Action()
	{
		Debug.Log("Call MenuDonate");
        myGUI.HideAllMenus();
        myGUI.ShowMenu("MenuDonate");
	}
}
