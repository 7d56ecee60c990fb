using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The "MenuMissions" menu: the missions of one planet (Const.PlanetMissionDict), one button each.
/// Opened with myGUI.Command("ActivateMenu", "MenuMissions", "PlanetType", planet), or shown alone
/// for the last selected planet. Tapping a mission remembers it for its planet and loads its scene;
/// a mission needing more stars than the player has (with bought hammers) is locked.
/// </summary>
public class MenuMissionSelection : MenuBase
{
    /// <summary>
    /// Set while the menu is shown (OrbitRotator keeps the planet ring still meanwhile).
    /// </summary>
    public static MenuMissionSelection Instance { get; private set; }

    /// <summary>
    /// Zero-based index of the mission last started from this menu.
    /// </summary>
    public static int CurrentPlanetMissionIndex { get; private set; }

    private static readonly Dictionary<PlanetType, int> _planetMissionIndexes = new Dictionary<PlanetType, int>();

    /// <summary>
    /// Local position of each mission button (buttonsPrefabs[i], a TriggerButton, is mission i).
    /// </summary>
    public Vector3[] MissionButtonPositions;

    private PlanetType _planet;

    /// <summary>
    /// Zero-based index of the planet's mission being played (the loaded scene), else of the one
    /// last chosen on the planet, 0 if none was.
    /// </summary>
    public static int GetCurrentPlanetMissionIndex(PlanetType planet)
    {
        int index = System.Array.FindIndex(Const.PlanetMissionDict[planet], x => x.SceneName == Application.loadedLevelName);
        if (index >= 0)
        {
            return index;
        }
        return _planetMissionIndexes.TryGetValue(planet, out index) ? index : 0;
    }

    protected override void PostInit()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            int missionIndex = i;
            buttons[i].myGameObject.GetComponent<TriggerButton>().Trigger += (sender, e) => StartMission(missionIndex);
        }
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();
        Instance = this;
        ShowMissions(GamePlay.LastSelectedPlanet);
    }

    protected override void OnMenuHide()
    {
        base.OnMenuHide();
        Instance = null;
    }

    public override void Command(Hashtable args)
    {
        if (args.Contains("PlanetType"))
        {
            GamePlay.LastSelectedPlanet = (PlanetType)args["PlanetType"];
            ShowMissions(GamePlay.LastSelectedPlanet);
        }
    }

    /// <summary>
    /// Wakes one button per mission of the planet, locked when its stars_req is not met (the
    /// PlanetLocker rule), and puts away the buttons the planet does not use.
    /// </summary>
    private void ShowMissions(PlanetType planet)
    {
        _planet = planet;
        PlanetMissionParam[] missions = Const.PlanetMissionDict[planet];
        int stars = GamePlay.GameProgress.GetTotalStars() + GamePlay.BoughtHammers;

        for (int i = 0; i < buttons.Length; i++)
        {
            if (i >= missions.Length)
            {
                buttons[i].Disable();
                continue;
            }

            int code = i + 1;
            bool locked = GameSettings.settings.system.mission_list.Any(x => x.planet == planet && x.code == code && x.stars_req > stars);
            buttons[i].WakeUp(myTransform, MissionButtonPositions[i]);
            buttons[i].Button.State = locked ? ButtonState.Locked : ButtonState.Up;
        }
    }

    /// <summary>
    /// The index is raised through CurrentMissionIndexChanged (GamePlay.SetMissionIndex) before
    /// Main.LoadLevel, which may show the purchase menu instead of loading.
    /// </summary>
    private void StartMission(int missionIndex)
    {
        _planetMissionIndexes[_planet] = missionIndex;
        CurrentPlanetMissionIndex = missionIndex;

        if (EventManager.CurrentMissionIndexChanged != null)
        {
            EventManager.CurrentMissionIndexChanged();
        }

        GamePlay.IsNewGame = true;
        Main.LoadLevel(Const.PlanetMissionDict[_planet][missionIndex].SceneName);
    }

    void Update()
    {
        // Back key returns to planet selection.
        if (myGUI.IsActiveMenu("MenuMissions") && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuMissions");
            myGUI.ShowMenu("MenuPlanets");
        }
    }
}
