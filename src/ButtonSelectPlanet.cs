/*
 * Touch handler on a planet that selects its PlanetType through OrbitRotator on touch up. It only
 * does so when the planets menu is active and no shop, content-unlocked or load-game menu is
 * active. A drag of more than 5 units between touch down and up cancels the click.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ButtonSelectPlanet : MonoBehaviour, IColliderController
{
    public PlanetType PlanetType;
    public Vector3 BestCameraPositionForPlanet;
    
    private bool m_CancelClick;
    
    public void OnTouchCancel()
    {
    }

    public void OnTouchDown()
    {
        // Each new touch starts as a possible click; only a drag can cancel it.
        m_CancelClick = false;
    }

    public void OnTouchUp()
    {
        if (myGUI.IsActiveMenu("MenuDiamondShop") || myGUI.IsActiveMenu("MenuBigGiftShop") || myGUI.IsActiveMenu("MenulittleGiftShop"))
            return;
        
        if (m_CancelClick)
            return;
        
        if (!myGUI.IsActiveMenu("MenuPlanets"))
            return;
        
        if (myGUI.IsActiveMenu("MenuContentUnlocked"))
            return;
        
        if (myGUI.IsActiveMenu("MenuLoadGame"))
            return;
        
        OrbitRotator.Instance.UsePlanet(PlanetType);
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
        if (eventArgs != null)
        {
            // Moves of 5 or less count as finger jitter and keep the tap alive.
            if (eventArgs.DeltaPosition.magnitude > 5)
            {
                m_CancelClick = true;
            }
        }
        else
        {
            // A drag that arrives without event data also cancels the click.
            m_CancelClick = true;
        }
    }
}
