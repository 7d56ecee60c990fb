/*
 * Drives turret placement through three states: TurretSelect, TurretDrag and TurretApprove. A
 * Command carrying TurretToSpawn builds a stripped preview cursor and a range marker.
 * WorldHitPoint commands then move the cursor over map tiles, tinting it yellow or red by
 * buildability and switching to drag. Lifting the touch switches to approve, which shows Ok and
 * Cancel over the tile. A SpawnTurret command checks the tile and withdraws the cost, then places
 * a pooled digger on the tile and hands it the turret prefab. Setting State is what toggles camera
 * scroll lock, map selection mode and the confirm buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class MenuBuildTurret : MenuBase
{
    /// <summary>
    /// Indices into buttons. Ok and Cancel are the confirm pair, which is parked offscreen or
    /// disabled outside approval.
    /// </summary>
    private enum Item
    {
        Tur1 = 0,                    // 0
        Tur2 = 1,                    // 1
        Tur3 = 2,                    // 2
        TurLast = 3,                 // 3

        Ok = 4,                      // 4
        Cancel = 5,                  // 5
    }

    /// <summary>
    /// Key for myGUI's blocking-menu calls; the show and hide paths must use the same string, or
    /// the block is never lifted.
    /// </summary>
    const string _menuApproveName = "MenuApproveBuildTurret";

    /// <summary>
    /// Local positions for the first four buttons; PostWakeUp throws if the list has fewer than
    /// four entries.
    /// </summary>
    public List<Vector2> _buttonPositions = new List<Vector2>();
    /// <summary>
    /// Last point given to SetBuildPoint; right after a new turret is chosen it holds the parked
    /// point (10000, 10000, 10000).
    /// </summary>
    Vector3 _pointToBuild = Vector3.zero;

    public GameObject diggerPrefab;
    private GameObject _cursor;
    private GameObject _turretToSpawn;
    private GameObject _digger;

    private MenuState _mState;

    /// <summary>
    /// Preview cursors cached per turret prefab, so each prefab is instantiated and stripped once;
    /// entries are deactivated rather than destroyed.
    /// </summary>
    private Dictionary<GameObject, GameObject> _cursors;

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
        if (Main.IsIphoneVersion)
        {
            FinalOnscreenPosition = new Vector3(322, 599, 0);
        }
        else
        {
            FinalOnscreenPosition = new Vector3(195, 728, 0);
        }

        // Shifts left by the screen-width delta in GUI units; for example, a delta of 40 at scale
        // 1.5 moves x 60 left.
        FinalOnscreenPosition.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
        // создаем всякие объекты всплывающего буттона
        _digger = diggerPrefab;

        // Created once and kept across wake-ups, so cached cursors survive hibernation.
        if (_cursors == null) _cursors = new Dictionary<GameObject, GameObject>();

        
        // строим позиции
        buttons[0].WakeUp(myTransform, _buttonPositions[0]);
        buttons[1].WakeUp(myTransform, _buttonPositions[1]);
        buttons[2].WakeUp(myTransform, _buttonPositions[2]);
        buttons[3].WakeUp(myTransform, _buttonPositions[3]);

        //корректируем z для всех элементов кроме bacground
        foreach (var button in buttons)
        {
            // Zeroes world z for every button, Ok and Cancel included, before those two are
            // parked.
            Vector3 buttonPosition = button.myTransform.position;   
            buttonPosition.z = 0;
            button.myTransform.position = buttonPosition;
        }

        // прячем кнопки отмены
        buttons[(int)Item.Ok].myTransform.position = new Vector3(10000, 10000, 0);
        // Parked far away until ShowConfirmButtons wakes them over the tile.
        buttons[(int)Item.Cancel].myTransform.position = new Vector3(10000, 10000, 0);

        // ставим в начальное меню
        _mState = MenuState.TurretSelect;

        // Paired with the unsubscribe in Hibernate_DontCallMeManually, so a hibernated menu stops
        // reacting to map selection refreshes.
        EventManager.onMapSelectionRefresh += OnMapSelectionRefreshed;
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.onMapSelectionRefresh -= OnMapSelectionRefreshed;

        base.Hibernate_DontCallMeManually();
    }

    public override void   Command(Hashtable args)
    {
        // Keys are handled in a fixed order (state, reset, turret, hit point, spawn), so one
        // hashtable can combine them; the state is set through State so its side effects run.
        if (args.Contains("MenuState"))
        {
            State = (MenuState)(int)args["MenuState"];
        }

        if (args.Contains("ResetButtons"))
        {
            ResetItemsSelection();
        }

        if (args.Contains("TurretToSpawn"))
        {
            SetCursor((GameObject)args["TurretToSpawn"]);
        }

        if (args.Contains("WorldHitPoint"))
        {
            // Hit points are ignored in TurretSelect, so the cursor follows the map only after a
            // turret is chosen, because SetCursor already switches to drag.
            if (State == MenuState.TurretDrag || State == MenuState.TurretApprove) 
            {
                Vector3 hitPoint = (Vector3)args["WorldHitPoint"];
                SetBuildPoint(hitPoint);
            }
        }

        // Cash is withdrawn only for a tile that can still be built on; the turret is spawned and
        // counted only if the purchase succeeds. The pooled container is fetched just to read its
        // unit type and is returned in both branches.
        if (args.Contains("SpawnTurret"))
        {
            Container container = ObjectPool.Get(_turretToSpawn);
            XmlTagsUnitType unitType = container.Shoot.UnitType;

            if (!Map.Tiles[_pointToBuild].Buildable || !GamePlay.WithdrawCash((int)TowerCost.GetTowerBuildCostByType(unitType)))
            {
                container.ReturnToPool();
            }
            else
            {
                TowerCost.AddTurret(unitType);
                container.ReturnToPool();

                // After a successful purchase, every turret item button is refreshed, the same way
                // ResetItemsSelection does it.
                foreach (var cont in buttons
                    .Where(x => x.Button is BuildMenuButtonItem))
                {
                    (cont.Button as BuildMenuButtonItem).CheckState(true);
                }

                SpawnTurret();
            }
        }
    }

    /// <summary>
    /// Re-placing the buttons every frame in approval keeps them attached to the tile while the
    /// game camera scrolls.
    /// </summary>
    private void Update()
    {
        if (State == MenuState.TurretApprove)
        {
            // Hiding first removes the block and disables both buttons, so Ok does not linger once
            // the tile stops being buildable.
            HideConfirmButtons();
            ShowConfirmButtons();
        }
    }

    private void ShowConfirmButtons()
    {
        // Registered each time the buttons are shown; HideConfirmButtons removes it under the same
        // name.
        myGUI.SetBlockingMenu(_menuApproveName);

        // позиционируем кнопки подтвержения 
        Camera cameraGame = CameraGame.Get();
        // Maps the world build point to GUI world space through the shared viewport coordinates,
        // then into the menu's own space, as the buttons are its children.
        Vector3 cursor2DPosition = cameraGame.WorldToViewportPoint(_pointToBuild); // расчет местной позиции окна выбора относительно выбранной клетки карты? 
        cursor2DPosition = myTransform.InverseTransformPoint(CameraGUI.Get().ViewportToWorldPoint(cursor2DPosition));

        // Ok appears 80 units left of the tile only when it is buildable; Cancel always appears 80
        // units to the right.
        if (Map.Tiles[_pointToBuild].Buildable)
        {
            buttons[(int)Item.Ok].WakeUp(new Vector3(cursor2DPosition.x - 80, cursor2DPosition.y, 0));
        }
        buttons[(int)Item.Cancel].WakeUp(new Vector3(cursor2DPosition.x + 80, cursor2DPosition.y, 0));
    }

    private void HideConfirmButtons()
    {
        myGUI.RemoveBlockingMenu(_menuApproveName);

        buttons[(int)Item.Ok].Disable();
        buttons[(int)Item.Cancel].Disable();
    }

    /// <summary>
    /// Every assignment reapplies the state's effects even if the value is unchanged, and clears
    /// FocusLost.
    /// </summary>
    public MenuState State
    {
        get { return _mState; }
        set
        {
            _mState = value;

            switch (_mState)
            {
                case MenuState.TurretDrag:                    
                    // Scrolling stays locked while dragging and is unlocked again in both other
                    // states.
                    CameraGame.ScrollLock = true;
                    HideConfirmButtons();
                    Map.SelectionMode = true;
                    break;

                case MenuState.TurretSelect:
                    CameraGame.ScrollLock = false;
                    // Returning to selection hides the cursor and range marker, the confirm
                    // buttons and the map highlight, and resets the item buttons.
                    DestroyCursor();
                    HideConfirmButtons();
                    ResetItemsSelection();
                    Map.SelectionMode = false;
                    break;

                case MenuState.TurretApprove:
                    // Approval shows the buttons once here; after that, Update re-places them
                    // every frame.
                    ShowConfirmButtons();
                    CameraGame.ScrollLock = false;
                    Map.SelectionMode = true;
                    break;
            }

            FocusLost = false;
        }
    }

    private void ResetItemsSelection()
    {
        foreach (var cont in buttons
            .Where(x => x.Button is BuildMenuButtonItem))
        {
            (cont.Button as BuildMenuButtonItem).CheckState(true);
        }
    }

    private void SetCursor(GameObject theTurretToSpawn)
    {
        // The previous cursor is only deactivated; it stays cached for reuse.
        if (_cursor != null) _cursor.SetActive(false);

        _cursor = CreateCursorFromTurret(theTurretToSpawn);
        // Parks the new cursor far away and, through SetBuildPoint, enters drag state.
        // _turretToSpawn is set only after this call.
        SetBuildPoint(new Vector3(10000, 10000, 10000));
        _turretToSpawn = theTurretToSpawn;
        Container container = ObjectPool.Get(_turretToSpawn);

        // The range ring is set only for prefabs with a Shoot component; the pooled container is
        // borrowed to read its unit type.
        if (container.Shoot != null)
        {
            // minKit indexes kit_list, so the ring uses that kit's radius.
            int level = GameSettings.settings.parsed_building_list[container.Shoot.UnitType].minKit;
            // Adds the skill radius bonus and truncates: radius 3.5 plus bonus 1.2 gives 4.
            RangeMarker.SetRange((int)(GameSettings.settings.parsed_building_list[container.Shoot.UnitType].kit_list[level].radius + GamePlay.SkillManager.GetSkillBonusRadiusFactor(container.Shoot.UnitType)));
            RangeMarker.SetPosition(_pointToBuild);
        }

        container.ReturnToPool();
    }

    private GameObject CreateCursorFromTurret(GameObject turret)
    {

        GameObject newTurret;
        if (!_cursors.TryGetValue(turret, out newTurret))
        {
            // Create cursor and remove all scripts
            newTurret = Instantiate(turret, Vector3.zero, Quaternion.identity) as GameObject;
            // Keeps only MeshFilter, MeshRenderer and Transform, so the copy renders the turret
            // without running any of its behaviour.
            Component[] compArr = newTurret.GetComponentsInChildren<Component>();

            foreach (Component comp in compArr
                .Where(component => !(component is MeshFilter) && !(component is MeshRenderer) && !(component is Transform)))
            {
                Destroy(comp);
            }

            // set material for all renderers
            Renderer[] rendArr = newTurret.GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in rendArr)
            {
                // Reading material gives each renderer its own material instance, so tinting never
                // touches the prefab's shared material. If VertexLit is not in the build,
                // Shader.Find returns null.
                rend.material.shader = Shader.Find("VertexLit");
            }

            _cursors.Add(turret, newTurret);
        }

        // Cached cursors were deactivated by SetCursor or DestroyCursor, so each fetch reactivates
        // the cursor.
        _cursors[turret].SetActive(true);
        return _cursors[turret];
    }

    private void SetCursorColor(Color color)
    {
        // Set color for Cursor
        Renderer[] rendArr = _cursor.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in rendArr)
        {
            // Tints every child renderer, which assumes _cursor is set; SetBuildPoint calls this
            // only inside its null check.
            rend.material.color = color;
        }
    }

    private void DestroyCursor()
    {
        // Only deactivates; the range marker is hidden only when a cursor exists.
        if (_cursor != null)
        {
            _cursor.SetActive(false);
            RangeMarker.Hide();
        }
    }

    private void SetBuildPoint(Vector3 buildPoint)
    {
        // Without a cursor, neither the point nor the state changes, but FocusLost is still
        // cleared.
        if (_cursor != null)
        {
            // устанавливаем победомку на карте
            _cursor.transform.position = buildPoint;

            RangeMarker.SetPosition(buildPoint);

            // показываем окно подтверждения
            State = MenuState.TurretDrag;
            _pointToBuild = buildPoint;

            // задаем цвет победомки
            Tile tile = Map.Tiles[_pointToBuild];

            // Yellow marks a buildable tile, red an unbuildable one.
            if (tile.Buildable)
            {
                SetCursorColor(Color.yellow);
            }
            else
            {
                SetCursorColor(Color.red);
            }
        }

        FocusLost = false;
    }

    private void OnMapSelectionRefreshed(bool selectionMode)
    {
        // When selection mode turns on, the last point is reapplied, which re-tints the cursor and
        // forces drag state.
        if (selectionMode == true)
        {
            SetBuildPoint(_pointToBuild);
        }
    }

    private void SpawnTurret()
    {
        // Checks the tile again, because the map may have changed since the cost was withdrawn.
        if (_turretToSpawn != null && Map.Tiles[_pointToBuild].Buildable)
        {
            Map.RemoveTileSelection();

            myGUI.RemoveBlockingMenu(_menuApproveName);

            Container container = ObjectPool.Get(_digger);
            // The digger is pooled and woken at the tile centre, then receives the turret prefab
            // through setTurretToSpawn.
            container.WakeUp(Map.Tiles[_pointToBuild].Center);

            DiggerController digger = container.myGameObject.GetComponent<DiggerController>();
            digger.setTurretToSpawn(_turretToSpawn);      

            // Going back to selection hides the cursor and buttons and unlocks scrolling.
            State = MenuState.TurretSelect;

            SoundManager.instance.fx.Play(SoundTrack.build_turret);
            GlobalStats.Log(FlurryEvents.Game_Tower_BuildTower, new string[] { "Tower", _turretToSpawn.name });
        }
    }

    protected override void processFocusLoss()
    {
        // Any loss of focus cancels placement back to selection.
        State = MenuState.TurretSelect;
    }

    public override void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
        switch (phase)
        {
            case TouchPhase.Began:
                break;

            case TouchPhase.Moved:
                break;

            case TouchPhase.Stationary:
                // Nothing
                break;

            // Lifting the finger in drag mode moves to approval, which shows the confirm
            // buttons.
            case TouchPhase.Ended:

                if (State == MenuState.TurretDrag)
                {

                    State = MenuState.TurretApprove;                    
                }
                break;

            case TouchPhase.Canceled:

                break;
        }

        // Base touch handling runs after the state change, for every phase.
        base.ProcessTouch(pos, phase);
    }

}
