/*
 * Confirms quitting: closes the dialog, records where the player left off, saves, and loads the
 * main menu scene.
 */
using System;
using UnityEngine;

public class QuitMenuButtonOk : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideMenu("MenuQuit");
        
        GamePlay.GameExitFromMenu = true;
        GamePlay.LastVisitedPlanet = GamePlay.PlanetType;
        GamePlay.LastPlayedMission = GamePlay.MissionIndex;
        GamePlay.LastGameState = GameState.Idle;
        Persist.Save();
        Main.LoadLevel("MainMenu");
    }
}
