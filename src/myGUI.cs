using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Интерфейс.
/// </summary>
public sealed class myGUI : MonoBehaviour
{
    /// <summary>
    /// Синглтон.
    /// </summary>
    static myGUI _inst;

    /// <summary>
    /// Длительность появления/исчезновения фона.
    /// </summary>
    [SerializeField]
    float _fadeTime = 2f;

    /// <summary>
    /// Объект фона, выцветающего/появляющегося при
    /// открытии/закрытии меню.
    /// </summary>
    [SerializeField]
    GameObject _fadingBackgroundPrefab;

    /// <summary>
    /// Префабы всех используемых в игре меню. В списке не обязательно должны
    /// присутствовать все возможные меню.
    /// </summary>
    public List<GameObject> MenuPrefabs;

    /// <summary>
    /// Ссылка на скрипт Hud.
    /// </summary>
    private Hud _hudScript;

    /// <summary>
    /// Инициализирована ли менюшка. Настраивается только в методе Init и
    /// изначально всегда false.
    /// </summary>
    private bool _inited;

    /// <summary>
    /// Словарь экземпляров меню. Изначально пуст, но например меню-опции
    /// создается только после обращения к нему. Ключом является имя объекта
    /// меню в иерархии.
    /// </summary>
    private Dictionary<string, Container> _menus;

    #region Local Variables
    /// <summary>
    /// Нажатие средней кнопки мыши.
    /// 0 - не нажата
    /// 2 - нажата
    /// </summary>
    public static int clickstate = 0;

    /// <summary>
    /// Отображается кнопка просмотра тест-флайт результатов.
    /// </summary>
    public static bool TestFlightBlock = false;

    /// <summary>
    /// Нужно ли отобразить бокс с предложением восствановить засейвленный
    /// определенным образом ворота.
    /// </summary>
    public static bool ShowRestoreGateBox;

    /// <summary>
    /// Имя последнего загруженного уровня.
    /// </summary>
    private static string _lastLoadedLevelName = string.Empty;

    /// <summary>
    /// Ссылка на объект фона, выцветающего/появляющегося при
    /// открытии/закрытии меню.
    /// </summary>
    private static Fader _fadingBackground = null;

    /// <summary>
    /// Блокировка игрового интерфейса и остановка времени.
    /// </summary>
    private static bool _interfaceBlocked = false;

    /// <summary>
    /// Предыдущий Time.timeScale. Используется для сохранения значения этой
    /// переменной перед блокированием интерфейса и установкой Time.timeScale
    /// = 0, заглушки.
    /// </summary>
    private static float _storedTimeScale = 0f;
    #endregion

    #region Properties
    /// <summary>
    /// Синглтон.
    /// </summary>
    static myGUI Inst
    {
        // Lazily finds the scene object named "GUI" and caches its myGUI. That object must exist:
        // GameObject.Find returns null otherwise, and GetComponent on null throws.
        get { return _inst ?? (_inst = GameObject.Find("GUI").GetComponent<myGUI>()); }
        set { _inst = value; }
    }

    /// <summary>
    /// Есть ли на данный момент хоть одно активное блокирующие меню. См.
    /// MenuBase.IsAnyBlockingMenuActive.
    /// </summary>
    public static bool IsAnyBlockingMenuActive
    {
        get { return MenuBase.IsAnyBlockingMenuActive; }
    }

    /// <summary>
    /// Возвращает имя активного меню. Если меню нет - вернет null.
    /// </summary>
    public static string HighestBlockingMenuName
    {
        get { return MenuBase.HighestBlockingMenuName; }
    }

    /// <summary>
    /// Проинициализирована ли менюшка.
    /// </summary>
    public static bool Initialized
    {
        // Reads the field rather than Inst, so asking whether the GUI is ready never triggers the
        // scene lookup.
        get { return _inst != null && _inst._inited; }
    }

    /// <summary>
    /// Возвращает трансформ синглтона.
    /// </summary>
    public static Transform MyTransform
    {
        get { return Inst.transform; }
    }

    /// <summary>
    /// Ссылка на скрипт HUD. Если гуи еще не проинициализирован - метод вернет
    /// null.
    /// </summary>
    public static Hud HUD
    {
        get
        {
            // Before Init this logs and returns null instead of throwing, so callers must handle a
            // null HUD.
            if (Inst._inited)
                return Inst._hudScript;

            Debug.Log("ERROR: GUI wasnt inited");
            return null;
        }
    }

    /// <summary>
    /// Возвращает длительность появления/исчезновения фона.
    /// </summary>
    public static float BackgroundFadeTime
    {
        get { return Inst._fadeTime; }
    }
    #endregion
    #region Methods/MonoBehaviour
    public void Start()
    {
        // Replaces any instance cached by an earlier lookup. _inited is reset so that Init builds
        // the menus again for this scene.
        Inst = this;
        _inited = false;

        GameObject unused = new GameObject("UnusedObjects");
        unused.transform.parent = MyTransform;
    }

    #region Init
    /// <summary>
    /// Инициализирует интерфейс. Настраивает ссылки на главные
    /// компоненты Гуи.
    /// </summary>
    public static void Init()
    {
        // Уже проинициализировано? Отмена.
        if (Inst._inited)
            return;

        // На каждый новый уровень меню стирается информация о блокирующих
        // меню.
        MenuBase.ClearBlockingMenus();

        // Словарь для хранения меню-экземпляров.
        Inst._menus = new Dictionary<string, Container>();

        // Если само приложение сейчас находится в меню.
        if (Application.loadedLevel == (int)Scenes.Menu)
        {
            // Локальная переменная контейнера с параметрами меню.
            Container container;

            // Блекаут фона.
            if (_inst._fadingBackgroundPrefab != null)
            {
                // The backdrop is created only in the menu scene, and only when a prefab is
                // assigned.
                Container fadeBackContainer =
                    ObjectPool.Get(_inst._fadingBackgroundPrefab);
                
                // Если установленная в префабе ширина отличается от ширины
                // экрана, корректно выцветет лишь центр экрана, остальное
                // будет бликом. Это неудобно, поэтому ставлю полную ширину
                // экранов.
                fadeBackContainer.Image.SetImageSize(
                    new Vector2(Const.ScreenWidth * 3, Const.ScreenHeight * 3));

                fadeBackContainer.WakeUp(
                    MyTransform, new Vector3(Const.ScreenWidth, Const.ScreenHeight));

                // Kept in a static field so the static FadeBackground overloads can reach it.
                _fadingBackground = fadeBackContainer.Image.Fader;
            }

            // Опрашиваем игрока.
            AskReview();

            // Если предыдущим был запущен не уровень.
            if (_lastLoadedLevelName.Contains("Menu") ||
                string.IsNullOrEmpty(_lastLoadedLevelName))
            {
                // Выходим из главного меню в месиво будет проще.
                GamePlay.GameExitFromMenu = true;
                // An empty name means this is the first Init since launch. A name containing
                // "Menu" means the previous scene was not a mission.
                container = GetMenuInstance("MenuMain");
                FadeBackground(0.5f);
            }
                // Если закончились все уровни под черной планетой.
            else if ((_lastLoadedLevelName.ToLower() ==
                Const.PlanetMissionDict[PlanetType.Planet4Black]
                [Const.PlanetMissionDict[PlanetType.Planet4Black].Length - 1].SceneName.ToLower()) && (GamePlay.LastGameState == GameState.Win))
            {
                // Shown only after a win on the last mission in the black-planet list. The scene
                // names are compared case-insensitively.
                container = GetMenuInstance("MenuCongratulations");
                FadeBackground(0);
            }
                //  Если есть свободные очки умений.
            else if (GamePlay.SkillManager.SkillPoints > 0 && !GamePlay.GameExitFromMenu && !GamePlay.SkillManager.AreAllSkillsMaxed())
            {
                // Set before the menu is shown, so the skills menu records that it follows a game.
                MenuSkills.Preceeder = MenuSkillsPreceeder.Game;
                container = GetMenuInstance("MenuSkills");
                FadeBackground(0.5f);
            }
            else
            {
                // Если уровень был запущен - отображаем главное меню с
                // выбором миссий.
                container = GetMenuInstance("MenuMissions");
                FadeBackground(0);
            }

            // Every name chosen above must exist in MenuPrefabs. GetMenuInstance returns null for
            // an unknown name, and WakeUp would then fail.
            container.WakeUp(Vector3.zero);
            container.Menu.Show();
        }
        else
        {
            // Локальная переменная для ускорения парсинга контейнера.
            Container turret_menu = GetMenuInstance("MenuBuildTurret");
            // In a level scene the build-turret menu is shown at once. The next-wave menu is only
            // woken, not shown.
            turret_menu.WakeUp(Vector3.zero);
            turret_menu.Menu.Show();

            Container next_wave_menu = GetMenuInstance("MenuNextWave");
            next_wave_menu.WakeUp(Vector3.zero);

            // HUD инициализируем последним на всякий случай.
            Container hud = GetMenuInstance("HUD");
            hud.WakeUp(Vector3.zero);
            // The HUD property returns this reference only after _inited is set below.
            Inst._hudScript = hud.myGameObject.GetComponent<Hud>();
        }

        Inst._inited = true;
        // Must stay after AskReview and the branch above, because both read the previous scene
        // name stored here.
        _lastLoadedLevelName = Application.loadedLevelName;

        // Raised last, so subscribers see _inited as true and the HUD already assigned.
        if (EventManager.GuiInitialized != null)
            EventManager.GuiInitialized();
    }
    #endregion

    #region Fading Background
    /// <summary>
    /// Настраивает изменение прозрачности фона.
    /// </summary>
    /// <param name="targetAlpha">Целевое значение альфы [0..1].
    /// 1 = совсем прозрачный, 0 - непрозрачный.</param>
    /// <param name="fadeTime">Продолжительность исчезновения\появления фона.</param>
    public static void FadeBackground(float targetAlpha, float fadeTime)
    {
        // Does nothing until Init has created a backdrop.
        if (_fadingBackground == null)
            return;
        _fadingBackground.Fade(targetAlpha, fadeTime);
    }

    /// <summary>
    /// Настраивает изменение прозрачности фона. Время совпадает с значением
    /// из инспектора.
    /// </summary>
    /// <param name="targetAlpha">Целевое значение альфы [0..1].
    /// 1 = совсем прозрачный, 0 - непрозрачный.</param>
    public static void FadeBackground(float targetAlpha)
    {
        if (_fadingBackground == null)
            return;
        _fadingBackground.Fade(targetAlpha, Inst._fadeTime);
    }
    #endregion
    #region Menus' Logic
    /// <summary>
    /// Заставляет все играх\паузах\опциях меню переключиться в состояние
    /// Hide без анимаций. Вызывается при выходе\перезапуске\восстановлении уровня.
    /// </summary>
    public static void HideAllPauseMenus()
    {
        HideMenu("MenuQuit");
        HideMenu("MenuRestart");
        HideMenu("MenuSoundGame");
        HideMenu("ScreenMenu");
        HideMenu("MenuSoundGame");
        // Also clears the build-menu button's open flag.
        BuildMenuButtonSetting.openorclose = false;
    }
    /// <summary>
    /// Does the same as HideAllPauseMenus, but leaves MenuSoundGame and the build-button flag
    /// untouched.
    /// </summary>
    public static void HideAllPauseMenussound()
    {
        HideMenu("MenuQuit");
        HideMenu("MenuRestart");
        HideMenu("ScreenMenu");
    }
    /// <summary>
    /// Открыто ли одно из меню из ряда MenuQuit, MenuRestart, MenuSoundGame,
    /// ScreenMenu?
    /// </summary>
    public static bool IsAnyPauseMenuActive()
    {
        // Stops at the first active menu. Each check may create the menu from the pool, because
        // IsActiveMenu goes through GetMenuInstance.
        return IsActiveMenu("MenuQuit") ||
             IsActiveMenu("MenuRestart") ||
             IsActiveMenu("MenuSoundGame") ||
             IsActiveMenu("ScreenMenu")||
             IsActiveMenu("MenuSoundGame");
    }
    #endregion
    #region Reviews

    /// <summary>
    /// Опрашивает игрока с целью получения отзыва в гугул плей.
    /// </summary>
    private static void AskReview()
    {
        // If this build has no review link, the player is never asked.
        if (string.IsNullOrEmpty(BuildSettings.LinkToReview))
            return;

        // Выявляем номер последнего загруженного уровня.
        int lastLevel = 0;
        // Scans the missions of every planet. If a scene name occurs more than once, the last
        // match wins. No match leaves 0, which blocks the prompt. Example: a win on missions 2, 4
        // or 6 asks for a review, while missions 1 and 3 or any loss never do.
        foreach (var planet in Const.PlanetMissionDict)
            foreach (var mission in
                from mission in planet.Value where mission.SceneName == _lastLoadedLevelName select mission)
                lastLevel = mission.Index;

        // Уточняем: был пройден уровень (проиграли новичку - не повод спрашивать), а номер уровня - 
        // четный (нам важны уровни вида 2, 4, 6 ...).
        if (lastLevel > 0 && lastLevel % 2 == 0 && GamePlay.LastGameState == GameState.Win)
            EtceteraPluginManager.Instance.AskForReview(0, 0, 1, Strings.Get(520), Strings.Get(521), BuildSettings.LinkToReview, BuildSettings.IsAmazonBuild);
    }

    #endregion
    #region Communication
    /// <summary>
    /// Передает команду каждому из активных меню. 
    /// </summary>
    /// <param name="args">Cобственно строка команды + доп.
    /// параметры\переменные.</param>
    public static void Command(Hashtable args)
    {
        // Операция только после инита гуи.
        if (!Inst._inited)
            return;

        // При вызове с "ActivateMenu" открывает меню (переключает состояние в
        // Show).
        if (args.Contains("ActivateMenu"))
            ShowMenu((string)args["ActivateMenu"]);

        // При вызове с "HideMenu" заставляет меню закрыться 
        // (переключает состояние в Hide).
        if (args.Contains("HideMenu"))
            HideMenu((string)args["HideMenu"]);
        
        // Растаскиваем по активным меню.
        foreach (var entry in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
            entry.Value.Menu.Command(args);
    }

    #endregion
    #region Show Hide Menu

    /// <summary>
    /// Переключает ouput выбранного меню в Show Forced. FocusLost остльных
    /// меню при этом устанавливается в true. Даже если меню уже открыто -
    /// метод его не закроет, переключив стейт в ForcedShow.
    /// </summary>
    /// <param name="menuName">Имя открываемого меню в иерархии. Например,
    /// "MenuOptions".</param>
    public static Container ShowBillingMenu(string menuName)
    {
        Container menuContainer = GetMenuInstance(menuName);
        // Same steps as ShowHideMenu with isShow = true.
        menuContainer.WakeUp(Vector3.zero);
        menuContainer.Menu.Show();

        // Перебираю все открытые меню.
        foreach (var entry in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
            entry.Value.Menu.FocusLost = true;

        return menuContainer;
    }

    /// <summary>
    /// Заставляет заданное меню открыться.
    /// </summary>
    /// <param name="menuName">
    /// Имя открываемого меню в иерархии. Например, "MenuOptions").</param>
    /// <returns>
    /// Ссылка на экземпляр открытого меню.
    /// </returns>
    public static Container ShowMenu(string menuName)
    {
        return ShowHideMenu(menuName, true);
    }

    /// <summary>
    /// Заставляет меню закрыться и переключиться в состояние Hide.
    /// Само меню никуда не исчезает, а лишь переключает аутпут в отрицательное.
    /// </summary>
    /// <param name="menuName">Имя закрываемого меню в иерархии. Например,
    /// "MenuOptions".</param> 
    public static void HideMenu(string menuName)
    {
        ShowHideMenu(menuName, false);
    }
    /// <summary>
    /// Закрывает все открытые меню.
    /// </summary>
    public static void HideAllMenus()
    {
        // Only menus whose IsActive is true are hidden. Unlike Command and ProcessTouch, the alive
        // flag is not checked here.
        foreach (var entry in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.Menu.IsActive))
            entry.Value.Menu.Hide();
    }

    public static void SetActiveMenu(string menuName, bool isActive)
    {
        // Sets the flag directly, without Show or Hide animations or focus changes. The instance
        // is created on first use.
        Container container = GetMenuInstance(menuName);
        container.Menu.IsActive = isActive;
    }

    /// <summary>
    /// Заставляет меню открыться\закрыться в зависимости от флага.
    /// </summary>
    /// <param name="menuName">Имя закрываемого\открываемого меню в
    /// иерархии.</param>
    /// <param name="isShow">Закрывается или открывается меню</param>
    /// <returns>Положительный или отрицательный аутпут в зависимости
    /// от входного флага</returns>
    private static Container ShowHideMenu(string menuName, bool isShow)
    {

        // Ссылка на инстанцированный по имени префаб.
        Container menuContainer = GetMenuInstance(menuName);

        // Если надо открыть меню.
        if (isShow)
        {
            menuContainer.WakeUp(Vector3.zero);
            menuContainer.Menu.Show();

            // Every alive menu in the dictionary gets FocusLost, possibly including the one just
            // opened.
            foreach (
                var entry in
                Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
                entry.Value.Menu.FocusLost = true;

            return menuContainer;
        }
        else
        {
            // Hiding a menu that was never opened still creates it from the pool first.
            menuContainer.Menu.Hide();

            // The hide path always returns null.
            return null;
        }
    }

    /// <summary>
    /// Считывает состояние активности объекта.
    /// </summary>
    public static bool IsActiveMenu(string menuName)
    {
        Container menuContainer = GetMenuInstance(menuName);

        // The null check makes an unknown name count as inactive instead of throwing.
        return menuContainer != null && menuContainer.Menu.IsActive;
    }

    #endregion

    #region Instance Retrieval
    /// <summary>
    /// Ищет префаб в бандле по имени. Префаб инстанцируется, деактивируется
    /// и сохраняется в словарь.
    /// </summary>
    /// <param name="menuName">Имя префаба.</param>
    /// <returns>Ссылку на префаб после проверок на загруженность префаба и
    /// его контейнера в память.</returns>
    public static Container GetMenuInstance(string menuName)
    {
        Container menuInstance;

        // Попытка найти экземпляр в словаре.
        if (!Inst._menus.TryGetValue(menuName, out menuInstance))
        {
            // Prefabs are matched by exact object name. Names must be unique, because a second
            // match would make Dictionary.Add throw.
            foreach (var prefab in
                from prefab in Inst.MenuPrefabs where prefab.name == menuName select prefab)
            {
                menuInstance = ObjectPool.Get(prefab);
                Inst._menus.Add(menuName, menuInstance);
            }
        }
        // Returns null when the menu is not cached and no prefab matches. Nothing is cached in
        // that case, so later calls search the prefabs again.
        return menuInstance;
    }
    #endregion
    #region Touch
    /// <summary>
    /// Отправляет никогда не null информацию о касаниях всем активным меню.
    /// При этом все активные пункты меню (item) опрашиваются о вхождении
    /// координаты касания в активную зону пункта меню.
    /// </summary>
    /// <param name="pos">Позиция касания.</param>
    /// <param name="phase">Стадия касания: Move, Up, Down, Cancel etc.</param>
    public static void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
        // Ждем инита гуи.
        if (!Inst._inited)
            return;

        // Every alive menu receives every touch, in dictionary order. There is no early stop once
        // a menu handles it.
        foreach (var entry in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
            entry.Value.Menu.ProcessTouch(pos, phase);
    }
    #endregion
    #region Blocking Menu
    /// <summary>
    /// Если меню с таким именем уже есть в спике блокирующих - вернетфолс при
    /// добавлении, не реагируя иначе. Если при этом блокирующих меню до этого
    /// небыло - блокирует ввод (InputManager.Mode = Mode.Processing) и ставит
    /// таймскейл на 0. Таймскейл будет установлен на Inst._timeScale = 1f; по
    /// умолчанию, если установлен не был. Иначе останется предыдущее значение.
    /// </summary>
    /// <param name="name">имя добавляемого блокирующего меню</param>
    public static void SetBlockingMenu(string name)
    {
        // Blocking-menu state lives in MenuBase; this is only a static entry point to it.
        MenuBase.SetBlockingMenu(name);
    }

    /// <summary>
    /// Удаляет запись из списка блокирующих меню. Если при этом блокирующих
    /// меню не осталось - вернет true, разблокирует ввод и стартанет таймскейл
    /// обратно в то значение, которое было установлено до последнего
    /// добавления. Чтобы менюшки (например паузы) не затирали игровые таймскейлы
    /// замудрил такую конструкцию.
    /// </summary>
    /// <param name="name">имя удаляемого блокирующего меню</param>
    public static void RemoveBlockingMenu(string name)
    {
        MenuBase.RemoveBlockingMenu(name);
    }
    /// <summary>
    /// Блокирует игровой интерфейс и ставит таймскейл в ноль.
    /// </summary>
    public static void BlockInterface()
    {
        // While DontUnpauseOnUnpause is set, both BlockInterface and UnblockInterface do nothing,
        // so time scale and input stay as they are.
        if (GamePlay.DontUnpauseOnUnpause)
            return;

        // Repeated calls do not stack. The scale is saved only on the first call, so a second call
        // cannot overwrite it with 0.
        if (_interfaceBlocked)
            return;


        FingerManager.BlockFingerManager();
        // Saved before zeroing. For example, a 2x game speed is stored as 2 and restored on
        // unblock.
        _storedTimeScale = Time.timeScale;
        Time.timeScale = 0f;



        _interfaceBlocked = true;
    }

    /// <summary>
    /// Убирает блокировку игрового интерфейса и таймскейл обратно в значение,
    /// установленное перед BlockInterface.
    /// </summary>
    public static void UnblockInterface()
    {
        if (GamePlay.DontUnpauseOnUnpause)
            return;

        if (!_interfaceBlocked)
            return;

        _interfaceBlocked = false;
        // The saved scale is restored only if time is still stopped. A nonzero scale set while
        // blocked is kept.
        if (Time.timeScale == 0)
            Time.timeScale = _storedTimeScale;


        FingerManager.UnblockFingerManager();
    }
    #endregion

    private void OnGUI()
    {
        // While blocked, an empty full-screen IMGUI box is drawn over the screen.
        if (_interfaceBlocked)
        {
            GUI.Box(
                new Rect(0, 0, Screen.width, Screen.height),
                GUIContent.none);
        }
    }
}
#endregion
