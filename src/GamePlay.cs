/*
 * Runs one mission's lifecycle through static state. Initialize registers save handlers, builds
 * fresh statistics, scores, progress and a victory trigger, and loads money, tech and lives: from
 * settings for a new game, or from the save otherwise. The component's Update raises onGameTick
 * about once per real-time second. CheckLose listens to that tick and ends the mission when lives
 * hit zero, while the victory trigger reaches Win through a coroutine. Both endings record the
 * last planet, mission and state, show the end-mission menu, set IsNewGame back to true and save.
 * Start dereferences GameStatistics, so Initialize has to run before it.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
///     Core gameplay controller
/// </summary>
public class GamePlay : MonoBehaviour
{
    #region members

    /// <summary>
    /// Minimum gap between game ticks, in real seconds. It is measured with realtimeSinceStartup,
    /// so ticks keep firing while Time.timeScale is 0.
    /// </summary>
    private const float TickInterval = 1f;
    /// <summary>
    /// Backing fields for Money and Tech. Writing them directly skips the negative check and the
    /// change events in the property setters.
    /// </summary>
    private static int _money;
    private static int _tech;
    private static int _lives;
    private static float _tickTimestamp;
    private static bool _paused;
    /// <summary>
    /// Set by SwitchBillingPause and cleared only by enableGame. Toggling the ordinary pause does
    /// not touch it.
    /// </summary>
    private static bool _Billingpaused;
    private static bool _lastSelectedPlanetLoaded;
    private static int _boughtHammers;
    /// <summary>
    /// The timeScale captured by PauseGame and restored by UnpauseGame.
    /// </summary>
    private static float _storedTimeScale = 1f;
    /// <summary>
    /// Undefined tells Initialize to load the difficulty from the save, or to fall back to Normal.
    /// Once it is set, it survives later Initialize calls.
    /// </summary>
    private static DifficultyType _selectedDifficult = DifficultyType.Undefined;
    private static GamePlay _instance;
    private static GameState _state;
    private static SkillManager _skillManager;
    /// <summary>
    /// Grows by scaled deltaTime, so it stops while paused. Start resets it to zero.
    /// </summary>
    private static float _time;
    private static bool _dontUnpauseOnPause;

    public static PlanetType PlanetType;
    public static bool IsGateDestroyed;
    public static GameState LastGameState;
    public static GameState MenuGameState;
    public GameObject TutorialPrefab;
    public static PlanetType LastVisitedPlanet;
    public static int LastPlayedMission;
    public static PlanetType LastSelectedPlanet;
    /// <summary>
    /// A value of -1 means no unlock check is pending. OnGuiInitialized uses any value of 0 or more
    /// once and then resets it to -1.
    /// </summary>
    public static int StarsCountBeforeGame = -1;
    public static PersistSlot Slot = PersistSlot.Slot1;
    /// <summary>
    /// One-based mission number, which SetMissionIndex derives from the menu's zero-based index.
    /// </summary>
    public static int MissionIndex = 1;
    /// <summary>
    /// While true, Initialize takes starting money and lives from settings instead of the save.
    /// Both Win and Loose set it back to true.
    /// </summary>
    public static bool IsNewGame = true;
    public static int GateRestorationCount;

    #endregion

    #region properties

    /// <summary>
    /// While true, both PauseGame and UnpauseGame return without doing anything, so the current
    /// pause state is frozen. Initialize clears it.
    /// </summary>
    public static bool DontUnpauseOnUnpause
    {
        get { return _dontUnpauseOnPause; }
        set { _dontUnpauseOnPause = value; }
    }

    /// <summary>
    /// Becomes true as soon as victory fires, before the win delay runs. Initialize sets it back to
    /// false.
    /// </summary>
    public static bool IsScreenshotDelayTriggered
    {
        get;
        private set;
    }

    public static int PriceLimit { get; private set; }
    public static float PriceGrowth { get; private set; }
    public static GamePlay Instance { get { return _instance; } }

    public static float GameTime { get { return _time; } }

    public static int BoughtHammers { get { return _boughtHammers; } }

    public static Statistics GameStatistics { get; private set; }

    public static Scores GameScores { get; private set; }

    public static AchievementManager GameAchievements { get; private set; }

    public static GameProgress GameProgress { get; private set; }

    public static SkillManager SkillManager { get { return _skillManager; } }

    #endregion

    #region initialization

    public static VictoryTrigger VictoryTrigger { get; private set; }

    /// <summary>
    /// Unsubscribes itself first, so each subscription made in Initialize runs only once.
    /// </summary>
    private static void OnGuiInitialized()
    {
        EventManager.GuiInitialized -= OnGuiInitialized;
        // Back in the menu after a mission: the notice lists the missions its stars unlocked.
        if (Application.loadedLevel == (int)Scenes.Menu && StarsCountBeforeGame >= 0)
        {
            if (GameProgress.CheckForUnlockedContent(StarsCountBeforeGame).Any())
                myGUI.Command(new Hashtable { { "ActivateMenu", "MenuContentUnlocked" }, { "LastStarsCount", StarsCountBeforeGame } });
            StarsCountBeforeGame = -1;
        }
    }
    public static void CheckSkillAchievements()
    {
        GameAchievements.Check(AchievementType.MaxBaseRadarSkill);
        GameAchievements.Check(AchievementType.MaxSkillBranch);
    }

    /// <summary>
    /// Resets the trigger so it cannot schedule Win a second time. It then starts the delayed win
    /// on the instance, which must already have been set by Start.
    /// </summary>
    private static void OnVictoryTrigger(VictoryTrigger.VictoryTriggerTypes trigger)
    {
        IsScreenshotDelayTriggered = true;
        VictoryTrigger.Reset();
        _instance.StartCoroutine(_instance.WinCorutine());
        
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so pausing stretches both delays. Win runs about 1.7
    /// seconds of game time after the trigger.
    /// </summary>
    private IEnumerator WinCorutine()
    {
        yield return new WaitForSeconds(0.7f);
        SoundManager.instance.speech.Play(SoundTrack.GameState_Win);
        yield return new WaitForSeconds(1);
        Win();
    }
    
    /// <summary>
    /// Waits for the end of the frame so that the captured image holds the rendered frame. It then
    /// polls once per frame, up to 300 frames, until the file exists. If the file never appears, it
    /// stops without any signal.
    /// </summary>
    private IEnumerator TakeScreenshot(string screenShotPath)
    {
        yield return new WaitForEndOfFrame();
        Application.CaptureScreenshot(Const.ScreenshotName);
        int frame = 0;
        while(!File.Exists(screenShotPath) && frame < 300)
        {
            yield return null;
            frame++;
        }
    }

    /// <summary>
    /// A missing file is not an error; the method simply returns.
    /// </summary>
    private static void DeleteScreenshotFile(string fileName)
    {
        if(!File.Exists(fileName))
        {
            return;
        }
        FileInfo info = new FileInfo(fileName);
        info.Delete();
    }

    /// <summary>
    /// Tick handler that fires only when lives are exactly 0, a value DecreaseLives can reach
    /// because it stops there. It unsubscribes after losing, so Loose runs only once per
    /// subscription.
    /// </summary>
    private static void CheckLose(float interval)
    {
        if (_lives == 0)
        {
            Loose();
            EventManager.onGameTick -= CheckLose;
        }
    }

    /// <summary>
    /// State is set first, so SaveMissionResults stores Win as the last game state.
    /// </summary>
    private static void Win()
    {
        State = GameState.Win;
        Hud.Instance.HideRestorationGateBox();
        Hud.Instance.HideRestorationPurchaseBox();

        SaveMissionResults();
        myGUI.HUD.ButtonTime.Disable();
        myGUI.ShowMenu("MenuEndMission");

        if (EventManager.onWin != null)
        {
            EventManager.onWin();
        }

        // The stars are computed now and stored further down through GameProgress.SetValue.
        int receivedStars = CalculateStars();

        // This check must come before GameProgress.SetValue. Otherwise the mission would already
        // count as completed, and the skill-point reward for a first clear would never be paid.
        if (!GameProgress.IsMissionCompleted(PlanetType, MissionIndex))
        {
            SkillManager.SkillPoints += Const.SkillpointsPerMision;
        }

        // The thresholds use total skill points, both spare and spent. For example, 20 spare plus
        // 20 used makes 40, which sets the first two flags but not the 54 one.
        if (SkillManager.SkillPoints + SkillManager.UsedSkillPoints >= 18)
        {
            PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
        }
        if (SkillManager.SkillPoints + SkillManager.UsedSkillPoints >= 36)
        {
            PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
        }
        if (SkillManager.SkillPoints + SkillManager.UsedSkillPoints >= 54)
        {
            PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
            PlayerPrefs.SetInt(StoreProducts.AllPlanets.ToString(), 1);
        }

        GameProgress.SetValue(PlanetType, MissionIndex, SelectedDifficult, GameScores.getTotalScores(), receivedStars);

        AddGateRestorations();
        CheckAchievements();
        SoundManager.instance.background.StopAll();
        SoundManager.instance.background.Play(SoundTrack.BackgroundMainMenu);
        SoundManager.instance.stackedFx.StopAll();
        SoundManager.instance.fx.StopAll();
        IsNewGame = true;

        GlobalStatsLogWin();

        Persist.Save();
    }

    private static void AddGateRestorations()
    {
    }

    /// <summary>
    /// Keeps a per-mission win counter in PlayerPrefs under a key such as "Planet1Green-3-win". A
    /// missing key counts as 0, so the first win stores 1.
    /// </summary>
    private static void GlobalStatsLogWin()
    {
        string key = GetMissionKey() + "-win";
        int win = 0;
        if (PlayerPrefs.HasKey(key))
        {
            win = PlayerPrefs.GetInt(key);
        }
        PlayerPrefs.SetInt(key, win + 1);
    }

    /// <summary>
    /// Callers set State before this call, so LastGameState receives the outcome of the mission
    /// that just ended.
    /// </summary>
    private static void SaveMissionResults()
    {
        LastVisitedPlanet = PlanetType;
        LastPlayedMission = MissionIndex;
        LastGameState = State;
    }

    private static void CheckAchievements()
    {
        //Check green planet completed
        GameAchievements.Check(AchievementType.GreenPlanetCompleted);

        //Check brown planet completed
        GameAchievements.Check(AchievementType.BrownPlanetCompleted);

        //Check red planet completed
        GameAchievements.Check(AchievementType.RedPlanetCompleted);

        //Check green planet gold completed
        GameAchievements.Check(AchievementType.GreenPlanetCompletedGold);

        //Check brown planet gold completed
        GameAchievements.Check(AchievementType.BrownPlanetCompletedGold);

        //Check red planet gold completed
        GameAchievements.Check(AchievementType.RedPlanetCompletedGold);

        //Check black planet gold completed
        GameAchievements.Check(AchievementType.BlackPlanetCompletedGold);

        //Check mission money
        GameAchievements.Check(AchievementType.MissionMoney);

        //Check mission time
        GameAchievements.Check(AchievementType.MissionTime);
    }

    /// <summary>
    ///     Обработка проигрыша в игре. Вызывается, когда жизни закончились
    /// </summary>
    private static void Loose()
    {
        // Unlike Win, this path leaves skill points, stars and GameProgress untouched. It also
        // disables scores and statistics.
        SoundManager.instance.speech.Play(SoundTrack.GameState_Lose);
        State = GameState.Loose;
        Hud.Instance.HideRestorationPurchaseBox();
        Hud.Instance.HideRestorationGateBox();
        SaveMissionResults();
        GameAchievements.Check(AchievementType.BlackPlanetFailed);
        GameScores.disable();
        GameStatistics.disable();
        myGUI.ShowMenu("MenuEndMission");

        if (EventManager.onLoose != null)
        {
            EventManager.onLoose();
        }
        SoundManager.instance.stackedFx.StopAll();
        SoundManager.instance.fx.StopAll();
        IsNewGame = true;
        Persist.Save();
    }

    private static void SavePercentageAndMissionData()
    {
        GameProgress.Save();
    }

    private static void UnitKilledEventHandler(Container container)
    {
        // The cast truncates the unit's cost. A cost of 12.9 pays 12.
        int bounty = (int)container.Unit.getCost();
        DepositCash(bounty);
        myGUI.HUD.ShowPopupStringMessage("金币" + bounty.ToString(CultureInfo.InvariantCulture), container.myTransform.position, Const.yellow);
    }

    /// <summary>
    ///     Инициализация уровня
    /// </summary>
    public static void Initialize()
    {
        // Resets the unit count and build places for the new scene before the handlers and the
        // per-mission objects are created.
        UnitController.UnitCount = 0;
        DontUnpauseOnUnpause = false;
        BuildPlace.Reset();
        PlanetType = Main.GetCurrentPlanet();

        #region in-game delegates initialization

        IsScreenshotDelayTriggered = false;
        PriceLimit = (int)GameSettings.settings.system.price_limit;
        PriceGrowth = GameSettings.settings.system.price_growth;

        // These handlers are added on every Initialize call; EventManager.reset, which Main runs
        // just before it, drops the previous scene's. They read the static values at save time,
        // not at subscription time.
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.LastVisitedPlanet, (int)LastVisitedPlanet); };
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.LastPlayedMission, LastPlayedMission); };
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.LastGameState, (int)LastGameState); };
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.RestoreGateCounter, GateRestorationCount); };
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.Difficult, (int) SelectedDifficult);};
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.BoughtHammers, _boughtHammers); };
        EventManager.onBeforeSave += delegate { Persist.SetValue(SavedParam.SkillPoints, SkillManager.SkillPoints); };
        EventManager.onBeforeSave += delegate { Persist.SetValue("RestoreGate_" + Slot, ButtonRestoreGate.SucceededGateRestorationCounter); };
        EventManager.onBeforeSave += SavePercentageAndMissionData;

        // Only mission scenes save money, lives, tech and the map. The menu scene leaves those
        // values alone.
        if (Application.loadedLevel != (int)Scenes.Menu)
        {
            EventManager.onBeforeSave += () => Persist.SetValue(SavedParam.Money.ToString(), Money);
            EventManager.onBeforeSave += () => Persist.SetValue(SavedParam.Lives.ToString(), Lives);
            EventManager.onBeforeSave += () => Persist.SetValue(SavedParam.Tech.ToString(), Tech);
            // The map of an unfinished mission, which ButtonPlay offers to resume; a won or lost
            // mission saves it empty.
            EventManager.onBeforeSave += () => Persist.SetValue(SavedParam.MapName.ToString(), State == GameState.Win || State == GameState.Loose ? string.Empty : Application.loadedLevelName);
        }

        #endregion

        #region delegates init

        EventManager.onUnitKill += UnitKilledEventHandler;

        #endregion

        // The previous state is kept before the reset to Idle. The saved LastGameState read
        // further down replaces it.
        LastGameState = State;
        State = GameState.Idle;
        GameStatistics = new Statistics();
        GameStatistics.enable();
        GameScores = new Scores();
        GameScores.enable();
        // Achievements and the skill manager are created once and then reused on every Initialize.
        // Statistics, scores, progress and the victory trigger are rebuilt each time.
        if (GameAchievements == null)
        {
            GameAchievements = new AchievementManager();
        }
        GameAchievements.Enable();
        GameProgress = new GameProgress();
        GameProgress.Enable();
        VictoryTrigger = new VictoryTrigger();
        VictoryTrigger.OnTrigger += OnVictoryTrigger;
        // AllUnitsKilled is the only victory condition registered here.
        VictoryTrigger.Add(global::VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled);
        // Resets the tick clock so that the first tick arrives one interval after setup, rather
        // than at once because of time spent in earlier scenes.
        _tickTimestamp = Time.realtimeSinceStartup;

        if (_skillManager == null)
        {
            _skillManager = new SkillManager();
        }

        _skillManager.Enable();

        IsGateDestroyed = false;
        GameProgress.GetTotalStars();

        if (IsNewGame)
        {
            Money = (int)GameSettings.settings.system.starting_money;
            _lives = GameSettings.settings.system.starting_lives;
            _tech = 0;

            if (PlayerPrefs.GetInt("thefastgame") != 1)
            {
                // The flag makes this block run only once per device, however many new games
                // follow. It sets the diamond balance to Const.InitalDiamods and the bomb count to
                // 2.
                PlayerPrefs.SetInt("thefastgame", 1);

                int diamonds = PlayerPrefs.GetInt(Const.Diamonds);

                diamonds = Const.InitalDiamods;

                PlayerPrefs.SetInt(Const.BombTimes, 2);

                PlayerPrefs.SetInt(Const.Diamonds, diamonds);
            }
        }
        else
        {
            // Money and Tech go through their setters, so their change events fire with the
            // difference from the old values. Lives has no event.
            Money = Persist.GetValue<int>(SavedParam.Money.ToString());
            Tech = Persist.GetValue<int>(SavedParam.Tech.ToString());
            Lives = Persist.GetValue<int>(SavedParam.Lives.ToString());
        }

        PriceLimit = (int)GameSettings.settings.system.price_limit;
        PriceGrowth = GameSettings.settings.system.price_growth;

        if (Application.loadedLevel != (int)Scenes.Menu)
        {
            SoundManager.instance.background.StopAll();
            SoundManager.instance.background.Play(SoundTrack.BackgroundMission);
        }
        else
        {
            SoundManager.instance.background.StopAll();
            SoundManager.instance.background.Play(SoundTrack.BackgroundMainMenu);
        }

        if (Persist.HasKey(SavedParam.BoughtHammers))
        {
            _boughtHammers = Persist.GetValue<int>(SavedParam.BoughtHammers);
        }

        if (SelectedDifficult == DifficultyType.Undefined)
        {
            if (Persist.HasKey(SavedParam.Difficult))
            {
                SelectedDifficult = (DifficultyType)Persist.GetValue<int>(SavedParam.Difficult);
            }
            else
            {
                SelectedDifficult = DifficultyType.Normal;
            }
        }
        
        if (Persist.HasKey(SavedParam.LastVisitedPlanet))
        {
            LastVisitedPlanet = (PlanetType) Persist.GetValue<int>(SavedParam.LastVisitedPlanet);
        }
        else
        {
            LastVisitedPlanet = PlanetType.Planet1Green;
        }

        if (Persist.HasKey(SavedParam.LastPlayedMission))
        {
            LastPlayedMission = Persist.GetValue<int>(SavedParam.LastPlayedMission);
        }
        else
        {
            LastPlayedMission = 0;
        }

        if (Persist.HasKey(SavedParam.LastGameState))
        {
            LastGameState = (GameState) Persist.GetValue<int>(SavedParam.LastGameState);
        }
        else
        {
            LastGameState = GameState.Idle;
        }

        if (Persist.HasKey(SavedParam.SkillPoints))
        {
            // DebugUnlimitedStars replaces the saved skill points with 100.
            SkillManager.SkillPoints = BuildSettings.DebugUnlimitedStars ? 100 : Persist.GetValue<int>(SavedParam.SkillPoints);
        }
        else
        {
            SkillManager.SkillPoints = BuildSettings.DebugUnlimitedStars ? 100 : 0;
        }

        if (Persist.HasKey("RestoreGate_" + Slot))
        {
            ButtonRestoreGate.SucceededGateRestorationCounter = Persist.GetValue<int>("RestoreGate_" + Slot);
        }

        // The first run seeds the counter with Const.InitialRestoreGateCounter, so the read that
        // follows always finds a value.
        if (!Persist.HasKey(SavedParam.RestoreGateCounter))
        {
            Persist.SetValue<int>(SavedParam.RestoreGateCounter, Const.InitialRestoreGateCounter);
        }

        GateRestorationCount = Persist.GetValue<int>(SavedParam.RestoreGateCounter);
        // These subscriptions are added on every Initialize call. The previous ones are cleared by
        // the same EventManager.reset that drops the save handlers.
        EventManager.onGameTick += CheckLose;
        EventManager.GuiInitialized += OnGuiInitialized;
        EventManager.CurrentMissionIndexChanged += SetMissionIndex;

        if (EventManager.GamePlayInitialized != null)
        {
            EventManager.GamePlayInitialized();
        }

        _paused = false;
    }

    /// <summary>
    /// Converts the menu's zero-based index to a mission number; index 0 becomes mission 1.
    /// </summary>
    public static void SetMissionIndex()
    {
        MissionIndex = MenuMissionSelection.CurrentPlanetMissionIndex + 1;
    }

    /// <summary>
    /// Three stars if the gate survived. Otherwise two stars if at least half the starting lives
    /// remain, and one star if fewer do. With 20 starting lives, 10 left gives 0.5 and two stars,
    /// while 9 gives 0.45 and one star. The float cast prevents integer division, which would give
    /// 0.
    /// </summary>
    public static int CalculateStars()
    {
        int starsCount = 1;
        
        if(!IsGateDestroyed)
        {
            starsCount = 3;
        }
        else if((float)_lives / GameSettings.settings.system.starting_lives >= 0.5f)
        {
            starsCount = 2;
        }
        return starsCount;
    }

    #endregion

    #region money management

    /// <summary>
    /// Returns false and leaves the balance unchanged when the amount is larger than the balance.
    /// Spending exactly the balance is allowed and leaves 0.
    /// </summary>
    public static bool WithdrawCash(int amount)
    {
        if (amount > _money)
        {
            return false;
        }

        Money -= amount;
        return true;
    }

    public static bool DepositCash(int amount)
    {
        Money += amount;
        return true;
    }

    /// <summary>
    /// Same rule as WithdrawCash, applied to tech.
    /// </summary>
    public static bool WithdrawTech(int withdrawAmount)
    {
        if (withdrawAmount > _tech)
        {
            return false;
        }
        Tech -= withdrawAmount;
        return true;
    }

    /// <summary>
    /// Applies a change, updates the HUD and saves at once. The result goes through the Lives
    /// property.
    /// </summary>
    public static void IfreeChangeLives(int lives)
    {
        Lives += lives;
        myGUI.HUD.Lives = Lives;
        _lives = Lives;
        Persist.SetValue<int>(SavedParam.Lives.ToString(), Lives);
        Persist.Save();
    }

    /// <summary>
    /// Goes through the Tech setter, so a change that would push tech below zero is dropped. The
    /// new value is then written to the save and saved.
    /// </summary>
    public static void IfreeChangeTech(int tech)
    {
        Tech += tech;

        myGUI.HUD.Tech = _tech;
        _tech = Tech;
        Persist.SetValue<int>(SavedParam.Tech.ToString(), Tech);
        Persist.Save();
    }

    /// <summary>
    /// Goes through the Money setter, so a change that would push money below zero is dropped. The
    /// new value is then written to the save and saved.
    /// </summary>
    public static void IfreeChangeMoney(int money)
    {
        Money += money;

        myGUI.HUD.Money = Money;
        _money = Money;
        Persist.SetValue<int>(SavedParam.Money.ToString(), Money);
        Persist.Save();
    }

    /// <summary>
    /// Lives never drop below 0, so CheckLose's equality test can be reached. The HUD check allows
    /// a call before the HUD exists.
    /// </summary>
    public static void DecreaseLives()
    {
        if (Lives > 0)
        {
            Lives--;
        }

        if (myGUI.HUD != null)
        {
            myGUI.HUD.Lives = Lives;
        }
    }

    #endregion

    #region serialization

    /// <summary>
    /// Reads the active slot from PlayerPrefs, using slot 1 when the key is absent. Skill points
    /// are restored only if the skill manager already exists. DebugUnlimitedStars overrides them
    /// with 111.
    /// </summary>
    public static void OnAfterLoad()
    {
        Slot = (PersistSlot)PlayerPrefs.GetInt(SavedParam.Slot.ToString(), 1);
        if (SkillManager != null)
        {
            SkillManager.SkillPoints = Persist.GetValue<int>(SavedParam.SkillPoints.ToString());
        }

        if (BuildSettings.DebugUnlimitedStars)
        {
            if (SkillManager != null)
            {
                SkillManager.SkillPoints = 111;
            }
        }
    }

    #endregion

    #region tick

    private void Update()
    {
        _time += Time.deltaTime;
        // This is the real time that has elapsed, and it is passed to listeners as is. A slow
        // frame can therefore produce a tick with an interval such as 1.03.
        float interval = Time.realtimeSinceStartup - _tickTimestamp;

        if (interval < TickInterval)
        {
            return;
        }

        _tickTimestamp = Time.realtimeSinceStartup;

        if (EventManager.onGameTick != null)
        {
            EventManager.onGameTick(interval);
        }
    }

    #endregion

    #region Game State

    /// <summary>
    /// Assigning the current value does nothing, so onGameStateChanged fires only on an actual
    /// change.
    /// </summary>
    public static GameState State
    {
        get
        {
            return _state;
        }
        set
        {
            if (_state == value)
            {
                return;
            }

            _state = value;

            if (EventManager.onGameStateChanged != null)
            {
                EventManager.onGameStateChanged();
            }
        }
    }

    /// <summary>
    /// As with State, listeners are notified only when the difficulty actually changes.
    /// </summary>
    public static DifficultyType SelectedDifficult
    {
        get
        {
            return _selectedDifficult;
        }
        set
        {
            if (_selectedDifficult == value)
            {
                return;
            }

            _selectedDifficult = value;

            if (EventManager.onDifficultChanged != null)
            {
                EventManager.onDifficultChanged();
            }
        }
    }

    #endregion



    #region money, tech, lives

    /// <summary>
    /// A negative value is ignored without notice. Otherwise listeners receive the difference:
    /// going from 100 to 70 raises onMoneyChange(-30).
    /// </summary>
    public static int Money
    {
        get { return _money; }
        set
        {
            if (value < 0)
            {
                return;
            }
            int dif = value - _money;
            _money = value;

            if (EventManager.onMoneyChange != null)
            {
                EventManager.onMoneyChange(dif);
            }
        }
    }

    public static int Tech
    {
        get { return _tech; }
        set
        {
            if (value < 0)
            {
                return;
            }
            int dif = value - _tech;
            _tech = value;

            if (EventManager.onTechChange != null)
            {
                EventManager.onTechChange(dif);
            }
        }
    }

    /// <summary>
    /// A plain wrapper with no event and no bounds; DecreaseLives is what keeps it at zero or
    /// above.
    /// </summary>
    public static int Lives
    {
        get { return _lives; }
        set { _lives = value; }
    }
    #endregion

    #region togglers

    public static bool IsPaused()
    {
        return _paused;
    }

    public static void enableGame()
    {
        _Billingpaused = false;
    }

    public static bool IsBillingPaused()
    {
        return _Billingpaused;
    }

    /// <summary>
    /// Sets the billing flag and then toggles. If the game was already paused, this call unpauses
    /// it.
    /// </summary>
    public static void SwitchBillingPause()
    {
        _Billingpaused = true;
        SwitchPause();
    }

    public static void SwitchPause()
    {
        if (_paused)
        {
            UnpauseGame();
        }
        else
        {
            PauseGame();
        }
    }

    /// <summary>
    /// Stores the current timeScale before freezing, so a game running at 2 resumes at 2. A second
    /// call while paused does nothing.
    /// </summary>
    public static void PauseGame()
    {
        if (DontUnpauseOnUnpause)
        {
            return;
        }
        if (_paused)
        {
            return;
        }
        _storedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        _paused = true;

        if (EventManager.GamePause != null)
        {
            EventManager.GamePause();
        }
    }

    public static void UnpauseGame()
    {
        if (DontUnpauseOnUnpause)
        {
            return;
        }
        if (!_paused)
        {
            return;
        }
        // If the stored scale was 0, the game resumes at normal speed instead of staying frozen.
        Time.timeScale = _storedTimeScale;
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        _paused = false;

        GlobalStats.Log(FlurryEvents.Game_Unpause);

        if (EventManager.GameUnpause != null)
        {
            EventManager.GameUnpause();
        }
    }

    #endregion

    #region check out handlers

    /// <summary>
    /// Replaces the skill points with the count passed in, whereas OnDonatePassed adds to them. It
    /// also adds one to the product's purchase counter under Const.DonateKey plus the product name.
    /// </summary>
    public static void OnBuyPassed(StoreProducts product, int HammersPurchaseCount)
    {
        SkillManager.SkillPoints = HammersPurchaseCount;
        _boughtHammers += Const.SkillpointsPurchaseCount;
        Persist.Save(false);

        string key = Const.DonateKey + product;
        int count = 0;
        if (PlayerPrefs.HasKey(key))
        {
            count += PlayerPrefs.GetInt(key);
        }
        count ++;

        PlayerPrefs.SetInt(key, count);

        if (EventManager.DonationSucceed != null)
        {
            EventManager.DonationSucceed();
        }
    }

    /// <summary>
    /// Adds a fixed number of skill points. It then updates the bought-hammer total and the product
    /// counter the same way OnBuyPassed does.
    /// </summary>
    public static void OnDonatePassed(StoreProducts product)
    {
        SkillManager.SkillPoints += Const.HammersPurchaseCount;
        _boughtHammers += Const.SkillpointsPurchaseCount;
        Persist.Save(false); 

        string key = Const.DonateKey + product;
        int count = 0;
        if (PlayerPrefs.HasKey(key))
        {
            count += PlayerPrefs.GetInt(key);
        }
        count ++;

        PlayerPrefs.SetInt(key, count);

        if (EventManager.DonationSucceed != null)
        {
            EventManager.DonationSucceed();
        }
    }

    /// <summary>
    /// Adds the purchased restorations and notifies OnRestoreGate listeners. It then spends one of
    /// them. If N restorations are bought, listeners see the raised count and the count ends N-1
    /// above where it started.
    /// </summary>
    public static void GateRestorationBought()
    {
        GateRestorationCount += Const.PurchaseRestoreGateCount;
        if (EventManager.OnRestoreGate != null)
        {
            EventManager.OnRestoreGate();
        }
        GateRestorationCount--;

        if (EventManager.GateRestoreCountUpdated != null)
        {
            EventManager.GateRestoreCountUpdated();
        }
    }
    #endregion

    #region events

    /// <summary>
    /// Registers this component as the instance that the victory coroutine runs on. It also clears
    /// the overall money and tech deposit totals kept in the statistics.
    /// </summary>
    private void Start()
    {
        _instance = this;
        GameStatistics.overallStatistics.moneyDeposit = 0;
        GameStatistics.overallStatistics.techDeposit = 0;

        // The tutorial comes from the object pool. If the pool returns nothing, GameTutorial keeps
        // its previous value.
        Container cont = ObjectPool.Get(_instance.TutorialPrefab);
        if (cont != null)
        {
            cont.WakeUp();
            GameTutorial = cont.myGameObject.GetComponent<TutorialController>();    
        }
        
        _time = 0;

        // Per-mission play counter. The first run stores 0 and each later run adds one, so after
        // three runs it holds 2.
        string key = GetMissionKey();
        int play = 0;
        if (PlayerPrefs.HasKey(key))
        {
            play = PlayerPrefs.GetInt(key) + 1;
        }
        PlayerPrefs.SetInt(key, play);
    }

    /// <summary>
    /// Builds the key from the planet enum's name and the mission number, for example
    /// "Planet1Green-3".
    /// </summary>
    private static string GetMissionKey()
    {
        return string.Format("{0}-{1}", PlanetType, MissionIndex);
    }

    #endregion

    public static bool GameExitFromMenu { get; set; }

    /// <summary>
    /// Set in Start only when the pool supplies the tutorial object.
    /// </summary>
    public static TutorialController GameTutorial { get; private set; }

    public static event VoidEventHandler DonationInProgress;

    public static event VoidEventHandler FirstTimeBonusInitialized;

    public static event VoidEventHandler NewRestorationsAdded;

    public static event VoidEventHandler NewRestorationsLimitAchieve;

    public static event VoidEventHandler NewRestorationsLimitUnachieve;

    public static event VoidEventHandler NewRestorationLimitPurchasedAvailable;

    public static event VoidEventHandler NewRestorationLimitPurchasedUnavailable;

    public static event VoidEventHandler BuyBombWindowShowRequested;

    public static event VoidEventHandler RestoreGateBuyAvailable;

    public static event VoidEventHandler RestoreGateBuyUnavailable;

    public static event VoidEventHandler RestoreGateHitsShowRequested;
}
