/*
 * Confirms buying resources: re-enables the game, toggles pause, hides the buy-confirm popups,
 * deducts Const.ConsumeDiamond from PlayerPrefs diamonds and adds 100 tech.
 */
using UnityEngine;

public class BuyResourceButtonOk : ButtonBase
{
    protected override void Action()
    {
        GamePlay.enableGame();
        GamePlay.SwitchPause();

        myGUI.HideMenu("MenuBuyLifeConfirm");
        myGUI.HideMenu("MenuBuyResourceConfirm");
        myGUI.HideMenu("MenuBuyMoneyConfirm");

        int diamonds = PlayerPrefs.GetInt(Const.Diamonds);
        diamonds -= Const.ConsumeDiamond;
        PlayerPrefs.SetInt(Const.Diamonds, diamonds);

        GamePlay.IfreeChangeTech(100);
    }
}
