/*
 * Turns the plugin's asynchronous purchase callbacks into a single success or failure event.
 * PurchaseProduct arms catching and starts the purchase. The first callback after that opens a
 * 3-second window, during which OK or ALREADY_OWNED marks the product as bought. Update raises the
 * result once the window has passed and then resets the state.
 */
using System;
using UnityEngine;
using SA.Android.SDK.Monetization;

public abstract class SDKMonetizationWrapper : PurchaseWrapper
{
	protected bool _catching = false;
	protected bool _catchInitialized = false;
	protected bool _productPurchased = false;
	private float _catchStartRealtime = 0f;
	private bool _firstEventArrived = false;
	protected StoreProducts _productToPurchase = StoreProducts.Unknown;
	private bool _canceled = false;
	
	private bool _timeDummy = false;	// Плейсхолдер для перехода по ссылке в InApp покупках, чтоб нормально обрабатывались результаты

	public SDKMonetizationWrapper(MonoBehaviour parent) : base(parent)
	{
		MonetizationListener.PurchaseReceived += PurchaseReceived;
		MonetizationListener.LogReceived += LogReceived;
	}

	public abstract void ConcretePurchaseProduct(StoreProducts product);

	public override bool NeedEtceteraNotifications
	{
		get { return true; }
	}

	protected override void RestorePrices()
	{
	}

	protected override void ConcreteRestorePurchases()
	{
	}
	
	
	private void LogReceived(object sender, LogEventArgs e)
	{
	}

	private void PurchaseReceived(object sender, PurchaseEventArgs e)
	{
		if (_catching == false)
			return;

		// Only the first callback opens the window; later callbacks only update the flags.
		if (_catchInitialized == false)
		{
			_catchStartRealtime = Time.realtimeSinceStartup;
			_catchInitialized = true;
			_timeDummy = false;
		}

		switch (e.Code)
		{
			case PaymentState.OK:
			case PaymentState.ALREADY_OWNED:
				_productPurchased = true;
				break;
			case PaymentState.USER_CANCELED:
				// A cancel sets this flag, but the result depends only on _productPurchased. The
				// purchase therefore ends as a failure unless a purchase code also arrived.
				_canceled = true;
				break;
		}
	}

	public override void Update()
	{
		if (_catchInitialized == false)
			return;

		// Example: if the first callback comes at 10.0 s of real time, the result is raised on the
		// first Update after 13.0 s.
		if (Time.realtimeSinceStartup - _catchStartRealtime > 3.0f)
		{
			if (_productPurchased && _productToPurchase != StoreProducts.Unknown)
			{
				RaisePurchaseSucceededEvent(_productToPurchase);
			}
			else
			{
				RaisePurchaseFailedEvent("Something goes wrong...");
			}
			// Resetting here returns the wrapper to idle. If no callback arrives, the window never
			// opens and no result is raised.
			AnyPurchaseInProcess = false;
			_productToPurchase = StoreProducts.Unknown;
			_catching = false;
			_catchInitialized = false;
			_productPurchased = false;
			_timeDummy = false;
		}
	}

	public override void PurchaseProduct(StoreProducts product)
	{
		_catching = true;
		_catchInitialized = false;
		_productPurchased = false;
			
		_productToPurchase = product;
		
		AnyPurchaseInProcess = true;
		
		ConcretePurchaseProduct(product);
		
		_timeDummy = true;
	}

	public override bool CheckProductPurchased(StoreProducts product)
	{
		string productId = ProductIdentifiers[product].ToLower().Trim();
		
		// Local checks come first. The online metadata check runs only when Main reports a
		// connection.
		bool checkResult = MonetizationPlugin.CheckTransaction(productId) ||
		                   MonetizationPlugin.CheckTransactionLocallyByMetaInfo(productId);
		
		if (checkResult)
		{
			return true;
		}

		if (Main.ThereIsConnection)
		{
			return MonetizationPlugin.CheckTransactionByMetaInfo(productId);
		}

		return false;
	}
}
