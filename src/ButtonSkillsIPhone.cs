/*
 * Runs the same confirm steps as the done button without a delay: save, voice line, background
 * fade and achievement check. It then hides MenuSkills and at once shows the menu that matches
 * MenuSkills.Preceeder.
 */
using System;

public class ButtonSkillsIPhone : ButtonBase
{
    protected override void Action()
    {
        Persist.Save(false);
        SoundManager.instance.speech.Play(SoundTrack.Menu_SkillsImproved);

        myGUI.FadeBackground(0f);

        GamePlay.CheckSkillAchievements();

        myGUI.HideMenu("MenuSkills");

        // A Preceeder value outside these three cases leaves no menu shown after the hide.
        switch (MenuSkills.Preceeder)
        {
            case MenuSkillsPreceeder.Mission:
                myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", GamePlay.LastSelectedPlanet));
                break;
            case MenuSkillsPreceeder.Game:
                myGUI.ShowMenu("MenuMissions");
                break;
            case MenuSkillsPreceeder.Planet:
                myGUI.ShowMenu("MenuPlanets");
                break;
        }
    }
}
