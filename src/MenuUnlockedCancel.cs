/*
 * Sets the billing tip text every frame from myGUI.clickstate and saved store purchases. Action
 * does nothing.
 */
using System;
using UnityEngine;

public class MenuUnlockedCancel : ButtonBase
{
	public TextBox BillingTips;

	protected override void Action()
	{
	}

	private void Update()
	{
		if (myGUI.clickstate == 3)
		{
			BillingTips.StringID = 13011;
		}
		else if (myGUI.clickstate == 2)
		{
			BillingTips.StringID = 13010;
			// PlayerPrefs returns 0 for a missing key, so an unrecorded purchase swaps in another
			// tip.
			if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString()) == 0)
			{
				BillingTips.StringID = 13012;
			}
		}
		else if (myGUI.clickstate == 1)
		{
			BillingTips.StringID = 13009;
			// In state 1, the red planet check wins over the brown planet check.
			if (PlayerPrefs.GetInt(StoreProducts.RedPlanet.ToString()) == 0)
			{
				BillingTips.StringID = 13012;
			}
			else if (PlayerPrefs.GetInt(StoreProducts.BrownPlanet.ToString()) == 0)
			{
				BillingTips.StringID = 13013;
			}
		}
		else
		{
			BillingTips.StringID = 13008;
		}
		BillingTips.UpdateText();
	}
}
