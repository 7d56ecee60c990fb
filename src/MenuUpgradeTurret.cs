/*
 * Context menu for a tower picked on the field. Command records the selection and highlights it,
 * or replaces the tower with a given prefab. The child buttons read the selection through
 * properties that cast its Shoot component to a gun or radar controller. Hibernation clears the
 * highlight.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class MenuUpgradeTurret : MenuBase
{
	private enum Item
	{
		Promote,
		UpgradeT2,
		UpgradeT3,
		Sell
	}

	private Container selectedTurret;

	/// <summary>
	/// Null when nothing is selected or the selected tower is not a gun turret.
	/// </summary>
	public TowerGunController SelectedTurretScript
	{
		get
		{
			TowerGunController result = null;
			if (selectedTurret != null)
			{
				result = (selectedTurret.Shoot as TowerGunController);
			}
			return result;
		}
	}

	public Container SelectedTower
	{
		get
		{
			return selectedTurret;
		}
	}

	public RadarGunController SelectedTurretRadarScript
	{
		get
		{
			RadarGunController result = null;
			if (selectedTurret != null)
			{
				result = (selectedTurret.Shoot as RadarGunController);
			}
			return result;
		}
	}

	protected override void PostWakeUp()
	{
		// Button offsets follow Item order: promote at (0,-27), tier upgrades at -174 and +174,
		// sell at (0,120).
		buttons[0].WakeUp(new Vector3(0f, -27f, 0f));
		buttons[1].WakeUp(new Vector3(-174f, -25f, 0f));
		buttons[2].WakeUp(new Vector3(174f, -25f, 0f));
		buttons[3].WakeUp(new Vector3(0f, 120f, 0f));
	}

	protected override void PostHibernate()
	{
		if (selectedTurret != null)
		{
			selectedTurret.Color.Selected = false;
		}
	}

	public override void Command(Hashtable args)
	{
		if (args.Contains("TurretSelected"))
		{
			if (selectedTurret != null)
			{
				selectedTurret.Color.Selected = false;
				// FocusLost is cleared when the new tower has the same flags as the previous one.
				if (selectedTurret.HasSameFlagsAs((Container)args["TurretSelected"]))
				{
					FocusLost = false;
				}
			}
			selectedTurret = (Container)args["TurretSelected"];
			// A null selection returns early, skipping any ReplaceTurret in the same table.
			if (selectedTurret == null)
			{
				return;
			}
			selectedTurret.Color.Selected = true;
		}
		if (args.Contains("ReplaceTurret"))
		{
			selectedTurret.Tower.Replace((GameObject)args["ReplaceTurret"]);
			FocusLost = true;
		}
	}
}
