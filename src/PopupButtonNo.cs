public class PopupButtonNo : ButtonBase
{
    /// <summary>
    /// Cancels any buy confirmation and resumes play; it also closes the gate-life popup that the
    /// Ok buttons leave open.
    /// </summary>
    protected override void Action()
    {
        GamePlay.enableGame();
        GamePlay.SwitchPause();

        myGUI.HideMenu("MenuBuyLifeConfirm");
        myGUI.HideMenu("MenuBuyResourceConfirm");
        myGUI.HideMenu("MenuBuyMoneyConfirm");
        myGUI.HideMenu("MenuBuyGateLifeConfirm");
	}
}
