/*
 * A build-menu button for one turret prefab that shows its price and dims itself when the player
 * can't afford it. On wake it borrows a pooled instance of the prefab to read the unit type and
 * cost, then listens for money changes, and Update also rechecks every frame. Pressing with enough
 * money in an unpaused game puts the parent menu into dragging this turret and rechecks the
 * sibling buttons. Otherwise the press locks camera scrolling.
 */
using UnityEngine;
using System.Linq;

public sealed class BuildMenuButtonItem : ButtonBase
{
    public GameObject turretToSpawn;
    private XmlTagsUnitType towerType;
	private int towerCost;
    public static bool CameraLocked = false;
    
    protected override void PostWakeUp()
    {
		_defaultAlign = HorizontalAlign.Center;
        subStringOffset = new Vector2(0, -45);
        // The instance is only borrowed to read its unit type, and it goes back to the pool right
        // after.
        Container turret = ObjectPool.Get(turretToSpawn);
        towerType = turret.Shoot.UnitType;
        towerCost = (int)TowerCost.GetTowerBuildCostByType(towerType);
        turret.ReturnToPool();
		SubString = string.Format("金币{0}", towerCost);
        EventManager.onMoneyChange += CheckButton;

        // Only the affordable case is set here; an unaffordable button is corrected by the first
        // CheckState call from Update.
        if (towerCost <= GamePlay.Money)
        {
            m_state = ButtonState.Up;
            SetEnabledState();
        }
    }

	public override void Hibernate_DontCallMeManually()
	{
        EventManager.onMoneyChange -= CheckButton;
		base.Hibernate_DontCallMeManually();
	}

    /// <summary>
    /// Recomputes cost and label on each money change and only retints the button; m_state is left
    /// as it is.
    /// </summary>
    private void CheckButton(float deltaAmount)
    {
        towerCost = (int)TowerCost.GetTowerBuildCostByType(towerType);
        SubString = string.Format("金币{0}", towerCost);
        if (towerCost <= GamePlay.Money)
        {
            SetEnabledState();
        }
        else
        {
            SetDisabledState();
        }
    }

    protected override void Pressed()
    {
        if (Time.timeScale > 0 && (GamePlay.Money >= towerCost))
        {
            parentMenu.Command(iTween.Hash("TurretToSpawn", turretToSpawn, "MenuState", MenuState.TurretDrag, "ResetButtons", true));

            // Siblings are checked without forcing Up, so only locked ones that are now affordable
            // re-enable, while any other Down sibling stays Down.
            var buttons =
                transform.parent.GetComponentsInChildren<BuildMenuButtonItem>().Where(item => item != this);
            foreach (BuildMenuButtonItem button in buttons)
            {
                button.CheckState(false);
            }
            m_state = ButtonState.Down;
            SetDisabledState();
        }
        else
        {
            CameraLocked = true;
            CameraGame.ScrollLock = true;
        }
    }

    protected override void Action()
    {

    }

    /// <summary>
    /// With checkForDown false, a Down button stays Down while affordable; true forces it back to
    /// Up. A button that can't be afforded always becomes Locked.
    /// </summary>
    public void CheckState(bool checkForDown)
    {
        if (GamePlay.Money >= towerCost)
        {
            if (m_state == ButtonState.Locked || checkForDown)
            {
                m_state = ButtonState.Up;
                SetEnabledState();
            }
        }
        else
        {
            m_state = ButtonState.Locked;
            SetDisabledState();
        }
    }

    private void SetDisabledState()
    {
        // White with alpha lowered by 0.4, which gives 0.6 opacity for the icon and price text.
        var disabledAlpha = Color.white + new Color(0, 0, 0, -0.4f);
        if (buttonIcon != null && buttonIcon.Image != null)
        {
            buttonIcon.Image.SetColor(disabledAlpha);
        }

        SetSubstringColor(disabledAlpha);
    }

    private void SetEnabledState()
    {
        if (buttonIcon != null && buttonIcon.Image != null)
        {
            buttonIcon.Image.SetColor(Color.white);
        }

        SetSubstringColor(Color.white);
    }

    /// <summary>
    /// Polls every frame, so the tint follows money even between money-change events.
    /// </summary>
    void Update()
    {

        CheckState(false);
    }
}
