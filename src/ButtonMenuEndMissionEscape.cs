/*
 * Blinking button that copies GamePlay.State into MenuGameState, clears GameExitFromMenu, then
 * loads the menu level.
 */
using UnityEngine;

public class ButtonMenuEndMissionEscape : BlinkingButton
{
    protected override void Action()
    {
        GamePlay.GameExitFromMenu = false;
        GamePlay.MenuGameState = GamePlay.State;
        Main.LoadMenuLevel();
    }
}
