/*
 * Shows an icon that is full colour while at least one of four tower types is affordable and faded
 * otherwise. Affordability is rechecked every frame. PostWakeUp sets the first icon, and Update
 * swaps it through WakeUpIcon only when affordability flips, returning the old pooled icon first.
 * Pressing opens the build turret menu; Action does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonMenuBuildTurret : ButtonBase
{
	static List<XmlTagsUnitType> _towerTypes = new List<XmlTagsUnitType>()
	{
		XmlTagsUnitType.minigun,
		XmlTagsUnitType.rlauncher,
		XmlTagsUnitType.diz,
		XmlTagsUnitType.radar
	};

	public override void Init_DontCallMeManually()
	{
		base.Init_DontCallMeManually();
	}

	[SerializeField]
	private GameObject _fullColorIcon;
	[SerializeField]
	private GameObject _fadedIcon;
	private Container _icon;
	private bool _gotMoney = true;

	[SerializeField] private Vector3 _localOnScreenPosition = Vector3.zero;
	[SerializeField] private Vector3 _localOutOfScreenPosition = Vector3.zero;
	[SerializeField] private Vector2 _iconSize = Vector3.zero;

	protected override void PostWakeUp()
	{
		base.PostWakeUp();

		_gotMoney = CalculateTowerAvailability();
		WakeUpIcon(_gotMoney ? _fullColorIcon : _fadedIcon);
	}

	protected override void Action()
	{
	}

    protected override void Pressed()
    {
        myGUI.ShowMenu("MenuBuildTurret");
    }

	private void Update()
	{
		myTransform.localPosition = _localOutOfScreenPosition;

		var hasMoney = CalculateTowerAvailability();
		if (hasMoney == _gotMoney)
		{
			return;
		}

		_gotMoney = hasMoney;
		WakeUpIcon(_gotMoney ? _fullColorIcon : _fadedIcon);
	}

	private void WakeUpIcon(GameObject prefab)
	{

		if (_icon != null)
		{
			_icon.ReturnToPool();
			_icon = null;
		}

		// A null prefab leaves no icon shown, because the old one was already returned to the
		// pool.
		if (prefab == null)
		{
			return;
		}
		
		_icon = ObjectPool.Get(prefab);
		if (_icon.Image != null)
		{
			_icon.Image.SetImageSize(_iconSize);
		}

		_icon.WakeUp(myTransform, IconLocalPoition);
	}

	private bool CalculateTowerAvailability()
	{
		foreach (var tower in _towerTypes)
		{
			// The comparison is strict: with Money at 100, a tower costing 100 does not count as
			// affordable.
			int cost = (int)TowerCost.GetTowerBuildCostByType(tower);

			if (cost < GamePlay.Money)
			{
				return true;
			}
		}

		return false;
	}
}
