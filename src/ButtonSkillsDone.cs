/*
 * Confirms skill changes by saving progress, playing a voice line, fading the background and
 * checking skill achievements. After one second it hides the parent menu and returns to the screen
 * recorded in MenuSkills.Preceeder.
 */
using System;
using System.Collections;
using UnityEngine;

public class ButtonSkillsDone : ButtonBase
{
    private bool _actionTriggered;

    #region Public

    public override void WakeUp_DontCallMeManually()
    {
        _actionTriggered = false;
        base.WakeUp_DontCallMeManually();
    }
    #endregion

    #region Protected

    protected override void Action()
    {
        // The action runs once per wake-up because the flag is reset only in WakeUp, so repeated
        // taps during the one-second delay are ignored.
        if (_actionTriggered)
        {
            return;
        }
        _actionTriggered = true;

        Persist.Save(false);
        SoundManager.instance.speech.Play(SoundTrack.Menu_SkillsImproved);

        myGUI.FadeBackground(0f);

        StartCoroutine(ShowMenu());

        GamePlay.CheckSkillAchievements();
    }


    private IEnumerator ShowMenu()
    {
        yield return new WaitForSeconds(1);

        parentMenu.Hide();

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
    #endregion
}
