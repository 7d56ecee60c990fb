/*
 * Runs planet purchases, donations, gate restoration and offerwall unlocks, and stores unlocked
 * planets as PlayerPrefs flags that the query methods read. Awake sets the singleton, chooses a
 * purchase wrapper from the build's publish version, and schedules a delayed offer status check
 * when an offerwall exists. Each flow subscribes its handlers to the wrapper's or offerwall's
 * events just before starting the request. Each handler first removes both the success and failure
 * handlers, so later events do not reach a finished flow. A myGUI.BlockInterface call is matched
 * by an unblock, either directly or from an alert's button callback, and results go out through
 * the static events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour
{

#region Events

	/// <summary>
	/// Raised when a planet purchase is refused (no connection, payments unavailable) or the
	/// wrapper reports failure; an early return for a missing wrapper or a purchase already running
	/// raises nothing.
	/// </summary>
	public static event Action PurchasePlanetRejected;
	public static event Action PurchasePlanetSucceeded;

	/// <summary>
	/// Raised only by the planet offer flow; the gate restoration offer handlers do not raise
	/// these.
	/// </summary>
	public static event Action OfferFailed;
	public static event Action OfferSucceeded;

#endregion

	/// <summary>
	/// Set in Awake, so the most recently awakened component wins.
	/// </summary>
	public static PurchaseManager Instance { get; private set; }
	private static SponsorPayOfferwall _offerwall;
	/// <summary>
	/// Null until Awake runs; most static methods return early or return a default when it is null.
	/// </summary>
	private static PurchaseWrapper _purchaseWrapper;
	/// <summary>
	/// Written by PurchasePlanet just before it starts the payment.
	/// </summary>
	private static StoreProducts _currentPurchaseKey = StoreProducts.AllPlanets;

#region Offer

	/// <summary>
	/// Only three publish versions get an offerwall, created once on first access and then reused;
	/// every other version gets null, which callers treat as offers being unavailable.
	/// </summary>
	public static IOfferwall Offerwall
	{
		get
		{ 
			switch (BuildSettings.PublishVersion)
			{
				case BundleVersion.SdkMonetizationAmazon:    
				case BundleVersion.SdkMonetizationAmazonWithKongregate: 
				case BundleVersion.SdkMonetizationGoogleWithKongregate: 
				case BundleVersion.SdkMonetizationSamsungWithKongregate:
				case BundleVersion.VkVersion:
				case BundleVersion.SdkMonetizationAmazonWithVk:
				case BundleVersion.SdkMonetizationGoogleWithVk:
				case BundleVersion.SdkMonetizationSamsungWithVk:
					return null;
				case BundleVersion.SdkMonetizationAmazonSponsorPay:
				case BundleVersion.SdkMonetizationGoogle:                 
				case BundleVersion.SdkMonetizationSamsung:  
					if (_offerwall == null) _offerwall = new SponsorPayOfferwall();
					return _offerwall;
			}
			
			return null;
		}
	}

#endregion

	void Awake()
	{
		Instance = this;
		// Keeps the component alive across scene loads so Update keeps driving the static wrapper.
		DontDestroyOnLoad(this);

		// Only these two publish versions get SDKMonetizationGooglePlayWrapper; every other
		// version, including the other monetization builds, uses EditorPurchaseWrapper.
		switch (BuildSettings.PublishVersion)
		{
			case BundleVersion.SdkMonetizationGoogle:     
			case BundleVersion.SdkMonetizationAmazonSponsorPay:    
				_purchaseWrapper = new SDKMonetizationGooglePlayWrapper(this);
				break;
			default:
				_purchaseWrapper = new EditorPurchaseWrapper(this);
				break;
		}
		
		// Reading Offerwall here also creates the shared instance for the versions that have one.
		if (Offerwall != null)
		{
			StartCoroutine(CheckOffers());
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the check waits until time runs
	/// again; connection is read again after the wait. The handler is attached before the request
	/// so the reply is not missed.
	/// </summary>
	private IEnumerator CheckOffers()
	{
		yield return new WaitForSeconds(10f);

		if (Offerwall != null && Main.ThereIsConnection)
		{
			Offerwall.GotOfferList += OnGotOfferList;
			Offerwall.OfferRequestItemStatus();
		}
	}

	private void OnGotOfferList(object sender, OfferListEventArgs e)
	{
		// Detaches first, so the list is handled once per request.
		Offerwall.GotOfferList -= OnGotOfferList;

		foreach (string item in e.UnlockedProducts)
		{
			// Names match case-insensitively, with surrounding whitespace ignored, so "
			// gate_restoration_pack" also matches.
			if (item.ToLower().Trim() == "GATE_RESTORATION_PACK".ToLower().Trim())
			{
				// Only the presence of this key matters; it is also set by OfferRestoreSucceeded
				// and read by PurchaseGateRestoration, so the gate is granted once per device.
				if (!PlayerPrefs.HasKey("SP_gate_ulocked"))
				{
					GamePlay.GateRestorationBought();
					PlayerPrefs.SetString("SP_gate_ulocked", "hooray");
				}
			}
			else if (item.ToLower().Trim() == "BLACK_PLANET".ToLower().Trim())
			{
				PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
			}
			else if (item.ToLower().Trim() == "BROWN_PLANET".ToLower().Trim())
			{
				PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
			}
			else if (item.ToLower().Trim() == "RED_PLANET".ToLower().Trim())
			{
				PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
			}
		}
	}

#region Offer Planets

	/// <summary>
	/// Raises OfferFailed when there is no offerwall or no connection; otherwise opens the offer
	/// and shows an alert whose button starts the status check.
	/// </summary>
	public static void StartPlanetOffer(OfferwallUnlockItems item)
	{
		if (Offerwall == null)
		{
			RaiseOfferFailed();
		}
		else
		{
			if (!Main.ThereIsConnection)
			{
				RaiseOfferFailed();
				EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(11000), Strings.Get(11001), "Ok", null, null);
			}
			else
			{
				Offerwall.OfferItem(item);

				EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(5000),
					Strings.Get(5001), "Ok", null, EtceteraOfferPlanetButtonClicked);
			}
		}
	}

	/// <summary>
	/// The button label is ignored; any press subscribes first, then requests the status.
	/// </summary>
	private static void EtceteraOfferPlanetButtonClicked(string button)
	{
		Offerwall.OfferFailed += OfferPlanetFailed;
		Offerwall.OfferSucceeded += OfferPlanetSucceeded;
		Offerwall.OfferRequestItemStatus();
	}

	private static void OfferPlanetFailed(object sender, EventArgs e)
	{
		Offerwall.OfferFailed -= OfferPlanetFailed;
		Offerwall.OfferSucceeded -= OfferPlanetSucceeded;

		EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9013),
			Strings.Get(9014), "Ok", null, EtceteraManager_alertButtonClicked);
		RaiseOfferFailed();
	}

	private static void OfferPlanetSucceeded(object sender, OfferEventArgs e)
	{
		Offerwall.OfferFailed -= OfferPlanetFailed;
		Offerwall.OfferSucceeded -= OfferPlanetSucceeded;

		// Items outside these four cases unlock nothing but still raise OfferSucceeded.
		switch (e.UnlockedItem)
		{
			case OfferwallUnlockItems.GATE_RESTORATION_PACK:
				GamePlay.GateRestorationBought();
				break;
			case OfferwallUnlockItems.RED_PLANET:
				PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
				break;
			case OfferwallUnlockItems.BROWN_PLANET:
				PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
				break;
			case OfferwallUnlockItems.BLACK_PLANET:
				PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
				break;
		}

		RaiseOfferSucceeded();
	}

	/// <summary>
	/// The null check avoids invoking an event with no subscribers.
	/// </summary>
	protected static void RaiseOfferSucceeded()
	{
		if (OfferSucceeded != null)
		{
			OfferSucceeded();
		}
	}

	protected static void RaiseOfferFailed()
	{
		if (OfferFailed != null)
		{
			OfferFailed();
		}
	}

#endregion

#region Purchase

	/// <summary>
	/// Local flags are read before the wrapper, so a stored AllPlanets flag or all three planet
	/// flags answer true even before Awake has set a wrapper.
	/// </summary>
	public static bool IsAllPlanetsPurchased()
	{
		if (BuildSettings.DebugPurchased) return true;

		if (PlayerPrefs.GetInt(StoreProducts.AllPlanets.ToString(), 0) != 0)
		{
			return true;
		}

		if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString(), 0) != 0 &&
		    PlayerPrefs.GetInt(StoreProducts.BrownPlanet.ToString(), 0) != 0 &&
		    PlayerPrefs.GetInt(StoreProducts.BlackPlanet.ToString(), 0) != 0)
		{
			return true;
		}
		
		if (_purchaseWrapper == null) return false;

		if (_purchaseWrapper.CheckProductPurchased(StoreProducts.AllPlanets))
		{
			return true;
		}

		if (_purchaseWrapper.CheckProductPurchased(StoreProducts.RedPlanet) &&
			_purchaseWrapper.CheckProductPurchased(StoreProducts.BrownPlanet) &&
			_purchaseWrapper.CheckProductPurchased(StoreProducts.BlackPlanet))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Planet1Green is always free. This returns false when the wrapper is null, before any
	/// PlayerPrefs flag is read. A purchase found by the wrapper, or under the PlanetType-named
	/// key, is copied to the product key, e.g. a nonzero "Planet3Brown" sets "BrownPlanet" to 1.
	/// </summary>
	public static bool IsPlanetPurchased(PlanetType planet)
	{
		if (BuildSettings.DebugPurchased) return true;

		if (planet == PlanetType.Planet1Green) return true;

		if (_purchaseWrapper == null) return false;

		if (PurchaseManager.IsAllPlanetsPurchased()) return true;

		var planetToBuy = PlanetToStoreProduct(planet);

		if (_purchaseWrapper.CheckProductPurchased(planetToBuy))
		{
			PlayerPrefs.SetInt(planetToBuy.ToString(), 1);
			return true;
		}

		if (PlayerPrefs.GetInt(planet.ToString(), 0) != 0)
		{
			PlayerPrefs.SetInt(planetToBuy.ToString(), 1);
			return true;
		}

		if (PlayerPrefs.GetInt(planetToBuy.ToString(), 0) != 0)
		{	
			return true;
		}

		return false;
	}

	/// <summary>
	/// Maps the product back to a PlanetType so both key spellings are checked; any product other
	/// than the three planets leaves Planet1Green, whose key is then read.
	/// </summary>
	public static bool IsPlanetProductPurchased(StoreProducts planetToBuy)
	{
		if (BuildSettings.DebugPurchased) return true;

		if (_purchaseWrapper == null) return false;

		if (PurchaseManager.IsAllPlanetsPurchased()) return true;

		if (_purchaseWrapper.CheckProductPurchased(planetToBuy))
		{
			return true;
		}

		var planet = PlanetType.Planet1Green;

		switch (planetToBuy)
		{
			case StoreProducts.RedPlanet:
				planet = PlanetType.Planet2Red; 
				break;
			case StoreProducts.BrownPlanet:
				planet = PlanetType.Planet3Brown; 
				break;
			case StoreProducts.BlackPlanet:
				planet = PlanetType.Planet4Black; 
				break;
		}

		if (PlayerPrefs.GetInt(planetToBuy.ToString(), 0) != 0)
		{
			return true;
		}
		
		if (PlayerPrefs.GetInt(planet.ToString(), 0) != 0)
		{
			return true;
		}
		

		return false;
	}

	/// <summary>
	/// Planet1Green and any unlisted type fall to RedPlanet; IsPlanetPurchased returns before
	/// reaching this for Planet1Green.
	/// </summary>
	private static StoreProducts PlanetToStoreProduct(PlanetType planet)
	{
		switch (planet)
		{
			case PlanetType.Planet2Red: 
				return StoreProducts.RedPlanet; 
			case PlanetType.Planet3Brown: 
				return StoreProducts.BrownPlanet; 
			case PlanetType.Planet4Black: 
				return StoreProducts.BlackPlanet; 
			default: 
				return StoreProducts.RedPlanet; 
		}
	}

	/// <summary>
	/// Returns false the first time for a planet and records it, then true on later calls; the key
	/// is, for example, "Planet2Red_purchaseDeal".
	/// </summary>
	public static bool PurchaseDealSaw(PlanetType planet)
	{
		if (PlayerPrefs.HasKey(planet + "_purchaseDeal"))
			return true;

		PlayerPrefs.SetInt(planet + "_purchaseDeal", 1);

		return false;
	}

	/// <summary>
	/// No connection rejects without blocking the interface. Blocking happens before
	/// CanMakePayments, whose failure alert unblocks on dismissal.
	/// </summary>
	public static void PurchasePlanet(StoreProducts planetProduct)
	{
		if (_purchaseWrapper == null) return;
		if (_purchaseWrapper.AnyPurchaseInProcess) return;

		if (!Main.ThereIsConnection)
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(11000),
					Strings.Get(11001), "Ok", null, null);

			RaisePurchasePlanetRejected();
			
			return;
		}

		_currentPurchaseKey = planetProduct;

		myGUI.BlockInterface();

		if (!CanMakePayments())
		{
			RaisePurchasePlanetRejected();
			return;
		}

		MakePlanetPayment(_currentPurchaseKey);
	}
	
	/// <summary>
	/// Handlers are attached before PurchaseProduct so a callback made during the call is still
	/// received.
	/// </summary>
	private static void MakePlanetPayment(StoreProducts product)
	{
		_purchaseWrapper.PurchaseSucceeded += OnPurchasePlanetSucceeded;
		_purchaseWrapper.PurchaseFailed += OnPurchasePlanetFailed;
		_purchaseWrapper.PurchaseProduct(product);
	}

	private static void OnPurchasePlanetFailed(string error)
	{
		_purchaseWrapper.PurchaseSucceeded -= OnPurchasePlanetSucceeded;
		_purchaseWrapper.PurchaseFailed -= OnPurchasePlanetFailed;

		// When an error alert is shown, the interface stays blocked until the alert's button
		// unblocks it.
		if (_purchaseWrapper.NeedEtceteraNotifications && !string.IsNullOrEmpty(error))
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Error",
				error, "Ok", null, EtceteraManager_alertButtonClicked);    
        }
        else
        {
        	myGUI.UnblockInterface();
        }

		RaisePurchasePlanetRejected();
	}

	private static void OnPurchasePlanetSucceeded(StoreProducts product)
	{
		_purchaseWrapper.PurchaseSucceeded -= OnPurchasePlanetSucceeded;
		_purchaseWrapper.PurchaseFailed -= OnPurchasePlanetFailed;

		PlayerPrefs.SetInt(product.ToString(), 1);

		// An AllPlanets purchase also sets the three planet flags so per-planet checks pass from
		// PlayerPrefs alone.
		if (product == StoreProducts.AllPlanets)
		{
			PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
			PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
			PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
		}

		myGUI.UnblockInterface();

		RaisePurchasePlanetSucceeded();
	}

	private static void RaisePurchasePlanetRejected()
	{
		if (PurchasePlanetRejected != null)
			PurchasePlanetRejected();
	}

	private static void RaisePurchasePlanetSucceeded()
	{
		if (PurchasePlanetSucceeded != null)
			PurchasePlanetSucceeded();
	}

#endregion

#region Donate
	
	/// <summary>
	/// Only Donate0, Donate1 and Donate2 proceed; any other product returns with no feedback, and
	/// this flow raises no events.
	/// </summary>
	public static void Donate(StoreProducts product)
	{
		if (_purchaseWrapper == null) return;
		if (_purchaseWrapper.AnyPurchaseInProcess) return;

		if (!Main.ThereIsConnection)
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(11000),
					Strings.Get(11001), "Ok", null, null);

			return;
		}

		if (product == StoreProducts.Donate0 || product == StoreProducts.Donate1 || product == StoreProducts.Donate2)
		{
			myGUI.BlockInterface();

			// The wrapper is known to be non-null here, so a false result has shown the alert that
			// unblocks the interface.
			if (!CanMakePayments()) return;

			_purchaseWrapper.PurchaseFailed += DonateFailed;
			_purchaseWrapper.PurchaseSucceeded += DonateSuccessfull;
			_purchaseWrapper.PurchaseProduct(product);
		}
	}

	private static void DonateFailed(string error)
	{
		_purchaseWrapper.PurchaseFailed -= DonateFailed;
		_purchaseWrapper.PurchaseSucceeded -= DonateSuccessfull;

		if (_purchaseWrapper.NeedEtceteraNotifications && !string.IsNullOrEmpty(error))
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Error",
				error, "Ok", null, EtceteraManager_alertButtonClicked); 
        }
        else
        {
        	myGUI.UnblockInterface();
        }
	}

	private static void DonateSuccessfull(StoreProducts product)
	{
		_purchaseWrapper.PurchaseFailed -= DonateFailed;
		_purchaseWrapper.PurchaseSucceeded -= DonateSuccessfull;
		
		if (_purchaseWrapper.NeedEtceteraNotifications)
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(3106),
				Strings.Get(3107), 
				Strings.Get(27), 
				null, 
				EtceteraManager_alertButtonClicked); 
        }
        else
        {
        	myGUI.UnblockInterface();
        }
        
        // Runs whichever notification path was taken, after both handlers are detached.
        GamePlay.OnDonatePassed(product);
	}

#endregion

#region Restoration

	/// <summary>
	/// Without a connection, game time is frozen until the alert is dismissed, and execution
	/// continues into the dialog. The dialog's second button is the offer only when the gate was
	/// not unlocked through an offer, a connection exists and an offerwall exists; otherwise it is
	/// Strings.Get(9011).
	/// </summary>
	public static void PurchaseGateRestoration()
	{
		if (!Main.ThereIsConnection)
		{	
			var storedTimeScale = Time.timeScale;
			Time.timeScale = 0;

			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(11000),
							Strings.Get(11001), "Ok", null, x => { Time.timeScale = storedTimeScale; });
			
		}

		myGUI.BlockInterface();
		// Stays true while the flow is open; the handlers below reset it to false when the flow
		// ends.
		GamePlay.DontUnpauseOnUnpause = true;

		if (!PlayerPrefs.HasKey("SP_gate_ulocked") && Main.ThereIsConnection && Offerwall != null)
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9000),
					Strings.Get(9001), 
				Strings.Get(9002),
				Strings.Get(9003),
				EtceteraRestorationButtonClicked); 
		}
		else
		{
		EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9000),
			Strings.Get(9012), 
				Strings.Get(9002),
				Strings.Get(9011),
			EtceteraRestorationButtonClicked); 
		}
	}

	/// <summary>
	/// Buttons are told apart by their label text, so the three strings must differ.
	/// </summary>
	private static void EtceteraRestorationButtonClicked(string button)
	{
		if (button == Strings.Get(9011))
		{
			GamePlay.DontUnpauseOnUnpause = false;
			myGUI.UnblockInterface();
		}
		else if (button == Strings.Get(9002))
		{
			GamePlay.DontUnpauseOnUnpause = true;
			PurchaseGateRestorationViaPurchaseManager();
		}
		else if(button == Strings.Get(9003))
		{
			GamePlay.DontUnpauseOnUnpause = true;
			Offerwall.OfferItem(OfferwallUnlockItems.GATE_RESTORATION_PACK);

			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9004),
					Strings.Get(9005), "Ok", null, EtceteraOfferButtonClicked);
		}
	}

	/// <summary>
	/// The button label is ignored; handlers are attached before the status request.
	/// </summary>
	private static void EtceteraOfferButtonClicked(string button)
	{
		Offerwall.OfferFailed += OfferRestoreFailed;
		Offerwall.OfferSucceeded += OfferRestoreSucceeded;
		Offerwall.OfferRequestItemStatus();
	}

	private static void OfferRestoreSucceeded(object sender, OfferEventArgs e)
	{
		Debug.Log("1");
		GamePlay.DontUnpauseOnUnpause = false;
		// Recording the key stops OnGotOfferList from granting the gate again and hides the offer
		// choice in later dialogs.
		PlayerPrefs.SetString("SP_gate_ulocked", "yep");
		Offerwall.OfferFailed -= OfferRestoreFailed;
		Offerwall.OfferSucceeded -= OfferRestoreSucceeded;

		EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9009),
			Strings.Get(9010), "Ok", null, EtceteraManager_alertButtonClicked);
		GamePlay.GateRestorationBought();
	}

	private static void OfferRestoreFailed(object sender, EventArgs e)
	{
		
		// Reset before the try, so it holds even if detaching or showing the alert throws; any
		// such exception is swallowed.
		GamePlay.DontUnpauseOnUnpause = false;
		
		try
		{
			Offerwall.OfferFailed -= OfferRestoreFailed;
			Offerwall.OfferSucceeded -= OfferRestoreSucceeded;

			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(9013),
			Strings.Get(9014), "Ok", null, EtceteraManager_alertButtonClicked);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Each early exit undoes the pause flag and the interface block itself, since no purchase
	/// callback will follow.
	/// </summary>
	private static void PurchaseGateRestorationViaPurchaseManager()
	{
		if (_purchaseWrapper == null)
		{
			GamePlay.DontUnpauseOnUnpause = false;
			myGUI.UnblockInterface();
			return;
		}
		if (_purchaseWrapper.AnyPurchaseInProcess)
		{
			GamePlay.DontUnpauseOnUnpause = false;
			myGUI.UnblockInterface();
			return;
		}

		if (!CanMakePayments())
		{
			GamePlay.DontUnpauseOnUnpause = false;
			myGUI.UnblockInterface();
			return;
		}

		_purchaseWrapper.PurchaseFailed += PurchaseGateRestorationFailed;
		_purchaseWrapper.PurchaseSucceeded += PurchaseGateRestorationSuccessfull;
		_purchaseWrapper.PurchaseProduct(StoreProducts.GateRestoration);
	}

	private static void PurchaseGateRestorationSuccessfull(StoreProducts product)
	{
		_purchaseWrapper.PurchaseFailed -= PurchaseGateRestorationFailed;
		_purchaseWrapper.PurchaseSucceeded -= PurchaseGateRestorationSuccessfull;

		GamePlay.GateRestorationBought();
		GamePlay.DontUnpauseOnUnpause = false;

		myGUI.UnblockInterface();
	}

	private static void PurchaseGateRestorationFailed(string error)
	{
		_purchaseWrapper.PurchaseFailed -= PurchaseGateRestorationFailed;
		_purchaseWrapper.PurchaseSucceeded -= PurchaseGateRestorationSuccessfull;

		GamePlay.DontUnpauseOnUnpause = false;

		// An error alert defers the unblock to its button callback; otherwise the unblock is
		// immediate.
		if (_purchaseWrapper.NeedEtceteraNotifications && !string.IsNullOrEmpty(error))
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Error",
				error, "Ok", null, EtceteraManager_alertButtonClicked); 
        }
        else
        {
        	myGUI.UnblockInterface();
        }
	}

#endregion

#region Etcetera

	/// <summary>
	/// Shared alert callback; every button unblocks the interface.
	/// </summary>
	static void EtceteraManager_alertButtonClicked( string obj )
	{
		myGUI.UnblockInterface();
	}
#endregion

	/// <summary>
	/// Returns 0 when no wrapper exists.
	/// </summary>
	public static float GetCostForProduct(StoreProducts product)
	{
		if (_purchaseWrapper == null)
			return 0;

		return _purchaseWrapper.GetCostForProduct(product);
	}

	/// <summary>
	/// Returns false without an alert when there is no wrapper; otherwise a refusal shows an alert
	/// whose dismissal unblocks the interface, which callers that blocked first rely on.
	/// </summary>
	private static bool CanMakePayments()
	{
		if (_purchaseWrapper == null)
			return false;

		if (!_purchaseWrapper.CanMakePayments)
		{
			EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Error" , "Sorry, but you can't make payments from this device at the moment", "Ok", null, EtceteraManager_alertButtonClicked);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when there is no wrapper.
	/// </summary>
	public static bool IsAnyProductPurchased()
	{
		if (_purchaseWrapper != null)
			return _purchaseWrapper.IsAnyProductPurchased();

		return true;
	}

	void Update()
	{
		// Forwards Unity's per-frame update to the wrapper.
		if (_purchaseWrapper != null)
			_purchaseWrapper.Update();
	}

	/// <summary>
	/// Requires Awake to have set the wrapper; only planet products and AllPlanets are written as
	/// flags, and other restored products are ignored.
	/// </summary>
	public static void RestoreTransactions()
	{
		var storeProducts = _purchaseWrapper.RestoreTransactions();

		foreach (var storeProduct in storeProducts)
		{
			if (storeProduct == StoreProducts.RedPlanet || storeProduct == StoreProducts.BrownPlanet
			    || storeProduct == StoreProducts.BlackPlanet || storeProduct == StoreProducts.AllPlanets)
			{
				PlayerPrefs.SetInt(storeProduct.ToString(), 1);
			}
		}
	}

	public static void RestorePurchases(Action<string> onFail, Action onSuccess)
	{
		if (_purchaseWrapper != null)
		{
			// Both locals are declared before either lambda is assigned so each lambda can detach
			// both handlers, making either outcome one-shot.
			Action<string> onFailAction = null;
			Action onSuccessAction = null;
			onFailAction = x =>
			{
				if (onFail != null)
				{
					onFail(x);
				}

				_purchaseWrapper.TransactionRestorationFailed -= onFailAction;
				_purchaseWrapper.TransactionsRestorationSucceeded -= onSuccessAction;
			};
			onSuccessAction = () =>
			{
				if (onSuccess != null)
				{
					onSuccess();
				}

				_purchaseWrapper.TransactionRestorationFailed -= onFailAction;
				_purchaseWrapper.TransactionsRestorationSucceeded -= onSuccessAction;
			};

			_purchaseWrapper.TransactionsRestorationSucceeded += onSuccessAction;
			_purchaseWrapper.TransactionRestorationFailed += onFailAction;
			_purchaseWrapper.RestorePurchases();
		}
	}
}
