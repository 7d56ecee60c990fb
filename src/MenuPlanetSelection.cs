/*
 * Planet selection menu that holds the static Instance while it is enabled. After wake up it
 * spawns an optional stars robot hand and, outside payment-disabled builds, a purchase stars hand.
 * It shows or hides the stars hand together with the menu. Every frame it pins the camera to the
 * default menu position and field of view, and Escape returns to the main menu.
 */
using System.Linq;
using System.Collections;
using UnityEngine;

public class MenuPlanetSelection : MainSceneSlidingMenu
{
    public static MenuPlanetSelection Instance;

    [SerializeField] 
    private GameObject _starsHandPrefab;

    [SerializeField]
    private GameObject _purchaseStarsHandPrefab;

    private Container _starsHand;
    private Container _purchaseStarsHand;

    private Blinker _skillsButtonBlinker;

    void OnEnable()
    {
        // Cleared again in OnDisable, so Instance is null whenever no enabled planet menu exists.
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    protected override void OnMenuShow() 
    {
        base.OnMenuShow();
        IsActive = true;

        if (_starsHand != null)
        {
            _starsHand.myGameObject.GetComponent<RobotHand>().Show();
        }

        if (_skillsButtonBlinker == null)
        {
            // Cached on the first show: the blinker of the bottom slider's second button, index 1.
            _skillsButtonBlinker = BottomSlider.Buttons.ToList()[1].myGameObject.GetComponent<BlinkingButton>().Blinker;
        }

        // Stopped first so a blink from an earlier show ends when there are no spare skill points
        // or every skill is maxed.
        _skillsButtonBlinker.StopBlink();
        if (SkillManager.SkillPoints > 0 && !SkillManager.AreAllSkillsMaxed())
        {
            _skillsButtonBlinker.Blink();
        }
    }

    protected override void OnMenuHide()
    {
        base.OnMenuHide();
        IsActive = false;

        if (_starsHand != null)
        {
            _starsHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
    }

    protected override void PostWakeUp() 
    {
        if (_starsHandPrefab != null)
        {
            _starsHand = ObjectPool.Get(_starsHandPrefab);
            _starsHand.WakeUp(myTransform, Vector3.zero);
        }

        if (_purchaseStarsHandPrefab != null && BuildSettings.Monetization != MonetizationState.PaymentDisabled)
        {
            _purchaseStarsHand = ObjectPool.Get(_purchaseStarsHandPrefab);
            _purchaseStarsHand.WakeUp(myTransform, Vector3.zero);
        }
    }

    public override void Command(Hashtable args)
    {
    }

    public override void ProcessTouch(Vector2 pos, TouchPhase phase) 
    {
    }

    void Update()
    {
        // Reset every frame, overriding any other camera move while this component updates.
        CameraGame.Get().transform.position = CameraGame.DefaultMenuPosition;
        CameraGame.Get().fieldOfView = CameraGame.DefaultMenuFoV;

        if (myGUI.IsActiveMenu("MenuPlanets") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuPlanets");
            myGUI.ShowMenu("MenuMain");
        }
    }
}
