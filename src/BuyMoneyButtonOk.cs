/*
 * Confirms buying money: re-enables the game, toggles pause, hides the buy-confirm popups, deducts
 * Const.ConsumeDiamond from PlayerPrefs diamonds and adds 1000 money.
 */
using UnityEngine;

public class BuyMoneyButtonOk : ButtonBase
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

        GamePlay.IfreeChangeMoney(1000);
    }
}
