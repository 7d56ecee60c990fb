/*
 * Escape on the active skills menu hides it and opens missions when the static Preceeder is
 * Mission or Nothing, otherwise planets.
 */
using UnityEngine;

public sealed class MenuSkills : MenuCleanRobotHand
{
	public static MenuSkillsPreceeder Preceeder;

	private void Update()
	{
		if (myGUI.IsActiveMenu("MenuSkills") && Input.GetKeyDown(KeyCode.Escape))
		{
			myGUI.HideMenu("MenuSkills");
	
			if (Preceeder == MenuSkillsPreceeder.Mission || Preceeder == MenuSkillsPreceeder.Nothing)
			{
				myGUI.ShowMenu("MenuMissions");
			}
			else
			{
				myGUI.ShowMenu("MenuPlanets");
			}
		}
	}
}
