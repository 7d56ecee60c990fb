/*
 * Shows a level-intro banner and plays a voice line when the menu wakes. The banner block comes
 * from the pool and starts at x = -ScreenWidth - 150. The menu then waits for the
 * initial-rotation-finished event. When that event fires, the banner tweens to x = ScreenWidth +
 * 1050 in half a second, and the tween's completion hides the menu. Hiding the menu does several
 * things: it restores time scale unless told not to, re-enables buttons and marks the level
 * loaded. It also raises the rotation and text-box events itself, then pools the banner.
 */
using UnityEngine;
using System.Collections;

public class LevelInfoMenu: MenuBase
{
    /// <summary>
    /// Static, so it stays true after this menu hides until other code resets it.
    /// </summary>
    public static bool IsLevelLoaded = false;
    public GameObject LoadedLevelBlock;
    Container _loadedLevelBlock;
    
    /// <summary>
    /// Shared height for the banner's start point and its tween target, so it slides horizontally.
    /// </summary>
    public float YPosition = Const.ScreenHeight / 2 + 120;

    protected override void PostWakeUp()
    {
        EventManager.onInitialRotationFinished += MoveAndDestroyTextBox;

        if (LoadedLevelBlock != null)
        {
            _loadedLevelBlock = ObjectPool.Get(LoadedLevelBlock);
            _loadedLevelBlock.WakeUp(new Vector3(-Const.ScreenWidth - 150, YPosition, 0));
            // The first button is woken only when a banner prefab is assigned.
            buttons[0].WakeUp(myTransform);
        }

        if (GamePlay.PlanetType!=PlanetType.Planet4Black)
        {
            SoundManager.instance.speech.Play(SoundTrack.GameState_MissionBegin);
        }
        else
        {
            SoundManager.instance.speech.Play(SoundTrack.GameState_FinalMission);
        }
    }

    private void MoveAndDestroyTextBox()
    {
        if (_loadedLevelBlock == null) return;

        float ViewDuration = 0.5f;

        // "ignoretimescale" keeps the slide moving even when Time.timeScale is 0 during the intro.
        iTween.MoveTo(_loadedLevelBlock.myGameObject,
            iTween.Hash("position",
                new Vector3(Const.ScreenWidth + 1050, YPosition), "time", ViewDuration,
                "easetype", "easeInQuad", "oncomplete", "DestroyTextBox", "oncompletetarget", this.gameObject, "ignoretimescale", true));
    }

    private void DestroyTextBox()
    {
        Hide();
    }

    protected override void processFocusLoss()
    {
        // Losing focus raises the rotation-finished event directly, so the banner flies off as if
        // the camera rotation had ended.
        if (EventManager.onInitialRotationFinished != null) EventManager.onInitialRotationFinished();
    }

    protected override void OnMenuShow()
    {
        ButtonBase.AreButtonsDisabled = true;
    }

    protected override void OnMenuHide()
    {
        if (!GamePlay.DontUnpauseOnUnpause)
            Time.timeScale = 1;
        IsLevelLoaded = true;
        ButtonBase.AreButtonsDisabled = false;
        CameraGame.StopRotation();

        // The banner is put away, not flown off again: this menu stops listening before the event.
        EventManager.onInitialRotationFinished -= MoveAndDestroyTextBox;
        if (EventManager.onInitialRotationFinished != null) EventManager.onInitialRotationFinished();
        if (EventManager.onDestroyLoadedLevelTextBox != null) EventManager.onDestroyLoadedLevelTextBox();
        // The banner may already be null when no prefab was assigned.
        if (_loadedLevelBlock != null)
        {
            _loadedLevelBlock.ReturnToPool();
            _loadedLevelBlock = null;
        }
    }

    public override void Command(Hashtable args)
    {

    }
	
}
