/*
 * Builds a purchase panel for one planet from pooled prefabs placed under this object's transform.
 * On wake it creates a header first. It then adds either the unlocked layout (planet sprite,
 * unlocked text and its background) when the planet is already purchased, or the locked layout
 * (planet sprite and a buy button). Each piece is kept in a field so Hibernate can return it to
 * the pool and clear it, which leaves the component ready for the next wake. The buy and unlock
 * buttons placed under it read ProductToBuy from this component.
 */
using UnityEngine;

public class MenuPurchasePlanetStatus : ContainerComponent
{
    #region Variables

    /// <summary>
    /// PlanetToBuy decides which layout appears, ProductToBuy is the store item the child buttons
    /// act on, and the two are set independently.
    /// </summary>
    public PlanetType PlanetToBuy;

    public StoreProducts ProductToBuy = StoreProducts.RedPlanet;

    public GameObject PlanetSpritePrefab;
    public GameObject HeaderTextPrefab;
    public GameObject UnlockedTextPrefab;
    public GameObject UnlockedTextBackgroundPrefab;
    public GameObject BuyButtonPrefab;
    public GameObject BackgroundPrefab;

    public Vector3 LockedPlanetSpritePosition = Vector3.zero;
    public Vector3 UnlockedPlanetSpritePosition = Vector3.zero;
    public Vector3 HeaderTextPosition = Vector3.zero;
    public Vector3 UnlockedTextPosition = Vector3.zero;
    public Vector3 UnlockedTextBackgroundPosition = Vector3.zero;
    public Vector3 BuyButtonPosition = Vector3.zero;
    public Vector3 OfferButtonPosition = Vector3.zero;
    public Vector3 BackgroundPosition = Vector3.zero;
    public Vector2 BackgroundSize = Vector2.zero;

    private Container _planetSprite;
    private Container _headerText;
    private Container _unlockedText;
    private Container _unlockedBackground;
    private Container _buyButton;
    private Container _background;
    #endregion

    #region Public

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        _headerText = ObjectPool.Get(HeaderTextPrefab);
        _headerText.WakeUp(myTransform, HeaderTextPosition);

        if (PurchaseManager.IsPlanetPurchased(PlanetToBuy))
        {
            _planetSprite = ObjectPool.Get(PlanetSpritePrefab);
            _planetSprite.WakeUp(myTransform, UnlockedPlanetSpritePosition);

            _unlockedText = ObjectPool.Get(UnlockedTextPrefab);
            _unlockedText.WakeUp(myTransform, UnlockedTextPosition);

            _unlockedBackground = ObjectPool.Get(UnlockedTextBackgroundPrefab);
            _unlockedBackground.WakeUp(myTransform, UnlockedTextBackgroundPosition);
        }
        else
        {
            _planetSprite = ObjectPool.Get(PlanetSpritePrefab);
            _planetSprite.WakeUp(myTransform, LockedPlanetSpritePosition);

            // With an offerwall present the buy button uses BuyButtonPosition. Without one it sits
            // halfway between BuyButtonPosition and OfferButtonPosition, so for example (100,0,0)
            // and (300,0,0) give (200,0,0).
            if (PurchaseManager.Offerwall != null)
            {
                _buyButton = ObjectPool.Get(BuyButtonPrefab);
                _buyButton.WakeUp(myTransform, BuyButtonPosition);
            }
            else
            {
                Vector3 mediumPosition = (BuyButtonPosition + OfferButtonPosition)/2f;
                _buyButton = ObjectPool.Get(BuyButtonPrefab);
                _buyButton.WakeUp(myTransform, mediumPosition);
            }
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        // Each field is null-checked because which pieces exist depends on the purchase state at
        // wake time. Nulling them stops a second hibernate from returning the same object to the
        // pool twice.
        if (_planetSprite != null)
        {
            _planetSprite.ReturnToPool();
            _planetSprite = null;
        }
        if (_headerText != null)
        {
            _headerText.ReturnToPool();
            _headerText = null;
        }
        if (_unlockedText != null)
        {
            _unlockedText.ReturnToPool();
            _unlockedText = null;
        }
        if (_unlockedBackground != null)
        {
            _unlockedBackground.ReturnToPool();
            _unlockedBackground = null;
        }
        if (_buyButton != null)
        {
            _buyButton.ReturnToPool();
            _buyButton = null;
        }
        if (_background != null)
        {
            _background.ReturnToPool();
            _background = null;
        }
    }
    #endregion
}
