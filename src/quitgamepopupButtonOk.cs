/*
 * Confirms the quit popup by calling Application.Quit to exit.
 */
using UnityEngine;

public class quitgamepopupButtonOk : ButtonBase 
{	
    protected override void Action()
    {
        Application.Quit();
    }
}
