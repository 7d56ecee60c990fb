/*
 * Purchase menu that takes its controls from pooled prefabs when shown and returns them when
 * hidden. CreateControls places one status container per PlanetStatusObject. It then adds back and
 * unlock-all buttons, or on App Store builds the iOS restore, back and unlock-all buttons, then
 * the header, and rescales when Scale is not 1. The static _instance lets Repaint rebuild the
 * controls while the menu is shown, and Update rebuilds them when the BuyPlanet flag is set.
 * Escape goes back to the menu recorded in CurrentPreceeder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Application = UnityEngine.Application;

/// <summary>
/// Inspector pairing of a planet status prefab with its local position inside the menu.
/// </summary>
[Serializable]
public class PlanetStatusObject
{
    public GameObject PlanetStatusPrefab;
    public Vector3 Position;
}

public sealed class MenuPurchase : MenuBase 
{
    /// <summary>
    /// Which menu opened the purchase menu; it decides where BackToPreviousMenu leads.
    /// </summary>
    public enum Preceeder
    {
        MainMenu,
        MenuMissionSelectionOnFirstSeen,
        MenuMissionSelectionOnTryPlay
    }

    public static Preceeder CurrentPreceeder;
    /// <summary>
    /// Set on show and cleared on hide, so Repaint does nothing while the menu is closed.
    /// </summary>
    private static MenuPurchase _instance;
 
    public GameObject HeaderTextPrefab;
    public GameObject BackButtonPrefab;
    public GameObject UnlockAllButtonPrefab;
    
    public GameObject BackButtonPrefabIos;
    public GameObject UnlockAllButtonPrefabIos;
    public GameObject RestorePurchasesButtonPrefabIos;

    public List<PlanetStatusObject> PlanetStatuses;

    public Vector3 HeaderPosition = Vector3.zero;
    public Vector2 HeaderBackgroundSize = Vector2.zero;
    public Vector3 BackButtonPosition = Vector3.zero;
    public Vector2 UnlockAllButtonPosition = Vector2.zero;

    public Vector2 BackButtonPositionIos = Vector2.zero;
    public Vector2 UnlockAllButtonPositionIos = Vector2.zero;
    public Vector2 RestorePurchasesButtonPositionIos = Vector2.zero;

    public float Scale = 1f;

    private Container _headerText;
    private Container _backButton;
    private Container _unlockAllButton;
    private Container _restorePurchasesButton;
    private List<Container> _planetStatuses;

    /// <summary>
    /// Hibernates first so the old pooled containers go back before new ones are taken; without
    /// that, each repaint would leave the previous controls in place.
    /// </summary>
    public static void Repaint() {
        if (_instance != null) {
            _instance.HibernateControls();
            _instance.CreateControls();
        }
    }

    protected override void OnMenuShow() 
    {
        base.WakeUp_DontCallMeManually();
        myGUI.FadeBackground(0.8f, 0.8f);
        // Assigned before CreateControls, so a Repaint triggered later rebuilds this menu.
        _instance = this;
        CreateControls();
    }

    private void CreateControls()
    {
	    // A new list on every build; HibernateControls returns its entries and drops it.
	    _planetStatuses = new List<Container>();
       
	    foreach (PlanetStatusObject planetStatus in PlanetStatuses) 
	    {
            Container planetStatusContainer = ObjectPool.Get(planetStatus.PlanetStatusPrefab);

           // On screens 480 pixels wide or less, the stored position is moved 100 left only for
           // this WakeUp and restored below. Because PlanetStatusObject is a class, a skipped
           // restore would shift the saved value on every rebuild. Example: x 200 is placed at 100
           // and stored again as 200.
           if (Screen.width <= 480)
            {
                planetStatus.Position.x -= 100f;
            }

            planetStatusContainer.WakeUp(myTransform, planetStatus.Position);

	        _planetStatuses.Add(planetStatusContainer);

           if (Screen.width <= 480)
           {
               planetStatus.Position.x += 100f;

           }

	    }
         

        if (BuildSettings.PublishVersion != BundleVersion.AppStore)
        {
            _backButton = ObjectPool.Get(BackButtonPrefab);

            if (Screen.width <= 480)
            {
                // Same temporary shift as for the statuses: 100 for the back button here, 90 for
                // unlock-all below.
                BackButtonPosition.x -= 100f;
            }

            _backButton.WakeUp(myTransform, BackButtonPosition);

            if (Screen.width <= 480)
            {
                BackButtonPosition.x += 100f;
            
            }

            _unlockAllButton = ObjectPool.Get(UnlockAllButtonPrefab);
             

            if (Screen.width <= 480)
            {
                UnlockAllButtonPosition.x -= 90f;
            }
            _unlockAllButton.WakeUp(myTransform, UnlockAllButtonPosition);

            if (Screen.width <= 480)
            {
                UnlockAllButtonPosition.x += 90f;

            }

        }
        else
        {
           // App Store builds use the iOS prefabs and positions with no small-screen shift, plus a
           // restore purchases button.
           _restorePurchasesButton = ObjectPool.Get(RestorePurchasesButtonPrefabIos);
            _restorePurchasesButton.WakeUp(myTransform, RestorePurchasesButtonPositionIos);
             
            _backButton = ObjectPool.Get(BackButtonPrefabIos);
            _backButton.WakeUp(myTransform, BackButtonPositionIos);

            _unlockAllButton = ObjectPool.Get(UnlockAllButtonPrefabIos);
            _unlockAllButton.WakeUp(myTransform, UnlockAllButtonPositionIos);
        }

        _headerText = ObjectPool.Get(HeaderTextPrefab);
        _headerText.WakeUp(myTransform, HeaderPosition);

        // With Scale 0.8 the root's localScale becomes (0.8, 0.8, 0.8) after Const.ScaleChildren
        // runs with factor 1; Scale 1 leaves both untouched.
        if (Scale != 1f)
        {
            Const.ScaleChildren(1f, myTransform, myTransform);
            myTransform.localScale = Vector3.one*Scale;
        }
    }

    /// <summary>
    /// Controls are returned before _instance is cleared and the base hide runs.
    /// </summary>
    protected override void OnMenuHide() 
    {
        HibernateControls();
        _instance = null;
        base.OnMenuHide();
    }

    /// <summary>
    /// Every field is checked and then nulled, so a second call, or a call before any
    /// CreateControls, finds nothing to return.
    /// </summary>
    private void HibernateControls()
    {
	    if (_planetStatuses != null) {
	        foreach (var planetStatus in _planetStatuses) {
	            if (planetStatus != null) {
	                planetStatus.ReturnToPool();
	            }
	        }
	        _planetStatuses.Clear();
	        _planetStatuses = null;
	    }

        if (_headerText != null)
        {
            _headerText.ReturnToPool();
            _headerText = null;
        }

        if (_backButton != null)
        {
            _backButton.ReturnToPool();
            _backButton = null;
        }

        if (_unlockAllButton != null)
        {
            _unlockAllButton.ReturnToPool();
            _unlockAllButton = null;
        }

        if (_restorePurchasesButton != null)
        {
            _restorePurchasesButton.ReturnToPool();
            _restorePurchasesButton = null;
        }
    }

    /// <summary>
    /// Hides this menu, then shows the main menu, or fades the background and shows the missions
    /// menu for either mission-selection preceeder; any other value only hides.
    /// </summary>
    private static void BackToPreviousMenu()
    {
        myGUI.HideMenu("MenuPurchase");
        switch (CurrentPreceeder)
        {
            case Preceeder.MainMenu:
                myGUI.ShowMenu("MenuMain");
                break;

            case Preceeder.MenuMissionSelectionOnFirstSeen:
            case Preceeder.MenuMissionSelectionOnTryPlay:
                myGUI.FadeBackground(0f, 0.8f);
                myGUI.ShowMenu("MenuMissions");
                break;

            default:
                break;
        }
    }

    private void Update()
    { 
        // The flag is reset before the rebuild so one purchase triggers one rebuild; Repaint then
        // hibernates again, which finds nothing left, and creates the controls only if _instance
        // is set.
        if (PlayerPrefs.GetInt(Const.BuyPlanet) == 1)  
        {
            PlayerPrefs.SetInt(Const.BuyPlanet, 0);
            HibernateControls();
            Repaint();
        }

        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            BackToPreviousMenu();
        }
    }

    public override void Command(Hashtable args) 
    {
    }
}
