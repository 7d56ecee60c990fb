/*
 * Opens the little gift shop unless the diamond or big gift shop is open.
 */
using UnityEngine;

public class ButtonlittleGiftMenu : BlinkingButton
{ 
    protected override void Action()
    {
        if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenuBigGiftShop"))
            return;
       
        myGUI.ShowMenu("MenulittleGiftShop");
    }

    private void Update()
    { 
        // Once the saved flag MenulittleGiftShop equals 1, each frame moves the button far aside
        // at x 10000.
        if (PlayerPrefs.GetInt("MenulittleGiftShop") == 1)
        {
            gameObject.transform.localPosition = new Vector3(10000, 0, 5.1f);
        }
    }
}
