/*
 * Info panel describing a tower, one of its upgrade branches, its promotion or its sale. Each show
 * method takes a pooled image prefab by unit type and fills the description, money and tech boxes
 * from the parsed building settings. Costs are coloured green when affordable and red otherwise.
 * The upgrade and promote views also play a spoken warning when a resource falls short. The
 * background is pooled on wake-up, and the background and current image are returned on hibernate.
 * Text boxes left unassigned are skipped.
 */
using System.Globalization;
using UnityEngine;

public class MenuTowerInfo : ContainerComponent
{
	public Transform imageContainer;

	public TextBox textDescription;

	public TextBox textMoney;

	public TextBox textTech;

	/// <summary>
	/// Indexed by a unit type cast to int, so the array order must match those enum values.
	/// </summary>
	public GameObject[] imagePrefabs;

	public GameObject BackgroundPrefab;

	public Vector3 BackgroundPosition = Vector3.zero;

	public Vector3 BackgroundSize = Vector3.zero;

	public Vector2 IPadPosition = Vector2.zero;

	public Vector2 IPhonePosition = Vector2.zero;

	/// <summary>
	/// Holds at most one pooled image, because showImage returns the previous one before taking
	/// another.
	/// </summary>
	private Container _image;

	private Container _background;

	public override void Init_DontCallMeManually()
	{
	}

	public override void WakeUp_DontCallMeManually()
	{
		if (BackgroundPrefab != null)
		{
			_background = ObjectPool.Get(BackgroundPrefab);
			if (_background.Image != null)
			{
				_background.Image.SetImageSize(BackgroundSize);
			}
			_background.WakeUp(myTransform, BackgroundPosition);
		}
	}

	public override void Hibernate_DontCallMeManually()
	{
		if (_background != null)
		{
			_background.ReturnToPool();
			_background = null;
		}
		hideImage();
	}

	public void showUpgradeInfo(Container towerContainer, int upgradeBranch)
	{
		// upgradeBranch indexes the upgrade list of the selected tower's building type.
		XmlBuildingUpgrade xmlBuildingUpgrade = GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].upgrade_list[upgradeBranch];
		// The image shows the tower the upgrade produces, not the current one.
		showImage((int)xmlBuildingUpgrade.tower);
		showDescription(xmlBuildingUpgrade.upgrade_string_id);
		showMoney((int)xmlBuildingUpgrade.cost, (int)xmlBuildingUpgrade.cost <= GamePlay.Money);
		showTech((int)xmlBuildingUpgrade.tech, (int)xmlBuildingUpgrade.tech <= GamePlay.Tech);
		// Tech shortage is announced in preference to money shortage, so only one warning plays
		// even when both fall short.
		if (xmlBuildingUpgrade.tech > GamePlay.Tech)
		{
			SoundManager.instance.speech.Play(SoundTrack.Gameplay_NotEnoughTech);
		}
		else if (xmlBuildingUpgrade.cost > GamePlay.Money)
		{
			SoundManager.instance.speech.Play(SoundTrack.Gameplay_NotEnoughMoney);
		}
	}

	public void showPromoteInfo(Container towerContainer)
	{
		int imageIndex = (int)towerContainer.Shoot.UnitType;
		showImage(imageIndex);
		// Rank + 1 reads the next kit, whose promote text and promote cost apply to this
		// promotion.
		showDescription(GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].parsed_kit_list[towerContainer.Shoot.Rank + 1].promote_string_id);
		int promoteCost = (int)GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].parsed_kit_list[towerContainer.Shoot.Rank + 1].cost_promote;
		showMoney(promoteCost, promoteCost <= GamePlay.Money);
		// Promotion is priced in money only, so the tech box is emptied.
		hideTech();
		if (promoteCost > GamePlay.Money)
		{
			SoundManager.instance.speech.Play(SoundTrack.Gameplay_NotEnoughMoney);
		}
	}

	public void showSellInfo(Container towerContainer)
	{
		int imageIndex = (int)towerContainer.Shoot.UnitType;
		showImage(imageIndex);
		hideDescription();
		// Same refund rule as the sell button. A kit cost of 200 at a sell rate of 0.6 gives 120,
		// truncated when shown.
		float saleValue = GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].parsed_kit_list[towerContainer.Shoot.Rank].cost * GameSettings.settings.system.sellrate;
		// Passing true keeps the refund green, since selling needs no funds.
		showMoney((int)saleValue, true);
		hideTech();
	}

	public void showTowerInfo(Container towerContainer)
	{
		int imageIndex = (int)towerContainer.Shoot.UnitType;
		showImage(imageIndex);
		// The title and description strings are joined with a newline and shown as literal text.
		string text = Strings.Get(GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].title_string_id) + "\n" + Strings.Get(GameSettings.settings.parsed_building_list[towerContainer.Shoot.UnitType].desc_string_id);
		showDescription(text);
		hideMoney();
		hideTech();
	}

	private void showImage(int frame)
	{
		hideImage();
		// The pooled image is placed at its prefab's own position under imageContainer.
		_image = ObjectPool.Get(imagePrefabs[frame]);
		_image.WakeUp(imageContainer, imagePrefabs[frame].transform.position);
	}

	private void hideImage()
	{
		if (_image != null)
		{
			_image.ReturnToPool();
			_image = null;
		}
	}

	public void showDescription(int stringId)
	{
		if (!(textDescription == null))
		{
			textDescription.StringID = stringId;
			// Clears any literal text left by the string overload, so the string ID drives the
			// box.
			textDescription.Text = string.Empty;
			textDescription.TextColor = Color.white;
			textDescription.AnchorOffset = new Vector2(0f, 0f);
			textDescription.UpdateText();
		}
	}

	public void showDescriptions(int stringId)
	{
		if (!(textDescription == null))
		{
			textDescription.StringID = stringId;
			textDescription.Text = string.Empty;
			textDescription.TextColor = Color.white;
			// Same as showDescription(int) but anchored 90 units to the left.
			textDescription.AnchorOffset = new Vector2(-90f, 0f);
			textDescription.UpdateText();
		}
	}

	private void showDescription(string text)
	{
		if (!(textDescription == null))
		{
			// StringID is reset to -1 wherever literal text is set or cleared, so a leftover ID
			// does not compete with it.
			textDescription.StringID = -1;
			textDescription.Text = text;
			textDescription.TextColor = Const.meadow;
			textDescription.AnchorOffset = new Vector2(0f, 0f);
			textDescription.UpdateText();
		}
	}

	private void hideDescription()
	{
		if (!(textDescription == null))
		{
			textDescription.StringID = -1;
			textDescription.Text = string.Empty;
			textDescription.AnchorOffset = new Vector2(0f, 0f);
			textDescription.UpdateText();
		}
	}

	private void showMoney(int amount, bool isEnabled)
	{
		if (!(textMoney == null))
		{
			textMoney.StringID = -1;
			// A fixed prefix precedes the amount, which is formatted with the invariant culture,
			// e.g. 250 becomes the prefix followed by "250".
			textMoney.Text = "金币" + amount.ToString(CultureInfo.InvariantCulture);
			// Green when affordable and red otherwise. Callers pass cost <= current balance.
			textMoney.TextColor = ((!isEnabled) ? Const.red : Const.green);
			textMoney.UpdateText();
		}
	}

	private void hideMoney()
	{
		if (!(textMoney == null))
		{
			textMoney.StringID = -1;
			textMoney.Text = string.Empty;
			textMoney.UpdateText();
		}
	}

	private void showTech(int amount, bool isEnabled)
	{
		if (!(textTech == null))
		{
			textTech.StringID = -1;
			textTech.Text = "物资" + amount.ToString(CultureInfo.InvariantCulture);
			textTech.TextColor = ((!isEnabled) ? Const.red : Const.green);
			textTech.UpdateText();
		}
	}

	private void hideTech()
	{
		if (!(textTech == null))
		{
			textTech.StringID = -1;
			textTech.Text = string.Empty;
			textTech.UpdateText();
		}
	}
}
