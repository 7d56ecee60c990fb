/*
 * Sets up the main menu. Wake-up restores normal time scale unless GamePlay forbids it, places the
 * game logo, adds a purchase robot hand only while some planet is unpurchased, and fades the
 * background once the frame ends. Showing and hiding play the logo's move-in and move-out
 * animations, drive the hand and, when a blinker list exists, start or stop logo blinking. Each
 * frame it also consumes a stored purchase flag and handles the Menu key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuMain : MainSceneSlidingMenu
{
    [SerializeField]
    private GameObject _purchaseRobotHandPrefab;

    [SerializeField]
    private GameObject _bunnyHandPrefab;

    [SerializeField]
    private GameObject _gameLogoPrefab;
    private Container _gameLogo;

    private Container _purchaseRobotHand;

    private Container _bunnyHand;

    private bool _show;

    private List<IBlinkable> _gameLogoBlinkers;

    [SerializeField]
    private float _logoBlinkDuration = 1f;
    [SerializeField]
    private float _logoBlinkInterval = 5f;

    [SerializeField]
    private float _bunnyShowDelay = 2f;

    public override void WakeUp_DontCallMeManually()
    {
        if (!GamePlay.DontUnpauseOnUnpause)
            Time.timeScale = 1f;

        // Time scale is restored before the base wake-up runs.
        base.WakeUp_DontCallMeManually();



        if (_gameLogoPrefab != null)
        {
            _gameLogo = ObjectPool.Get(_gameLogoPrefab);
            _gameLogo.WakeUp(myTransform, new Vector3(512, 0, 0));
        }

        if (!PurchaseManager.IsAllPlanetsPurchased())
        {
            // The hand exists only while some planet is unpurchased, so every later use of it is
            // null-checked.
            _purchaseRobotHand = ObjectPool.Get(_purchaseRobotHandPrefab);
            _purchaseRobotHand.WakeUp(myTransform, Vector3.zero);
        }

        StartCoroutine(BackgroundFadeCoroutine());
        
    }

    private IEnumerator BackgroundFadeCoroutine()
    {
        // After the frame ends, the fade is first set to 1 with a second argument of 0 and then to
        // 0.7.
        yield return new WaitForEndOfFrame();
        myGUI.FadeBackground(1f, 0f);
        myGUI.FadeBackground(0.7f);
    }

    protected override void PostWakeUp()
    {
        CameraGame.resetInMenu();
    }

    protected override void OnMenuShow()
    {
        _show = true;

        if (_gameLogoBlinkers != null)
        {
            // Logo blinking starts after a 2 second delay.
            StartCoroutine(LogoBlinkCoroutine(2f));
        }

        // This needs the logo, which exists only when _gameLogoPrefab is assigned and has an
        // Animation child.
        _gameLogo.myGameObject.GetComponentInChildren<Animation>().Play("GameLogoMoveIn");

        if (_purchaseRobotHand != null)
        {
            _purchaseRobotHand.myGameObject.GetComponent<RobotHand>().Show();
        }

        base.OnMenuShow();
    }

    protected override void OnMenuHide()
    {
        _show = false;

        if (_gameLogoBlinkers != null)
        {
            foreach (IBlinkable item in _gameLogoBlinkers)
            {
                item.Blinker.StopBlink(0f);
            }
        }

        _gameLogo.myGameObject.GetComponentInChildren<Animation>().Play("GameLogoMoveOut");

        if (_purchaseRobotHand != null)
        {
            _purchaseRobotHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
        base.OnMenuHide();
    }

    private IEnumerator LogoBlinkCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (_gameLogoBlinkers != null)
        {
            foreach (IBlinkable item in _gameLogoBlinkers)
            {
                item.Blinker.Blink(0f);
            }
        }
    }

    public override void Command(System.Collections.Hashtable args)
    {
    }

    private void Update()
    {
        // A stored BuyPlanet value of 1 is handled once: it is reset to 0, the purchase hand is
        // hidden and the purchase menu repainted.
        if (PlayerPrefs.GetInt(Const.BuyPlanet) == 1)
        {
            PlayerPrefs.SetInt(Const.BuyPlanet, 0);
            if (_purchaseRobotHand != null)
            {
                _purchaseRobotHand.myGameObject.GetComponent<RobotHand>().Hide();
            }
            MenuPurchase.Repaint();
        }

        if (myGUI.IsActiveMenu("MenuMain"))
        {
            // Escape is ignored on the main menu; the early return also skips the Menu key check
            // for that frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.Menu))
            {
                myGUI.HideMenu("MenuMain");
                myGUI.ShowMenu("OptionsMain");
            }
        }
    }
}
