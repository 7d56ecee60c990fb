/*
 * Hides the skills menu, brings back the planet and mission menus, then tells the GUI to activate
 * the mission menu for the last selected planet.
 */
using System;
using UnityEngine;

public class ButtonSkillsCancel : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();

        // restore empty planets and missions
        myGUI.ShowMenu("MenuPlanets");
        myGUI.ShowMenu("MenuMissions");
        myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", GamePlay.LastSelectedPlanet));
    }
}
