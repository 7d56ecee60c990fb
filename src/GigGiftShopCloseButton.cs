/*
 * Button that hides the MenuBigGiftShop menu when pressed.
 */
using UnityEngine;

public class GigGiftShopCloseButton : ButtonBase
{
	protected override void Action() {
		myGUI.HideMenu("MenuBigGiftShop");
	}
}
