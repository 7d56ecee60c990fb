/// <summary>
/// Game-wide events: scripts subscribe with += and -=, and raise an event by invoking it when it
/// is not null.
/// </summary>
public static class EventManager
{
    public static VoidEventHandler ChangeSkillLevelButtonPressed;

    public static VoidEventHandler CurrentMissionIndexChanged;

    public static VoidEventHandler DonationSucceed;

    public static VoidEventHandler FrenzyEnded;

    public static VoidEventHandler FrenzyStarted;

    public static VoidEventHandler GamePause;

    public static VoidEventHandler GamePlayInitialized;

    public static VoidEventHandler GameUnpause;

    public static VoidEventHandler GateRestoreCountUpdated;

    public static VoidEventHandler GuiInitialized;

    public static VoidEventHandler HideGameDescription;

    public static VoidEventHandler onAfterLoad;

    public static VoidEventHandler onAfterSave;

    public static VoidEventHandler onBeforeLevelLoading;

    public static VoidEventHandler onBeforeSave;

    public static VoidEventHandler onDestroyLoadedLevelTextBox;

    public static VoidEventHandler onDifficultChanged;

    public static VoidEventHandler onGameStateChanged;

    public static VoidEventHandler onGraphicsChanged;

    public static VoidEventHandler onHUDWakedUp;

    public static VoidEventHandler onInitialRotationFinished;

    public static VoidEventHandler onLoose;

    public static VoidEventHandler onMenuEndMission;

    public static VoidEventHandler OnRestoreGate;

    public static VoidEventHandler onSceneLoadFinished;

    public static VoidEventHandler onWin;

    public static VoidEventHandler PersistSlotCleared;

    public static VoidEventHandler skillLevelChanged;

    public static VoidEventHandler UpdateMissionTaskIndicator;

    public static FloatEventHandler onGameTick;

    public static FloatEventHandler onMoneyChange;

    public static FloatEventHandler onSkillPointsChange;

    public static FloatEventHandler onTechChange;

    public static FloatEventHandler ShowGameDescription;

    public static BoolEventHandler onMapSelectionRefresh;

    public static ContainerEventHandler onTowerCreate;

    public static ContainerEventHandler onTowerSell;

    public static ContainerEventHandler onUnitEnterBase;

    public static ContainerEventHandler onUnitKill;

    /// <summary>
    /// Removes the handlers of the scene that ends: it runs before a level is loaded and at the
    /// start of every scene, after which GamePlay.Initialize and the new scene's objects subscribe
    /// again. onAfterLoad is kept, because Main.Start subscribes GamePlay.OnAfterLoad to it before
    /// that start, and it is raised when the next scene's Main loads the save slot.
    /// </summary>
    public static void reset()
    {
        ChangeSkillLevelButtonPressed = null;
        CurrentMissionIndexChanged = null;
        DonationSucceed = null;
        FrenzyEnded = null;
        FrenzyStarted = null;
        GamePause = null;
        GamePlayInitialized = null;
        GameUnpause = null;
        GateRestoreCountUpdated = null;
        GuiInitialized = null;
        HideGameDescription = null;
        onAfterSave = null;
        onBeforeLevelLoading = null;
        onBeforeSave = null;
        onDestroyLoadedLevelTextBox = null;
        onDifficultChanged = null;
        onGameStateChanged = null;
        onGraphicsChanged = null;
        onHUDWakedUp = null;
        onInitialRotationFinished = null;
        onLoose = null;
        onMenuEndMission = null;
        OnRestoreGate = null;
        onSceneLoadFinished = null;
        onWin = null;
        PersistSlotCleared = null;
        skillLevelChanged = null;
        UpdateMissionTaskIndicator = null;
        onGameTick = null;
        onMoneyChange = null;
        onSkillPointsChange = null;
        onTechChange = null;
        ShowGameDescription = null;
        onMapSelectionRefresh = null;
        onTowerCreate = null;
        onTowerSell = null;
        onUnitEnterBase = null;
        onUnitKill = null;
    }
}
