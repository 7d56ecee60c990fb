/*
 * Menu that shows a promotion or an upgrade branch for a tower. Each show method first returns any
 * previous image to the pool, then takes a new one by unit type, fills the money, tech and info
 * boxes, and sets visible. hideInfo, also run when the menu hides, returns the image. Commands are
 * ignored.
 */
using System.Collections;
using UnityEngine;

public class MenuTowerUpgradeInfo : MenuBase
{
	public TextBox textMoney;

	public TextBox textTech;

	public TextBox textInfo;

	public Transform imageContainer;

	public GameObject[] imagePrefabs;

	public int[] descriptionStringIDs;

	public int[] upgradeStringIDs;

	private Container image;

	/// <summary>
	/// True exactly while image holds a pooled container. Both show methods and hideInfo check it
	/// so the image is released only once.
	/// </summary>
	private bool visible;

	public override void Command(Hashtable args)
	{
	}

	protected override void OnMenuHide()
	{
		hideInfo();
		base.OnMenuHide();
	}

	public void showPromoteInfo(Container tower)
	{
		if (visible)
		{
			hideInfo();
		}
		XmlTagsUnitType unitType = tower.Shoot.UnitType;
		image = ObjectPool.Get(imagePrefabs[(int)unitType]);
		image.WakeUp(imageContainer, Vector3.zero);
		// The promotion cost comes from the kit after the current one.
		int promoteCost = (int)GameSettings.settings.parsed_building_list[unitType].parsed_kit_list[tower.Shoot.Ranking.CurrentKit + 1].cost_promote;
		textMoney.Text = promoteCost.ToString();
		textMoney.TextColor = ((promoteCost <= GamePlay.Money) ? Const.green : Const.red);
		textMoney.UpdateText();
		// Promotion costs no tech, so the tech box is emptied.
		textTech.Text = string.Empty;
		textTech.UpdateText();
		textInfo.StringID = descriptionStringIDs[(int)unitType];
		textInfo.UpdateText();
		visible = true;
	}

	public void showUpgradeInfo(Container tower, int upgradeBranch)
	{
		if (visible)
		{
			hideInfo();
		}
		XmlBuildingUpgrade xmlBuildingUpgrade = GameSettings.settings.parsed_building_list[tower.Shoot.UnitType].upgrade_list[upgradeBranch];
		// The image and info text are keyed by the upgrade's target tower rather than the current
		// one.
		image = ObjectPool.Get(imagePrefabs[(int)xmlBuildingUpgrade.tower]);
		image.WakeUp(imageContainer, Vector3.zero);
		textMoney.Text = "金币" + ((int)xmlBuildingUpgrade.cost).ToString();
		textMoney.TextColor = (((int)xmlBuildingUpgrade.cost <= GamePlay.Money) ? Const.green : Const.red);
		textMoney.UpdateText();
		textTech.Text = "{" + ((int)xmlBuildingUpgrade.tech).ToString();
		textTech.TextColor = (((int)xmlBuildingUpgrade.tech <= GamePlay.Tech) ? Const.green : Const.red);
		textTech.UpdateText();
		textInfo.StringID = upgradeStringIDs[(int)xmlBuildingUpgrade.tower];
		textInfo.UpdateText();
		visible = true;
	}

	public void hideInfo()
	{
		if (visible)
		{
			image.ReturnToPool();
			image = null;
			visible = false;
		}
	}
}
