/// <summary>
/// Opens the Game Center leaderboards and achievements.
/// </summary>
public static class InnerGameCenterManager
{
    /// <summary>
    /// Shows the leaderboards, or asks the player to sign in to Game Center when not signed in yet;
    /// does nothing where Game Center is not available.
    /// </summary>
    public static void ShowGameCenterDialog()
    {
        if (!GameCenterBinding.isGameCenterAvailable())
        {
            return;
        }

        if (!GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.authenticateLocalPlayer();
        }
        else
        {
            GameCenterBinding.showLeaderboards();
        }
    }
}
