/*
 * Button that hides the MenulittleGiftShop menu when pressed.
 */
using UnityEngine;

public class littleGiftShopCloseButton : ButtonBase
{
	protected override void Action() {
		myGUI.HideMenu("MenulittleGiftShop");
	}
}
