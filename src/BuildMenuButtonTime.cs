/*
 * A speed button that switches the game between normal and double time, and shows a tower-info
 * hint while held. Release toggles Time.timeScale between 1 and 2 and mirrors the speed in the
 * button state; press and cancel do nothing. Touch-down hides the build menu and shows a pooled
 * info panel with description 13023. Touch-up or cancel returns the panel and shows the menu
 * again.
 */
using UnityEngine;

public sealed class BuildMenuButtonTime : ButtonBase, IColliderController
{
    private MenuTowerInfo _towerInfo;

    public MenuTowerInfo towerInfoPrefab;

    protected override void Pressed()
    {
    }

    protected override void Released()
    {
        // Skips toggling while buttons are disabled or time is near zero, at a scale of 0.05 or
        // less.
        if (!ButtonBase.AreButtonsDisabled && Time.timeScale > 0.05f)
        {
            Action();
        }
    }

    protected override void Canceled()
    {

    }

    protected override void Action()
    {
        if (GamePlay.DontUnpauseOnUnpause)
        {
            return;
        }
        // Up means normal speed: Up switches to scale 2 and Down, and anything else switches to
        // scale 1 and Up.
        if (State == ButtonState.Up)
        {
            Time.timeScale = 2;
            State = ButtonState.Down;
        }
        else
        {
            Time.timeScale = 1;
            State = ButtonState.Up;
        }
    }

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
        info.myTransform.position = (Main.IsIphoneVersion
                                        ? _towerInfo.IPhonePosition
                                        : _towerInfo.IPadPosition) - Vector2.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;

        _towerInfo.showDescriptions(13023);
    }

    /// <summary>
    /// Touch release toggles speed through Released, with its disabled and pause check.
    /// </summary>
    public void OnTouchUp()
    {
        myGUI.ShowMenu("MenuBuildTurret");
        if (_towerInfo != null)
        {
            _towerInfo.ReturnToPool();
            _towerInfo = null;
        }

        Released();
    }
}
