/*
 * A pause button that toggles pause during play, moves the pause menu in or out, and shows a
 * tower-info hint while it is held. It subscribes to the pause and unpause events on wake and
 * unsubscribes on hibernate. Those handlers set the button Down or Up and shift the pause menu,
 * which is found by tag, along y. Touch-down hides the build menu and shows a pooled info panel
 * with description 13022; touch-up or cancel returns the panel, and touch-up then runs Action.
 */
using UnityEngine;

public sealed class BuildMenuButtonPause : ButtonBase, IColliderController
{
    public static Light lightGameMode;
    public static GameObject menuPause;
    public static GameObject imageStringPause;

	public string screenShotPath;
    
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        EventManager.GamePause += onGamePause;
        EventManager.GameUnpause += onGameUnpause;
    }

	public override void Hibernate_DontCallMeManually()
	{
        EventManager.GamePause -= onGamePause;
        EventManager.GameUnpause -= onGameUnpause;
		base.Hibernate_DontCallMeManually();
	}

	protected override void PostWakeUp()
	{
        // Kept in a static field, so every instance sees the menu found by the latest wake.
        menuPause = GameObject.FindWithTag("MenuPause");
    }

	protected override void Action()
	{
        // Taps are ignored while GamePlay.IsBillingPaused() holds, and pause only toggles in the
        // Playing state.
        if (GamePlay.IsBillingPaused())
        {
            return;
        }

        if (GamePlay.State == GameState.Playing)
        {
            GamePlay.SwitchPause();
        }
    }
    private void onGamePause()
    {
        if (GamePlay.IsBillingPaused())
        {
            return;
        }
        if (GamePlay.State == GameState.Playing)
        {
            if (menuPause != null && menuPause.transform != null)
            {
                // Pause sets y to deltaYPosition (39) and keeps x; z becomes 0.
                menuPause.transform.position = new Vector3(
                menuPause.transform.position.x,
                deltaYPosition,
                0f);
            }
            State = ButtonState.Down;
        }
    }

    private void onGameUnpause()
    {
        if (GamePlay.State == GameState.Playing)
        {
            State = ButtonState.Up;
            if (menuPause != null && menuPause.transform != null)
            {
            // Unpause sets y to -2 × 39 = -78, a fixed value rather than an undo of the pause
            // shift.
            menuPause.transform.position = new Vector3(
            menuPause.transform.position.x,
            -2f * deltaYPosition,
            0f);
            }
        }
    }



    private MenuTowerInfo _towerInfo;

    public MenuTowerInfo towerInfoPrefab;

    private float deltaYPosition = 39.0f;

    public void OnTouchCancel()
    {
        myGUI.ShowMenu("MenuBuildTurret");
        if (_towerInfo != null)
        {
            _towerInfo.ReturnToPool();
            _towerInfo = null;
        }
    }

    public void OnTouchDown()
    {
        myGUI.HideMenu("MenuBuildTurret");
        Container info = ObjectPool.Get(towerInfoPrefab.gameObject);
        info.WakeUp();
        _towerInfo = info.myGameObject.GetComponent<MenuTowerInfo>();
        // A device-specific anchor, shifted left by ScreenWidthDelta scaled to the GUI camera's
        // ortho size.
        info.myTransform.position = (Main.IsIphoneVersion
                                        ? _towerInfo.IPhonePosition
                                        : _towerInfo.IPadPosition) - Vector2.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;

        _towerInfo.showDescriptions(13022);
    }

    public void OnTouchUp()
    {
        myGUI.ShowMenu("MenuBuildTurret");
        if (_towerInfo != null)
        {
            _towerInfo.ReturnToPool();
            _towerInfo = null;
        }

        // Runs after the panel is removed, so a tap still toggles pause.
        Action();
    }
}
