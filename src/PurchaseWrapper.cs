/*
 * Shared base for purchase backends. The constructor hooks a revenue report to the success event,
 * then calls the subclass overrides to fill default prices, product identifiers and restored
 * prices; these overrides run before the subclass constructor body. Subclasses report results
 * through the Raise methods, which clear AnyPurchaseInProcess. Optional price restoration fetches
 * an XML cost list through a coroutine on the parent behaviour, stores matches in PlayerPrefs and
 * rebuilds the price table from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public abstract class PurchaseWrapper
{
    /// <summary>
    /// Hosts the coroutines, because this class is not a MonoBehaviour.
    /// </summary>
    protected UnityEngine.MonoBehaviour Parent;
    protected readonly Dictionary<StoreProducts, float> Prices = new Dictionary<StoreProducts, float>();

    protected readonly Dictionary<StoreProducts, string> ProductIdentifiers =
        new Dictionary<StoreProducts, string>();

    protected static readonly string RestorationLink =
        "http://prices.example/MainHandler.ashx?act=15&game_platform_id=7";

    protected static readonly string RestorePurchasesKey = "MotherfuckingPterodactyl_PurchasesRestored";

    //Handlers
    public abstract bool CanMakePayments { get; }
    public abstract bool NeedEtceteraNotifications { get; }
    public event Action<string> PurchaseFailed;
    public event Action<StoreProducts> PurchaseSucceeded;
    public event Action<string> TransactionRestorationFailed;
    public event Action TransactionsRestorationSucceeded;

    public bool AnyPurchaseInProcess { get; protected set; }

    public PurchaseWrapper(UnityEngine.MonoBehaviour parent)
    {
        AnyPurchaseInProcess = false;
        Parent = parent;

        PurchaseSucceeded +=
            product =>
            {
                // Sends the product's price and store identifier. The indexer throws if the
                // product has no identifier.
                GlobalStats.SendRevenue(GetCostForProduct(product),
                    ProductIdentifiers[product]);
            };

        // The order matters: prices and identifiers must exist before RestorePrices, and ParseXML
        // matches service ids against ProductIdentifiers.
        SetDefaultPrices();
        SetIdentifiers();
        RestorePrices();
    }

    public void RestorePurchases()
    {
        ConcreteRestorePurchases();
    }

    #region Prices

    public abstract void PurchaseProduct(StoreProducts product);
    public abstract bool CheckProductPurchased(StoreProducts product);

    protected abstract void RestorePrices();

    #endregion

    #region Init

    protected abstract void SetIdentifiers();
    protected abstract void SetDefaultPrices();
    protected abstract void ConcreteRestorePurchases();

    #endregion

    #region PricesRestoreOverService

    protected void RestorePricesOverService()
    {
        Parent.StartCoroutine(RestorePricesCoroutine());
    }

    IEnumerator RestorePricesCoroutine()
    {
        using (var www = new WWW(RestorationLink))
        {
            // Waits for the download. A failed or empty reply skips parsing, but SetPrices still
            // runs.
            yield return www;
            var result = www.text;

            if (!string.IsNullOrEmpty(result))
            {
                ParseXML(result);
            }

            SetPrices();
        }
    }

    private void ParseXML(string text)
    {
        var xmlParser = new XMLParser<XmlProductsInfo>(text);
        var productsInfo = xmlParser.Parse();
        foreach (var productInfo in productsInfo.costs)
        {
            var info = productInfo;
            // Matching ignores case and surrounding spaces. An unknown id yields a default pair
            // whose null Value causes it to be skipped.
            var pr = ProductIdentifiers.FirstOrDefault(x => x.Value.ToLower().Trim() == info.id.ToLower().Trim());
            if (!string.IsNullOrEmpty(pr.Value))
            {
                // Costs persist in PlayerPrefs keyed by product, so a later run with no reply
                // reuses the last fetched values.
                PlayerPrefs.SetFloat(GetCostKeyForProduct(pr.Key), productInfo.cost);
            }
        }
    }

    private void SetPrices()
    {
        // Every enum value gets an entry, including values with no identifier. Any product without
        // a stored cost gets 0, which replaces its default price.
        foreach (var product in Enum.GetValues(typeof (StoreProducts)))
        {
            var pr = (StoreProducts) product;
            var key = GetCostKeyForProduct(pr);
            var cost = 0.0f;
            if (PlayerPrefs.HasKey(key))
            {
                cost = PlayerPrefs.GetFloat(key);
            }

            if (Prices.ContainsKey(pr))
            {
                Prices[pr] = cost;
            }
            else
            {
                Prices.Add(pr, cost);
            }
        }
    }

    #endregion

    #region Prices

    public float GetCostForProduct(StoreProducts product)
    {
        // Products missing from the table cost 0.
        return Prices.ContainsKey(product) ? Prices[product] : 0.0f;
    }

    public bool IsAnyProductPurchased()
    {
        // Checks only products that have identifiers and stops at the first purchased one.
        return ProductIdentifiers.Keys.Any(CheckProductPurchased);
    }

    protected string GetCostKeyForProduct(StoreProducts product)
    {
        // For example, Donate1 gives ProductCost_Donate1.
        return string.Format("ProductCost_{0}", product);
    }

    #endregion

    #region Eventss
    protected void RaisePurchaseFailedEvent(string error)
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed(error);
        }
        // Cleared after the handlers run, so a handler still sees the purchase as in progress.
        AnyPurchaseInProcess = false;
    }

    protected void RaisePurchaseSucceededEvent(StoreProducts product)
    {
        if (PurchaseSucceeded != null)
        {
            PurchaseSucceeded(product);
        }

        AnyPurchaseInProcess = false;
    }

    #endregion

    #region custom_methods

    public virtual void Update()
    {
        
    }

    #region Restore_transactions
    public virtual List<StoreProducts> RestoreTransactions()
    {
        return new List<StoreProducts>();
    }

    protected void RaseRestoreTransactionFailed(string error)
    {
       if (TransactionRestorationFailed != null)
       {
           TransactionRestorationFailed(error);
       }
    }

    protected void RaiseRestoreTransactionSucceeded()
    {
        if (TransactionsRestorationSucceeded != null)
        {
            TransactionsRestorationSucceeded();
        }
    }
    #endregion
    

    #endregion


    #region XML_stuff

    protected sealed class XMLParser<T>
    {
        private readonly XmlSerializer _serializer;
        private readonly StringReader _stringReader;
        private readonly XmlTextReader _xmlReader;

        public XMLParser(string xml)
        {
            _serializer = new XmlSerializer(typeof(T));
            _stringReader = new StringReader(xml);
            _xmlReader = new XmlTextReader(_stringReader);
            // A null resolver stops the reader from fetching external entities or DTDs.
            _xmlReader.XmlResolver = null;
        }


        public T Parse()
        {
            // Reads the whole document and then closes both readers, so each parser can be used
            // once.
            T result = (T)_serializer.Deserialize(_xmlReader);

            _xmlReader.Close();
            _stringReader.Close();

            return result;
        }
    }

    /// <summary>
    /// The expected shape is a response root with a result number and a costs list of product
    /// elements, each holding an id and a cost.
    /// </summary>
    [XmlRoot("response")]
    public class XmlProductsInfo
    {
        [XmlElement("result")]
        public int result;

        [XmlArray("costs"), XmlArrayItem(typeof(XmlProductInfo))]
        public XmlProductInfo[] costs;
    }

    [XmlType("product")]
    public class XmlProductInfo
    {
        [XmlElement("id")]
        public string id;

        [XmlElement("cost")]
        public float cost;
    }

    #endregion
}
