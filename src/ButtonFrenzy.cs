/*
 * Runs a frenzy toggle button backed by a point meter capped at ten. While off, points refill each
 * frame; while on, they drain, and the frenzy switches itself off when they reach zero. The shared
 * _activated flag guards Activate and Deactivate, so FrenzyStarted and FrenzyEnded fire once per
 * transition. Touching down shows a pooled tower info panel in place of the build menu, and
 * release or cancel removes it. Only release toggles the frenzy.
 */
using System.Globalization;
using UnityEngine;

public class ButtonFrenzy : ButtonBase, IColliderController
{
    private const int PointsLimit = 10;
    /// <summary>
    /// Rates are per second, scaled by Time.deltaTime: an empty meter refills to ten in about 30.3
    /// s, and a full one drains in 10 s.
    /// </summary>
    private const float RestorePointsSpeed = 0.33f;
    private const float SpendPointsSpeed = 1f;

    private float _points = 0;
    private bool _activated = false;

    private MenuTowerInfo _towerInfo = null;
    public MenuTowerInfo towerInfoPrefab;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        _points = 0;
        _activated = false;
        UpdateText();
    }

    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();
        Deactivate();
    }

    private void Activate()
    {
        if (_activated)
        {
            return;
        }

        State = ButtonState.Down;
        _activated = true;

        if (EventManager.FrenzyStarted != null)
        {
            EventManager.FrenzyStarted();
        }
    }

    private void Deactivate()
    {
        if (!_activated)
        {
            return;
        }

        State = ButtonState.Up;
        _activated = false;

        if (EventManager.FrenzyEnded != null)
        {
            EventManager.FrenzyEnded();
        }
    }

    protected override void Action()
    {
        if (!_activated)
        {
            Activate();
        }
        else
        {
            Deactivate();
        }
    }

    private void Update()
    {
        // The integer part before this frame's change is compared at the end, so the label is
        // redrawn only when the shown whole number changes, e.g. 3.98 rising to 4.01.
        int intPoints = (int)_points;

        if (_activated)
        {
            if (_points > 0)
            {
                _points -= SpendPointsSpeed * Time.deltaTime;

                // The overshoot is clamped to zero and the frenzy ends on its own.
                if (_points <= 0)
                {
                    _points = 0;
                    Deactivate();
                }
            }
        }
        else
        {
            if (_points < PointsLimit)
            {
                _points += RestorePointsSpeed * Time.deltaTime;

                if (_points > PointsLimit)
                {
                    _points = PointsLimit;
                }
            }
        }

        if (intPoints != (int)_points)
        {
            UpdateText();
        }
    }

    private void UpdateText()
    {
        SetButtonName(((int)_points).ToString(CultureInfo.InvariantCulture), FontType.Big, Color.white, StringScale);
    }



    #region Button handler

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

        Container infoContainer = ObjectPool.Get(towerInfoPrefab.gameObject);
        infoContainer.WakeUp();
        _towerInfo = infoContainer.myGameObject.GetComponent<MenuTowerInfo>();
        // Picks the device-specific panel position, then shifts it left by the screen width delta
        // scaled by the GUI camera's ortho size scale.
        infoContainer.myTransform.position = ((Main.IsIphoneVersion ? _towerInfo.IPhonePosition : _towerInfo.IPadPosition)) - Vector2.right * Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
        _towerInfo.showDescriptions(13026);
    }

    public void OnTouchUp()
    {
        myGUI.ShowMenu("MenuBuildTurret");

        if (_towerInfo != null)
        {
            _towerInfo.ReturnToPool();
            _towerInfo = null;
        }

        // Toggling happens after the info panel is returned; OnTouchCancel restores the menu
        // without toggling.
        Action();
    }

    #endregion
}
