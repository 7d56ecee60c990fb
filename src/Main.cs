/*
 * Boots every scene of the game and links it to the Android Java layer and to purchase callbacks.
 * The lite and iPhone flags start from BuildSettings and are then overridden from PlayerPrefs.
 * Awake marks planets as bought in paid builds, runs Initialize once per process and loads the
 * save slot, while Start creates the singletons and hands itself to GameSettings. Update then
 * builds the scene over ten frames, one stage per frame, and checks connectivity every ten
 * seconds. The static LoadLevel sends scene changes through a purchase check and the Loader scene,
 * and losing focus or pausing mutes or restores sound and pauses the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

//---------------------------------------------------
public class Main : MonoBehaviour {
    /// <summary>
    /// Prefabs instantiated by the staged start-up in Update; the scene type and the lite and
    /// iPhone flags decide which map, menu, GUI and sound prefabs are used.
    /// </summary>
    public GameObject MapPrefab;
    public GameObject MainMenuScenePrefab;
    public GameObject ViewPortPrefab;
    public GameObject GuiPrefab;
    public GameObject GuiIphonePrefab;
    public GameObject SpritesPrefab;
    public GameObject LoadingScreenPrefab;
    public GameObject SoundManagerPrefab;
    public GameObject SoundManagerLitePrefab;
    public GameObject SkyBoxPrefab;
    public GameObject MapFramePrefab;
    /// <summary>
    /// Start instantiates this only when no object named "PluginPrefabs(Clone)" exists, which is
    /// the name Unity gives a clone, so reloading a scene does not duplicate it.
    /// </summary>
    public GameObject PluginPrefabs;
    public GameObject UtilityContainerPrefab;
    public GameObject PurchaseManagerPrefab;

    /// <summary>
    /// Static, so it survives the scene switch; LoadLevel stores the requested scene here just
    /// before it loads the Loader scene.
    /// </summary>
    public static string LevelToLoad = string.Empty;

    /// <summary>
    /// Set first in the static constructor and read again from PlayerPrefs in Awake; a stored 0, or
    /// a missing key in Awake, means true.
    /// </summary>
    public static bool IsLightweightVersion { get; private set; }
    public static bool IsIphoneVersion { get; private set; }
    public static bool IsPaidVersion { get; private set; }
    /// <summary>
    /// Holds the frame created in stage 1 on non-menu scenes; menu scenes do not clear it.
    /// </summary>
    public static GameObject MapFrame { get; private set; }
    /// <summary>
    /// Written by TestConnection: true once a request finishes without error, false after a
    /// four-second timeout.
    /// </summary>
    public static bool ThereIsConnection { get; private set; }
    /// <summary>
    /// Keeps Update from starting a second TestConnection while one is running;
    /// ConnectionCheckerTimer is the realtime after which the next check may start.
    /// </summary>
    private bool CoroutineWorking { get; set; }
    private float ConnectionCheckerTimer { get; set; }
    
    /// <summary>
    /// Stage index of the frame-by-frame start-up; stages 0 to 9 run, and after that the value only
    /// keeps counting.
    /// </summary>
    private int _updateCounter = 0;
    public int CurrentUpdate { get { return _updateCounter; } }

    private GameObject _viewPort = null;
    private GameObject _map = null;
    private float _timeBeforePause = 0f;

    private static bool _kontagentSessionStarted = false;
    /// <summary>
    /// Static, so it survives scene loads and later scenes end the previous Flurry session rather
    /// than enabling AppCircle again.
    /// </summary>
    private static bool _flurrySessionStarted = false;

    /// <summary>
    /// Static guard, so everything in Initialize after ComponentName runs once per process, not
    /// once per scene.
    /// </summary>
    private static bool _initialized = false;
	//for Android In App Billing v3
	public static string ComponentName =  null;
	/// <summary>
	/// Filled by Initialize only on Android. The static wrappers below use these without checking,
	/// so Initialize must have run on Android before any of them is called.
	/// </summary>
	public static AndroidJavaClass unityPlayer;
	public static AndroidJavaObject curActivity ;
	public static AndroidJavaClass androidInterface;
	public static bool cm_support=false;
	public static bool ct_support=true;

	private static Dictionary<string, int> gd;
    /// <summary>
    /// Example: if PlayerPrefs holds IsLightVersion = 1, IsLightweightVersion becomes false
    /// whatever BuildSettings says; when the key is absent the build default stays.
    /// </summary>
    static Main()
    { 
        IsLightweightVersion = BuildSettings.DebugLiteVersion;
        IsIphoneVersion = BuildSettings.DebugIPhoneVersion;
        IsPaidVersion = BuildSettings.DebugPaidVersion;
        
        if (PlayerPrefs.HasKey(SavedParam.IsLightVersion.ToString()))
        {
            IsLightweightVersion = (PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0);
        }
        if (PlayerPrefs.HasKey(SavedParam.IsIPadLayout.ToString()))
        {
            IsIphoneVersion = (PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0);
        }
    }

    private void Initialize()
    {
        // Assigned before the guard, so each Main instance (one per scene) replaces the name with
        // its own.
        ComponentName = transform.name;
        Debug.Log("RecvAndroidMessage _____________________________ sdk ComponentName=" + ComponentName + "________ 手机型号=" + SystemInfo.deviceName);

        if (_initialized)
        {
            return;
        }
        _initialized = true;

        bool needReload = false;
        // Example: 4 cores and 2048 MB give true, which is stored as 1 and read back in Awake as
        // IsLightweightVersion = false; a single-core device stores 0 and runs the lite version.
        bool isHighEndDevice = SystemInfo.processorCount > 1 && SystemInfo.systemMemorySize > 500;
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), isHighEndDevice ? 1 : 0);

        // A missing key or 0 means iPhone layout. If this differs from the flag set in the static
        // constructor, the menu scene is reloaded so it is built with the matching GUI prefab.
        bool iphoneLayout = PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0;
        needReload = needReload || IsIphoneVersion != iphoneLayout;
        IsIphoneVersion = iphoneLayout;

        if (needReload)
        {
            Application.LoadLevel((int)Scenes.Menu);
        }

        Debug.Log("RecvAndroidMessage _____________________________ sdk init ");

        if (Application.platform == RuntimePlatform.Android)
        {
            // Gets Unity's current Android activity and passes it to the Java interface's init;
            // both handles are kept statically for the wrappers below.
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidInterface = new AndroidJavaClass("org.renbemex.MainActivity.AndroidInterface");
            androidInterface.CallStatic("init", curActivity);
        }
    }

    /// <summary>
    /// Calls the Java method "exitforct"; like the other wrappers, it works only after the Android
    /// branch of Initialize has run.
    /// </summary>
    public static void ctexit()
    {
        androidInterface.CallStatic("exitforct", curActivity, ComponentName);
    }

    public static void ctmoregame()
    {
        androidInterface.CallStatic("moreGame", curActivity);
    }

    public static void cmexit()
    {
        androidInterface.CallStatic("exit", curActivity, ComponentName);
    }

    /// <summary>
    /// Sends a billing request for product cid; the result arrives later as a string in OnCallback.
    /// </summary>
    public static void FuFeiInfo(int cid)
    {
        androidInterface.CallStatic("BillingReq", curActivity, cid, ComponentName);
    }

	//for Android In App Billing v3
    private void OnCallback(string result)
    {
		// Codes "0" to "9" grant purchases, "100" sets all four sound channels to 3, "101" mutes
		// them and "102" quits; any other string does nothing.
		Debug.Log("unity________________________buysuccess__result=="+result);
		
		// Read once before the switch. Example: with 100 diamonds stored, "1" stores 170. Case "3"
		// reads Diamonds again on its own.
		int store_Diamonds=PlayerPrefs.GetInt(Const.Diamonds);

		switch (result)
		
		{
					case "0":
						store_Diamonds+=20;
						PlayerPrefs.SetInt(Const.Diamonds, store_Diamonds);					
						break;
					case "1":
						store_Diamonds+=70;
						PlayerPrefs.SetInt(Const.Diamonds, store_Diamonds);	
						break;
					case "2":
						store_Diamonds+=180;
						PlayerPrefs.SetInt(Const.Diamonds, store_Diamonds);	
						break;
					case "3":
						// Bundle: hides the big gift-shop menu and adds 3 bomb uses and 300
						// diamonds.
						myGUI.HideMenu("MenuBigGiftShop");
						int value = PlayerPrefs.GetInt(Const.BombTimes);
						value += 3;
						PlayerPrefs.SetInt(Const.BombTimes, value);
						int value2 = PlayerPrefs.GetInt(Const.Diamonds);
						value2 += 300;
						PlayerPrefs.SetInt(Const.Diamonds, value2);
						break;
					case "4":
                        // Cases "4" to "7" set the planet flags, report the purchase through
                        // GamePlay.OnBuyPassed and then load scene index 1.
                        PlayerPrefs.SetInt(Const.BuyPlanet, 1);
                        PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
                        myGUI.UnblockInterface();
                        GamePlay.OnBuyPassed(StoreProducts.BlackPlanet, 18);
                        Application.LoadLevel(1);
						break;
					case "5":
                        PlayerPrefs.SetInt(Const.BuyPlanet, 1);
                        PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
                        GamePlay.OnBuyPassed(StoreProducts.BlackPlanet, 36);
                        Application.LoadLevel(1);
						break;
					case "6":
                        PlayerPrefs.SetInt(Const.BuyPlanet, 1);
                        PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
                        myGUI.UnblockInterface();
                        GamePlay.OnBuyPassed(StoreProducts.BlackPlanet, 66);
                        Application.LoadLevel(1);
						break;
					case "7":
                        PlayerPrefs.SetInt(Const.BuyPlanet, 1);
                        // "7" sets the keys for every planet at once.
                        PlayerPrefs.SetInt(StoreProducts.AllPlanets.ToString(), 1);
                        PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
                        PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
                        PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
                        GamePlay.OnBuyPassed(StoreProducts.AllPlanets, 66);
                        Application.LoadLevel(1);
						break;
					case "8":
                        GamePlay.GateRestorationBought();
						break;
					case "9":
                        // Sets two PlayerPrefs flags named after the small gift-shop menu, then
                        // hides that menu.
                        PlayerPrefs.SetInt("MenulittleGiftShop", 1);
                        PlayerPrefs.SetInt("MenulittleGiftShopbuy", 1);
                        myGUI.HideMenu("MenulittleGiftShop");
						break;
					case "100":
						SoundManager.instance.fx.SetVolume(3f);
						SoundManager.instance.stackedFx.SetVolume(3f);
						SoundManager.instance.speech.SetVolume(3f);
						SoundManager.instance.background.SetVolume(3f);
						break;
					case "101":
						SoundManager.instance.fx.SetVolume(0);
						SoundManager.instance.stackedFx.SetVolume(0);
						SoundManager.instance.speech.SetVolume(0);
						SoundManager.instance.background.SetVolume(0);
						break;
					case "102":
						Application.Quit();
						break;			
		}
	}

    void Awake()
    {
        // Paid and HalfHalf builds mark all planets as bought on every start, so the purchase
        // check in LoadLevel always passes for them.
        switch (BuildSettings.Monetization)
        {
            case MonetizationState.Paid:
            case MonetizationState.HalfHalf:
                PlayerPrefs.SetInt(StoreProducts.AllPlanets.ToString(), 1);
                PlayerPrefs.SetInt(StoreProducts.RedPlanet.ToString(), 1);
                PlayerPrefs.SetInt(StoreProducts.BlackPlanet.ToString(), 1);
                PlayerPrefs.SetInt(StoreProducts.BrownPlanet.ToString(), 1);
                break;
        }

        Initialize();
        
        // Read again after Initialize, which has just written IsLightVersion for this device, so
        // this overrides the value from the static constructor.
        IsLightweightVersion = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0;
        IsIphoneVersion = PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0;

        // Uses slot 1 when no slot is stored; Persist then loads the chosen slot.
        if (PlayerPrefs.HasKey(SavedParam.Slot.ToString()))
        {
            GamePlay.Slot = (PersistSlot)PlayerPrefs.GetInt(SavedParam.Slot.ToString(), 1);
        }
        else
        {
            GamePlay.Slot = PersistSlot.Slot1;
        }

        Persist.LoadActualPersistSlot(GamePlay.Slot);
    }

    void Start()
    {
        // Cleared so ApplicationStateChanged does not pause the game while the new scene is still
        // being built.
        LevelInfoMenu.IsLevelLoaded = false;

        if (Application.loadedLevel == (int)Scenes.Menu)
        {
            // Resets time scale in the menu, so a pause left by a level does not carry into it.
            Time.timeScale = 1.0f;
        }

        // Creates PurchaseManager only when no instance exists, so there is one across scenes.
        if (PurchaseManager.Instance == null)
        {
            Instantiate(PurchaseManagerPrefab);
        }

        _updateCounter = 0;

        TowerCost.ClearTowerCounter();

        EventManager.onAfterLoad += GamePlay.OnAfterLoad;
        
        if (GameObject.Find("PluginPrefabs(Clone)") == null)
        {
            Instantiate(PluginPrefabs);
        }

        // Update does nothing until GameSettings reports Initialized, so this call gates the whole
        // staged start-up.
        GameSettings.initialize(this);
    }

    /// <summary>
    /// Polls the request once per frame. It ends true as soon as the request finishes without
    /// error. A failed request keeps looping and ends false once 4 seconds have passed; for
    /// example, a check started at 12.0 s with no reply gives up after 16.0 s.
    /// </summary>
    private IEnumerator TestConnection()
    {
        CoroutineWorking = true;
        var startTime = Time.realtimeSinceStartup;
        var ping = new WWW("http://www.connection-check.example/");
        while (true)
        {
            if (ping.isDone && string.IsNullOrEmpty(ping.error))
            {
                ThereIsConnection = true;
                ping.Dispose();
                break;
            }
            if (Time.realtimeSinceStartup - startTime > 4f)
            {
                ThereIsConnection = false; 
                ping.Dispose(); 
                break;
            }
            yield return null;
        }
        CoroutineWorking = false;
    }

    void Update()
    {
        if (!GameSettings.Initialized)
        {
            return;
        }

        // Runs at most one check every ten seconds of real time and never two at once; the timer
        // starts at 0, so the first check runs on the first initialized frame.
        if (!CoroutineWorking && Time.realtimeSinceStartup > ConnectionCheckerTimer)
        {
            ConnectionCheckerTimer = Time.realtimeSinceStartup + 10f;
            StartCoroutine(TestConnection());
        }

        // Stage order: loading screen, sound and GamePlay data; sky, frame and viewport; GUI;
        // sprites; menu scene or map; map loading; preloading; camera and GUI init; platform
        // services; finish events.
        if (_updateCounter < 10)
        {
            switch (_updateCounter)
            {
                case 0:
                    EventManager.reset();

                    // Show LoadingScreen
                    Instantiate(LoadingScreenPrefab, Vector3.zero, Quaternion.identity);

                    if (!IsLightweightVersion)
                    {
                        if (SoundManagerPrefab != null)
                        {
                            Instantiate(SoundManagerPrefab, Vector3.zero, Quaternion.identity);
                        }
                    }
                    else
                    {
                        if (SoundManagerLitePrefab != null)
                        {
                            Instantiate(SoundManagerLitePrefab);
                        }
                    }

                    GamePlay.Initialize();

                    GamePlay.GameProgress.LoadDataForSlots();

                    break;

                case 1:
                    if (Application.loadedLevel != (int)Scenes.Menu)
                    {
                        // Loads on all planets except Main Menu
                        Instantiate(SkyBoxPrefab);
                        MapFrame = Instantiate(MapFramePrefab, new Vector3(0, 0.03f, 0), Quaternion.identity) as GameObject;
                    }

                    // Loads everywhere planet view, star map and menu
                    _viewPort = Instantiate(ViewPortPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    SocialNetworkingManager.Instance.Init(Const.FacebookAppId, Const.TwitterConsumerKey, Const.TwitterConsumerSecret);
                    break;

                case 2:
                    Instantiate(IsIphoneVersion ? GuiIphonePrefab : GuiPrefab, Vector3.zero, Quaternion.identity);
                    break;

                case 3:
                    Instantiate(SpritesPrefab, Vector3.zero, Quaternion.identity);
                    break;
                
                case 4:
                    if (Application.loadedLevel == (int)Scenes.Menu)
                    {
                        Instantiate(MainMenuScenePrefab, Vector3.zero, Quaternion.identity);
                    }
                    else
                    {
                        _map = Instantiate(MapPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    }
                    break;

                case 5:
                    // While LoadMap has not finished, the counter is stepped back so the increment
                    // at the end leaves it at 5 and loading is retried next frame; scenes without
                    // a map pass straight through.
                    if (_map != null)
                    {
                        _map.GetComponentInChildren<Map>().LoadMap();
                        if (!_map.GetComponentInChildren<Map>().Loaded)
                        {
                            _updateCounter--;
                        }
                    }
                    break;

                case 6:
                    if (_map != null)
                    {
                        _map.GetComponentInChildren<Map>().PreloadObjects();
                    }
                    break;

                case 7:
                    // Needs _viewPort from stage 1; runs only after the GUI and map exist.
                    _viewPort.GetComponentInChildren<CameraGame>().Init();
                    myGUI.Init();
                    break;

                case 8:
                    SomeShittyAdditionalInitializationThatNeedToBeAfterMainInitialization();
                    break;

                case 9:
                    // Stage 9 notifies listeners once every earlier stage has run.
                    if (EventManager.onSceneLoadFinished != null)
                    {
                        EventManager.onSceneLoadFinished();
                    }

                    if (EventManager.GateRestoreCountUpdated != null)
                    {
                        EventManager.GateRestoreCountUpdated();
                    }
                    break;
            }

            // In the lite version, the sound delay grows by the current Time.time on each of the
            // first ten frames.
            if (IsLightweightVersion)
            {
                SoundManager.LightVersionCurrentSoundDelay += Time.time;
            }
        }

        // Runs every frame, including frames where a stage retries, so after stage 9 the counter
        // only rises and no stage runs again.
        _updateCounter++;
    }

    /// <summary>
    /// Starts Game Center sign-in if it is available and no player is signed in. Then restarts
    /// Flurry: a session from an earlier scene is ended first, and only the first session enables
    /// AppCircle.
    /// </summary>
    private void SomeShittyAdditionalInitializationThatNeedToBeAfterMainInitialization()
    {
        if (GameCenterBinding.isGameCenterAvailable() && !GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.authenticateLocalPlayer();
        }

        if (_flurrySessionStarted)
        {
            FlurryBinding.endSession();
        }
        else
        {
            FlurryBinding.enableAppCircle("com.lansarix.totaldefense3diphoneappcircle");
        }

        FlurryBinding.startSession(BuildSettings.FlurryId);
        FlurryBinding.setVersionName(string.Format("{0}.{1}", BuildSettings.AndroidBundleVersion, BuildSettings.FlurryVersion));

        _flurrySessionStarted = true;
    }
    
    /// <summary>
    /// Changes scene through the Loader scene. A non-menu scene on a planet that is not bought
    /// opens the purchase menu instead and loads nothing.
    /// </summary>
    public static void LoadLevel(string level)
    {
        Persist.LoadedAtLeastOneTime = false;

        PlanetType planetType = PlanetType.Planet1Green;

        try
        {
            // Finds the planet whose mission list contains a scene with this name; if the lookup
            // throws, Planet1Green is used.
            planetType = Const.PlanetMissionDict.Where(x => x.Value.Any(y => y.SceneName == level)).FirstOrDefault().Key;
        }
        catch {
            Debug.Log("Oh shi... exception!");
			planetType = PlanetType.Planet1Green;
        }

        // Any scene whose lower-cased name contains "menu" skips the purchase check.
        if (!level.ToLower().Contains("menu") && !PurchaseManager.IsPlanetPurchased(planetType))
        {
            myGUI.HideAllMenus();
            MenuPurchase.CurrentPreceeder = MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay;
            myGUI.ShowMenu("MenuPurchase");
            return;
        }

        myGUI.ShowMenu("LoadingMenu");

        // Listeners run before tweens are stopped and events are reset.
        if (EventManager.onBeforeLevelLoading != null)
        {
            EventManager.onBeforeLevelLoading();
        }
        iTween.Stop();
        EventManager.reset();
        // A mission started from the menu: the stars before it (see GamePlay.OnGuiInitialized).
        if (Application.loadedLevel == (int)Scenes.Menu)
            GamePlay.StarsCountBeforeGame = GamePlay.GameProgress.GetTotalStars();
        LevelToLoad = level;
        
        Application.LoadLevel("Loader");
    }

    public static void LoadMenuLevel()
    {
        LoadLevel(Const.menuSceneName);
    }

    /// <summary>
    /// Reloads by name, so it goes through the same purchase check as any other LoadLevel call.
    /// </summary>
    public static void ReloadCurrentLevel()
    {
        Persist.LoadedAtLeastOneTime = false;

        GamePlay.IsNewGame = true;

        LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Puts every planet's missions in one list ordered by PlanetType value and loads the mission
    /// after the current scene, or the menu after the last mission. Every PlanetType needs an entry
    /// in PlanetMissionDict or the indexer throws. If the current scene is not a mission, nothing
    /// happens.
    /// </summary>
    public static void LoadNextLevel()
    {
        GamePlay.IsNewGame = true;

        var missionScenesOrdered = new List<PlanetMissionParam>();

        PlanetType[] planetOrdered = (PlanetType[])Enum.GetValues(typeof(PlanetType));

        string currentLevel = Application.loadedLevelName;

        foreach (PlanetType planet in planetOrdered)
        {
            missionScenesOrdered.AddRange(Const.PlanetMissionDict[planet]);
        }

        for (int i = 0; i < missionScenesOrdered.Count; i++)
        {
            if (missionScenesOrdered[i].SceneName == currentLevel)
            {
                if (i + 1 < missionScenesOrdered.Count)
                {
                    LoadLevel(missionScenesOrdered[i + 1].SceneName);
                }
                else
                {
                    LoadMenuLevel();
                }
                return;
            }
        }
    }

    public static string GetCurrentLevel()
    {
        return Application.loadedLevelName;
    }

    /// <summary>
    /// Returns the first planet whose missions include the current scene, and Planet1Green for
    /// menus or unknown scenes.
    /// </summary>
    public static PlanetType GetCurrentPlanet()
    {
        string currentLevel = GetCurrentLevel();

        foreach (KeyValuePair<PlanetType, PlanetMissionParam[]> pair in Const.PlanetMissionDict)
        {
            foreach (PlanetMissionParam param in pair.Value)
            {
                if (param.SceneName == currentLevel)
                {
                    return pair.Key;
                }
            }
        }

        return PlanetType.Planet1Green;
    }

    /// <summary>
    /// Acts only when pausing and passes isActive = false.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            ApplicationStateChanged(!pause);
        }
    }

    /// <summary>
    /// Losing focus is handled like pausing unless the debug flag turns it off.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            if (!BuildSettings.DebugDisableSaveOnApplicationFocusLost)
            {
                ApplicationStateChanged(focus);
            }
        }        
    }

    /// <summary>
    /// Sound is adjusted first, even in debug builds and menus; the game itself is paused only in
    /// release builds, outside the menu, once a level has loaded.
    /// </summary>
    private static void ApplicationStateChanged(bool isActive)
    {
        if (GamePlay.DontUnpauseOnUnpause)
        {
            return;
        }

        if (SoundManager.instance != null)
        {
            // Make sure MediaPlayer doesn't resume it's MP3 sound playback
            if (!MediaPlayerBinding.isPlaying())
            {
                // Saved volumes default to 0.5, and speech uses the effects volume key.
                SoundManager.instance.background.SetVolume(Persist.GetValue(SavedParam.MusicVolume.ToString(), 0.5f));
                SoundManager.instance.fx.SetVolume(Persist.GetValue(SavedParam.FxVolume.ToString(), 0.5f));
                SoundManager.instance.speech.SetVolume(Persist.GetValue(SavedParam.FxVolume.ToString(), 0.5f));
            }
            else
            {
                // All three channels are muted while the device media player is playing.
                SoundManager.instance.background.SetVolume(0f);
                SoundManager.instance.fx.SetVolume(0f);
                SoundManager.instance.speech.SetVolume(0f);
            }
        }

        // Disable pause/unpause during game if build is debug
        if (Debug.isDebugBuild)
        {
            return;
        }

        // Skip pausing/unpausing during menu loading and in menu levels
        if (Application.loadedLevel == (int)Scenes.Menu)
        {
            return;
        }
        if (!LevelInfoMenu.IsLevelLoaded)
        {
            return;
        }
        
        if (isActive)
        {
            GamePlay.UnpauseGame();
        }
        else
        {
            GamePlay.PauseGame();
        }
    }
}
