/*
 * Popup that chooses its billing tip from myGUI.clickstate when it wakes. It also positions itself
 * for phone or other screens and lays out its close, yes and tips buttons. Pressing Escape hides
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUnlockedPopup : MenuBase
{
	private enum Item
	{
		CloseButton,
		YesButton,
		TipsButton
	}

	public TextBox BillingTips;

	public List<Vector3> _buttonPositions = new List<Vector3>();

	private Vector3 _pointToBuild = Vector3.zero;

	public override void Init_DontCallMeManually()
	{
		base.Init_DontCallMeManually();
	}

	protected override void OnMenuShow()
	{
		base.OnMenuShow();
	}

	protected override void OnMenuHide()
	{
		base.OnMenuHide();
	}

	protected override void PostWakeUp()
	{
		// Set when a product this state needs is not yet recorded as purchased. The yes button is
		// then placed 1000 units to the right.
		bool flag = false;
		if (myGUI.clickstate == 3)
		{
			BillingTips.StringID = 13011;
		}
		else if (myGUI.clickstate == 2)
		{
			BillingTips.StringID = 13010;
			if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString()) == 0)
			{
				flag = true;
			}
		}
		else if (myGUI.clickstate == 1)
		{
			BillingTips.StringID = 13009;
			// State 1 needs both planet products, while state 2 needs only the red planet.
			if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString()) == 0 || PlayerPrefs.GetInt(StoreProducts.BrownPlanet.ToString()) == 0)
			{
				flag = true;
			}
		}
		else
		{
			BillingTips.StringID = 13008;
		}
		if (Main.IsIphoneVersion)
		{
			FinalOnscreenPosition = new Vector3(352f, 589f);
		}
		else
		{
			FinalOnscreenPosition = new Vector3(225f, 718f);
		}
		FinalOnscreenPosition.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
		// Screens 480 pixels wide or narrower move the menu a further 70 left and 10 down.
		if (Screen.width <= 480)
		{
			FinalOnscreenPosition.x -= 70f;
			FinalOnscreenPosition.y -= 10f;
		}
		// buttons and _buttonPositions are indexed in Item order: close, yes, tips.
		buttons[0].WakeUp(myTransform, _buttonPositions[0]);
		if (!flag)
		{
			buttons[1].WakeUp(myTransform, _buttonPositions[1]);
		}
		else
		{
			buttons[1].WakeUp(myTransform, _buttonPositions[1] + new Vector3(1000f, 0f, 0f));
		}
		buttons[2].WakeUp(myTransform, _buttonPositions[2]);
	}

	private void Update()
	{
		if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
		{
			myGUI.HideMenu("MenuUnlockedPopup");
		}
	}

	public override void Command(Hashtable args)
	{
	}

	private void ShowConfirmButtons()
	{
		Camera camera = CameraGame.Get();
		Vector3 position = camera.WorldToViewportPoint(_pointToBuild);
		position = CameraGUI.Get().ViewportToWorldPoint(position);
	}
}
