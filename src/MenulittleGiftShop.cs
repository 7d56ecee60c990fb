/*
 * Positions the little gift shop menu and its close and buy buttons. PostWakeUp picks an on-screen
 * spot for iPhone or other builds and shifts it by the screen-width delta. It then wakes both
 * buttons at their configured positions and adjusts them on screens at most 480 pixels wide.
 * Pressing Escape hides the menu; Command does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenulittleGiftShop : MenuBase
{
    /// <summary>
    /// Indexed by Item: entry 0 for the close button, entry 1 for the buy button.
    /// </summary>
    public List<Vector2> _buttonPositions = new List<Vector2>();

    private Vector3 _pointToBuild = Vector3.zero;
	
	public override void Init_DontCallMeManually()
	{
        base.Init_DontCallMeManually();
	}

    #region Overridden
	protected override void OnMenuShow()
	{
		// Call parent implementation first.
		base.OnMenuShow();
       
	}

	protected override void OnMenuHide()
	{
		// Remember to always call parent implementation.
		base.OnMenuHide();
	}

    protected override void PostWakeUp()
    {
    	if (Main.IsIphoneVersion)
            FinalOnscreenPosition = new Vector3(352, 589);
        else
            FinalOnscreenPosition = new Vector3(225, 718);

        // Shifts x left by the width delta scaled for the GUI camera, e.g. delta 64 at scale 1
        // turns 352 into 288 on iPhone.
        FinalOnscreenPosition.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;

        // buttons must hold at least two entries, in Item order.
        buttons[(int)Item.CloseButton].WakeUp(myTransform, _buttonPositions[(int)Item.CloseButton]);
        buttons[(int)Item.BuyButton].WakeUp(myTransform,_buttonPositions[(int)Item.BuyButton]);


	// Counts buttons in array order, so it matches Item only if close comes before buy.
	var itemIndex = 0;    
	    foreach (var button in buttons)
    		{
    			// z is flattened to 0 and written back even when no further change applies.
    			Vector3 buttonPosition=button.myTransform.position;
    			buttonPosition.z = 0;	
    			button.myTransform.position = buttonPosition;
    
                // On narrow screens the close button gets x 380 and y minus 30; the buy button
                // only moves 80 left, e.g. x 500 becomes 420.
                if (Screen.width <= 480)
                {
                    if (itemIndex == (int) Item.CloseButton)
                    {
                        buttonPosition.x = 380;
                        buttonPosition.y -= 30;
                    }
                    else if (itemIndex == (int) Item.BuyButton)
                    {
                        buttonPosition.x -= 80;
                    }
                }
                itemIndex++;

                button.myTransform.position = buttonPosition;
    		}
    	
    }
	
    #endregion

    #region Unity

    /// <summary>
    /// Unity calls following method each frame.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            myGUI.HideMenu("MenulittleGiftShop");
      
        }
        
    }

    #endregion

	public override void Command(System.Collections.Hashtable args)
	{
	}
	

    #region Private

	/// <summary>
	/// Maps _pointToBuild through the game camera's viewport into the GUI camera's world space.
	/// </summary>
	private void ShowConfirmButtons()
	{
    	var camera = CameraGame.Get();
    	var viewportpoint = camera.WorldToViewportPoint(_pointToBuild);
    	viewportpoint = CameraGUI.Get().ViewportToWorldPoint(viewportpoint);
    }
    #endregion

    /// <summary>
    /// Item values are the indexes into buttons and _buttonPositions.
    /// </summary>
    private enum Item
    {
        CloseButton,
        BuyButton
    }
}
