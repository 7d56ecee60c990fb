/*
 * Positions the big gift shop menu and its close and buy buttons. PostWakeUp picks an on-screen
 * spot for iPhone or other builds and shifts it by the screen-width delta. It then wakes both
 * buttons at their configured positions and, on screens at most 480 pixels wide, nudges them
 * further. Pressing Escape hides the menu; Command does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuBigGiftShop : MenuBase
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
        // turns 225 into 161.
        FinalOnscreenPosition.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;

        // buttons must hold at least two entries, in Item order.
        buttons[(int)Item.CloseButton].WakeUp(myTransform, _buttonPositions[(int)Item.CloseButton]);
        buttons[(int)Item.BuyButton].WakeUp(myTransform,_buttonPositions[(int)Item.BuyButton]);


	// itemIndex follows the buttons' order, so the buttons array must list close then buy to match
	// Item.
	var itemIndex = 0;    
	    foreach (var button in buttons)
    		{
    			// z is flattened to 0 and written back even when no further change applies.
    			Vector3 buttonPosition=button.myTransform.position;
    			buttonPosition.z = 0;	
    			button.myTransform.position = buttonPosition;
    
                // On narrow screens the close button gets x 380 and y minus 30; the buy button
                // moves x minus 130 and y plus 20, e.g. (500, 200) becomes (370, 220).
                if (Screen.width <= 480)
                {
                    if (itemIndex == (int) Item.CloseButton)
                    {
                        buttonPosition.x = 380;
                        buttonPosition.y -= 30;
                    }
                    else if (itemIndex == (int) Item.BuyButton)
                    {
                        buttonPosition.x -= 130;
                        buttonPosition.y += 20;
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
            
            myGUI.HideMenu("MenuBigGiftShop");
      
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
