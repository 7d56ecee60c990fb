/// <summary>
/// Where the credits menu was opened from, so it knows where to return.
/// </summary>
public enum CreditsPreceeder
{
    FromMainMenu,
    MenuCongratulations,
}
