using UnityEngine;

/// <summary>
/// In-mission tutorial and help screen (GamePlay.GameTutorial). The tutorial is the help screen
/// shown by itself once, when a player who has not seen it gets past a mission's intro; whether
/// it was seen is kept in PlayerPrefs, and ResetTutorial clears it.
/// </summary>
public class TutorialController : ContainerComponent
{
    private const string TutorialSeenKey = "TutorialSeen";

    /// <summary>
    /// Pooled image shown as the help screen, in the middle of the GUI.
    /// </summary>
    public GameObject HelpScreenPrefab;

    private Container _helpScreen;
    private float _lockedUntil;

    public static bool HelpScreenActive { get; private set; }

    public static bool IsAnyTutorialActive
    {
        get { return HelpScreenActive; }
    }

    public override void WakeUp_DontCallMeManually()
    {
        HelpScreenActive = false;
        _lockedUntil = 0f;
    }

    public override void Hibernate_DontCallMeManually()
    {
        HideHelpScreen();
    }

    private void Update()
    {
        if (PlayerPrefs.GetInt(TutorialSeenKey, 0) == 1 || !LevelInfoMenu.IsLevelLoaded || HelpScreenActive
            || Time.realtimeSinceStartup < _lockedUntil || GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
        {
            return;
        }
        PlayerPrefs.SetInt(TutorialSeenKey, 1);
        ShowHelpScreen();
    }

    public void SwitchHelpScreen()
    {
        if (HelpScreenActive)
        {
            HideHelpScreen();
        }
        else
        {
            ShowHelpScreen();
        }
    }

    public void HideHelpScreen()
    {
        if (_helpScreen != null)
        {
            _helpScreen.ReturnToPool();
            _helpScreen = null;
        }
        HelpScreenActive = false;
    }

    /// <summary>
    /// Forgets that the tutorial was seen, so it shows again.
    /// </summary>
    public void ResetTutorial()
    {
        PlayerPrefs.DeleteKey(TutorialSeenKey);
        HideHelpScreen();
    }

    /// <summary>
    /// Keeps the tutorial from showing by itself for time seconds of real time.
    /// </summary>
    public void Lock(float time)
    {
        _lockedUntil = Time.realtimeSinceStartup + time;
    }

    private void ShowHelpScreen()
    {
        _helpScreen = ObjectPool.Get(HelpScreenPrefab);
        _helpScreen.WakeUp(new Vector3(Const.ScreenWidth / 2f, Const.ScreenHeight / 2f, 0f));
        HelpScreenActive = true;
    }
}
