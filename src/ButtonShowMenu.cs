/*
 * Hides its menu without the appear animation, then shows the menu named in the inspector after a
 * delay in seconds; an empty name does nothing.
 */
using UnityEngine;
using System.Collections;

public class ButtonShowMenu : ButtonBase
{
	public string menu = string.Empty;
    public float delay;
	protected override void Action()
	{
		// show menu
		if (menu.Length > 0)
		{
			parentMenu.animateAppear = false;
			parentMenu.Hide();
			
            StartCoroutine(ShowMenu(menu, delay));
		}
	}


    IEnumerator ShowMenu(string menuname, float currentdelay)
    {
        if (delay >= 0) 
            yield return new WaitForSeconds(currentdelay);
        myGUI.ShowMenu(menuname);
    }
}
