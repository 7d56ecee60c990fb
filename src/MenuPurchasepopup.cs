/*
 * A popup that offers one planet product, with a store purchase button, a free offerwall button, a
 * back button and an image of the chosen product. Its children come from the object pool under
 * Container on each wake and go back on hibernate, together with every event subscription.
 * Purchases and offers share _unlockInProcess so only one request runs at a time. Each request
 * subscribes to the PurchaseManager result events and removes both handlers on whichever answer
 * arrives. A success returns to MenuPurchase, and so do the back button and the Escape key.
 */
using System;
using UnityEngine;

public class MenuPurchasePopup : MenuBase
{
    #region Variables

    /// <summary>
    /// Parent transform for every child the popup creates, and CreateChildElement wakes each prefab
    /// under it.
    /// </summary>
    public Transform Container;
    public TriggerButton PurchaseButtonPrefab;
    public TriggerButton FreeButtonPrefab;
    public TriggerButton BackButtonPrefab;

    #endregion

    #region IN: Variables
    /// <summary>
    /// Uniform scale applied to the popup's own transform after each image refresh, where 1 keeps
    /// the native size.
    /// </summary>
    public float Scale = 1f;
    #endregion

    #region Log: Variables
    /// <summary>
    /// Images for AllPlanets, RedPlanet, BrownPlanet and BlackPlanet in that order, as chosen in
    /// ShowPlanetImage.
    /// </summary>
    public ImageBase Planet01ImagePrefab;
    public ImageBase Planet02ImagePrefab;
    public ImageBase Planet03ImagePrefab;
    public ImageBase Planet04ImagePrefab;

    private Container _purchaseButton;
    private Container _freeButton;
    private Container _backButton;
    private Container _planetImage;
    #endregion

    #region GP: Variables

    /// <summary>
    /// Set from the start of a purchase or offer while its answer is awaited, and both button
    /// handlers return early while it is true. A purchase answer, a failed offer, each wake and a
    /// newly created free button all clear it.
    /// </summary>
    private bool _unlockInProcess;

    #endregion

    #region Log: Properties

    private StoreProducts _planetType;

    /// <summary>
    /// Setting a different product while the popup is active swaps the image at once. While
    /// inactive, the value waits for the next PostWakeUp to be shown, and setting the same value
    /// does nothing.
    /// </summary>
    public StoreProducts PlanetType
    {
        get { return _planetType; }
        set
        {
            if (value != _planetType)
            {
                _planetType = value;

                if (IsActive)
                {
                    DestroyChildElement(_planetImage); // destroy previous planet image
                    ShowPlanetImage();
                }
            }
        }
    }
    #endregion

    #region Log: Private
    /// <summary>
    /// Creates the image for the current product and logs that it was shown, tagged with the screen
    /// the purchase menu was opened from, and a product outside the four known ones gets no image.
    /// It then removes the free button for AllPlanets, since that product cannot be unlocked by
    /// offer, adds it back for a single planet, and rescales.
    /// </summary>
    private void ShowPlanetImage()
    {
        if (_planetType == StoreProducts.AllPlanets)
        {
            _planetImage = CreateChildElement(Planet01ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.AllPlanetsShown, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
        }
        else if (_planetType == StoreProducts.RedPlanet)
        {
            _planetImage = CreateChildElement(Planet02ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.RedPlanetShown, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
        }
        else if (_planetType == StoreProducts.BrownPlanet)
        {
            _planetImage = CreateChildElement(Planet03ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.BrownPlanetShown, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
        }
        else if (_planetType == StoreProducts.BlackPlanet)
        {
            _planetImage = CreateChildElement(Planet04ImagePrefab.gameObject);
            GlobalStats.Log(FlurryEvents.BlackPlanetShown, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
        }

        if (_planetType == StoreProducts.AllPlanets)
        {
            if (_freeButton != null)
            {
                // The trigger handler is removed before pooling so a reused button instance does
                // not call back into this popup.
                _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnFreeButtonTrigger;
                DestroyChildElement(_freeButton);
                _freeButton = null;
            }
        }
        else
        {
            if (_freeButton == null)
            {
                _freeButton = CreateChildElement(FreeButtonPrefab.gameObject);
                _freeButton.Button.State = ButtonState.Up;

                _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnFreeButtonTrigger;
                _unlockInProcess = false;
            }
        }

        // Const.ScaleChildren is called with a factor of 1 before the popup's local scale is set
        // to Scale on all three axes, so for example a Scale of 0.8 gives a localScale of (0.8,
        // 0.8, 0.8).
        Const.ScaleChildren(1f, myTransform, myTransform);
        myTransform.localScale = Vector3.one * Scale;
    }
    #endregion

    /// <summary>
    /// Runs on each wake. It creates all three buttons with the free button unlocked and no request
    /// pending, then hooks their triggers, then builds the image, which may remove the free button
    /// again for AllPlanets.
    /// </summary>
    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        _purchaseButton = CreateChildElement(PurchaseButtonPrefab.gameObject);
        _freeButton = CreateChildElement(FreeButtonPrefab.gameObject);
        _freeButton.Button.State = ButtonState.Up;
        _unlockInProcess = false;
        _backButton = CreateChildElement(BackButtonPrefab.gameObject);

        _purchaseButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnPurchaseButtonTrigger;
        _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnFreeButtonTrigger;
        _backButton.myGameObject.GetComponent<TriggerButton>().Trigger += OnBackButtonTrigger;

        ShowPlanetImage();
    }

    private void OnPurchaseButtonTrigger(object sender, EventArgs e)
    {
        // Stops a second tap from starting another purchase while one is pending.
        if (_unlockInProcess)
        {
            return;
        }

        // The free button is locked so an offer cannot start while the store purchase is pending.
        if (_freeButton != null)
        {
            _freeButton.Button.State = ButtonState.Locked;
        }
        _unlockInProcess = true;

        // The result handlers are attached before PurchasePlanet is called, so an answer raised
        // during that call is still received.
        PurchaseManager.PurchasePlanetSucceeded += OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected += OnPurchaseRejected;

        switch (_planetType)
        {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetTry2Buy, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
        }

        PurchaseManager.PurchasePlanet(_planetType);
    }

    /// <summary>
    /// Removes both result handlers, unlocks the free button and clears the pending flag, logs the
    /// purchase per product, and then returns to MenuPurchase.
    /// </summary>
    private void OnPurchaseCompleted()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;

        if (_freeButton != null)
        {
            _freeButton.Button.State = ButtonState.Up;
        }
        _unlockInProcess = false;

        switch (_planetType)
        {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetPurchased, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
        }

        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }

    /// <summary>
    /// A rejected purchase only undoes the lock state and leaves the popup open, so the player can
    /// try again.
    /// </summary>
    private void OnPurchaseRejected()
    {
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;

        if (_freeButton != null)
        {
            _freeButton.Button.State = ButtonState.Up;
        }
        _unlockInProcess = false;
    }

    private void OnFreeButtonTrigger(object sender, EventArgs e)
    {
        // we cannot unlock all planets by offerwall spending
        if (_planetType == StoreProducts.AllPlanets)
        {
            return;
        }

        if (_unlockInProcess)
        {
            return;
        }

        // The flag is set before the offer starts. Each planet has its own offerwall item, and the
        // result handlers are attached before StartPlanetOffer is called.
        _unlockInProcess = true;

        switch (_planetType)
        {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                // doesn't support here
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.RED_PLANET);
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BROWN_PLANET);
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetTry2Offer, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                PurchaseManager.OfferSucceeded += OnFreeUnlockCompleted;
                PurchaseManager.OfferFailed += OnFreeUnlockRejected;
                PurchaseManager.StartPlanetOffer(OfferwallUnlockItems.BLACK_PLANET);
                break;
        }
    }

    /// <summary>
    /// Removes both offer handlers, logs the success per product tagged with the opening screen,
    /// and closes the popup back to MenuPurchase.
    /// </summary>
    private void OnFreeUnlockCompleted()
    {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;

        switch (_planetType)
        {
            case StoreProducts.AllPlanets:
                GlobalStats.Log(FlurryEvents.AllPlanetsOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.RedPlanet:
                GlobalStats.Log(FlurryEvents.RedPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BrownPlanet:
                GlobalStats.Log(FlurryEvents.BrownPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
            case StoreProducts.BlackPlanet:
                GlobalStats.Log(FlurryEvents.BlackPlanetOfferSucceeded, "placeToShow", MenuPurchase.CurrentPreceeder.ToString());
                break;
        }

        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }

    /// <summary>
    /// On failure the handlers are removed and the offer can be tried again.
    /// </summary>
    private void OnFreeUnlockRejected()
    {
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;
        _unlockInProcess = false;
    }

    private void OnBackButtonTrigger(object sender, EventArgs e)
    {
        BackToMenu();
    }

    /// <summary>
    /// Static because it only uses the shared myGUI, and both the back button and Escape go through
    /// it.
    /// </summary>
    private static void BackToMenu()
    {
        myGUI.HideMenu("MenuPurchasePopup");
        myGUI.ShowMenu("MenuPurchase");
    }

    /// <summary>
    /// The free button is checked for null because ShowPlanetImage may have removed it.
    /// </summary>
    protected override void PostHibernate()
    {
        _purchaseButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnPurchaseButtonTrigger;
        if (_freeButton != null)
        {
            _freeButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnFreeButtonTrigger;
        }
        _backButton.myGameObject.GetComponent<TriggerButton>().Trigger -= OnBackButtonTrigger;
        // A purchase or offer still pending no longer answers to the closed popup.
        PurchaseManager.PurchasePlanetSucceeded -= OnPurchaseCompleted;
        PurchaseManager.PurchasePlanetRejected -= OnPurchaseRejected;
        PurchaseManager.OfferSucceeded -= OnFreeUnlockCompleted;
        PurchaseManager.OfferFailed -= OnFreeUnlockRejected;

        // DestroyChildElement ignores null, so a missing free button or image causes no error. The
        // fields are cleared afterwards so the next wake starts from nothing.
        DestroyChildElement(_purchaseButton);
        DestroyChildElement(_freeButton);
        DestroyChildElement(_backButton);
        DestroyChildElement(_planetImage);
        _purchaseButton = null;
        _freeButton = null;
        _backButton = null;
        _planetImage = null;

        base.PostHibernate();
    }


    #region Private

    /// <summary>
    /// Takes an instance from the pool and wakes it under Container at the prefab's own position,
    /// so each child's layout comes from its prefab.
    /// </summary>
    private Container CreateChildElement(GameObject prefab)
    {
        var container = ObjectPool.Get(prefab);
        container.WakeUp(this.Container, prefab.transform.position);

        return container;
    }

    private void DestroyChildElement(Container container)
    {
        if (container != null)
        {
            container.ReturnToPool();
        }
    }
    #endregion

    public override void Command(System.Collections.Hashtable args)
    {
    }

    #region Unity methods

    /// <summary>
    /// Escape, which Unity also reports for the Android back key, closes the popup on any frame
    /// this component updates.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMenu();
        }
    }

    #endregion
}
