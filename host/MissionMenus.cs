using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Placeholder;

namespace Host;

/// <summary>
/// The menus of a mission scene: the HUD, the build and upgrade menus, the next-wave strip, the
/// mission intro, the end screen and the pause and confirm menus.
/// </summary>
public sealed partial class Menus
{
    /// <summary>
    /// The turret prefabs of the four build buttons (minigun, rocket launcher, diz, radar), in
    /// the build menu's order.
    /// </summary>
    public GameObject[] BuildTurrets { get; private set; }

    private void AddMissionMenus()
    {
        BuildTurrets = new[]
        {
            Turret(XmlTagsUnitType.minigun, typeof(TowerGunController)),
            Turret(XmlTagsUnitType.rlauncher, typeof(TowerGunController)),
            Turret(XmlTagsUnitType.diz, typeof(TowerGunController)),
            Turret(XmlTagsUnitType.radar, typeof(RadarGunController)),
        };
        GameObject towerInfo = TowerInfo();

        Add(Hud(towerInfo));
        Add(NextWave());

        // MenuBuildTurret: its code puts it at (386, 599) on the iPhone layout; the four turret
        // buttons in a row, OK and Cancel placed by the code next to the chosen tile.
        GameObject build = Menu<MenuBuildTurret>("MenuBuildTurret", buttons: new[]
        {
            BuildItem(1, BuildTurrets[0]), BuildItem(2, BuildTurrets[1]), BuildItem(3, BuildTurrets[2]), BuildItem(4, BuildTurrets[3]),
            Button<BuildMenuButtonOk>(90, 60), Button<BuildMenuButtonCancel>(90, 60),
        });
        build.GetComponent<MenuBuildTurret>()._buttonPositions = new List<Vector2> { new Vector2(-120, 0), new Vector2(0, 0), new Vector2(120, 0), new Vector2(240, 0) };
        build.GetComponent<MenuBuildTurret>().diggerPrefab = Pooled("Digger", typeof(DiggerController));
        Add(build);

        // MenuUpgradeTurret: its code places promote, the two upgrades and sell around its centre;
        // a touch outside it hides it. Promote shows its name (ButtonPromote relabels it); each
        // upgrade puts its own turret in the selected one's place (here the minigun's two).
        GameObject upgrade = Menu<MenuUpgradeTurret>("MenuUpgradeTurret", 512, 384, new[]
        {
            Button<ButtonPromote>(150, 60).Set<ButtonPromote>("StringID", 5), // "Promote"
            Button<ButtonUpgradeTear2>(150, 60).Set<ButtonUpgradeTear2>("TurretToSpawn", Turret(XmlTagsUnitType.spark, typeof(TowerGunController))),
            Button<ButtonUpgradeTear2>(150, 60, "T3").Set<ButtonUpgradeTear2>("TurretToSpawn", Turret(XmlTagsUnitType.mortar, typeof(TowerGunController))),
            Button<ButtonSell>(150, 60).Set<ButtonSell>("StringID", 7), // "Sell {0}"
        });
        upgrade.GetComponent<MenuBase>().hideOnFocusLoss = true;
        upgrade.GetComponent<MenuBase>().activeZoneSize = new Vector2(520, 300);
        Add(upgrade);

        // LevelInfoMenu: the mission briefing (a LoadedLevelTextBox); any touch ends the intro.
        Add(Menu<LevelInfoMenu>("LevelInfoMenu", buttons: new[] { Button<HUD_DummyButton>(400, 200).At(512, 384) })
            .Set<LevelInfoMenu>("LoadedLevelBlock", LoadedLevelInfo("LoadedLevelBlock", null)));

        Add(EndMission());

        // MenuQuit also offers the retry (ButtonMenuEndMissionRetry asks through MenuRestart when
        // it is pressed outside the end screen), as a part of itself under OK and No.
        GameObject quit = ConfirmMenu("MenuQuit", Block<QuitBlock>(), Block<ButtonBlock>(Button<QuitMenuButtonOk>(), Button<QuitMenuButtonNo>()));
        Child(quit, "ButtonMenuEndMissionRetry", typeof(ButtonMenuEndMissionRetry)).At(0, -90)
            .Set<ButtonBase>("ButtonSize", new Vector2(140, 50)).Set<BlinkingButton>("_blinkPrefab", _image);
        Add(quit);
        Add(ConfirmMenu("MenuRestart", Block<RestartBlock>(), Block<ButtonBlock>(Button<RestartMenuButtonOk>(), Button<RestartMenuButtonNo>())));
        Add(ConfirmMenu("MenuBuyLifeConfirm", Block<PopupButtonBlock>(Button<BuyLifeButtonOk>(), Button<PopupButtonNo>())));
        Add(ConfirmMenu("MenuBuyMoneyConfirm", Block<PopupButtonBlock>(Button<BuyMoneyButtonOk>(), Button<PopupButtonNo>())));
        Add(ConfirmMenu("MenuBuyResourceConfirm", Block<PopupButtonBlock>(Button<BuyResourceButtonOk>(), Button<PopupButtonNo>())));
        Add(ConfirmMenu("MenuBuyGateLifeConfirm", Block<PopupButtonBlock>(Button<BuyGateButtonOk>(), Button<PopupButtonNo>())));

        // MenuSoundGame: the in-game sound options. myGUI.HideAllPauseMenus hides it whether or
        // not it was ever shown, which a robot-hand menu cannot take, so it is the plain pause
        // menu carrying the two sound blocks and the music picker as parts of itself.
        GameObject sound = ConfirmMenu("MenuSoundGame");
        Child(sound, "SoundBlockFx", typeof(SoundBlock)).At(0, 150);
        SoundBlockParts(sound.transform.Find("SoundBlockFx").gameObject, "GameSoundFx", SoundType.FX);
        Child(sound, "SoundBlockMusic", typeof(SoundBlock)).At(0, -20);
        SoundBlockParts(sound.transform.Find("SoundBlockMusic").gameObject, "GameSoundMusic", SoundType.Music);
        Child(sound, "ButtonIPOD", typeof(ButtonIPOD)).At(0, -200).Set<ButtonIPOD>("ButtonSize", new Vector2(140, 50));
        Add(sound);

        // ScreenMenu: the screenshot screen (it centres itself) with back and the two share
        // buttons.
        Add(Menu<MenuScreenshot>("ScreenMenu")
            .Set<MenuScreenshot>("commonPrefabs", new[] { Button<ScreenMenuButtonBack>(), Button<ScreenshotMenuFacebookButton>(), Button<ScreenshotMenuTwitterButton>() })
            .Set<MenuScreenshot>("commonPositions", new[] { new Vector2(0, -250), new Vector2(-200, -250), new Vector2(200, -250) }));
    }

    /// <summary>
    /// The HUD (never shown, only woken, so it stands at its InitialPosition, the top centre of the
    /// screen): thirteen buttons in the order Hud's code uses them, the money/tech/lives
    /// indicators (whose icons are the buy buttons) and the pause info. ButtonPositions are given
    /// before the shift Hud.PostWakeUp adds (Const.ScreenWidthDelta, -64 on the iPhone layout).
    /// </summary>
    private GameObject Hud(GameObject towerInfo)
    {
        GameObject hud = Menu<Hud>("HUD", 512, 768, new[]
        {
            Button<BuildMenuButtonPause>(90, 60).Set<BuildMenuButtonPause>("towerInfoPrefab", towerInfo.GetComponent<MenuTowerInfo>()),  // 0
            Button<BuildMenuButtonTime>(90, 60).Set<BuildMenuButtonTime>("towerInfoPrefab", towerInfo.GetComponent<MenuTowerInfo>()),    // 1: ButtonTime
            Button<ButtonMenuBuildTurret>(90, 60)                                                                                        // 2: stays at its own place
                .Set<ButtonMenuBuildTurret>("_localOutOfScreenPosition", new Vector3(-330, -700))
                .Set<ButtonMenuBuildTurret>("_localOnScreenPosition", new Vector3(-330, -700)),
            Button<ButtonFrenzy>(90, 60).Set<ButtonFrenzy>("towerInfoPrefab", towerInfo.GetComponent<MenuTowerInfo>()),                 // 3: shown with the frenzy skill
            Button<BuildImagePaused>(200, 60),                                                                                           // 4: shown while paused
            Button<BuildMenuButtonQuit>(90, 60),                                                                                         // 5
            Button<BuildMenuButtonSetting>(90, 60),                                                                                      // 6
            Button<BuildMenuButtonScreen>(90, 60).Set<BuildMenuButtonScreen>("LoadingTextbox", Text("ScreenshotLoading"))
                .Set<BuildMenuButtonScreen>("imageScreen", new Material((Shader)null)),                                                  // 7
            Button<BuildMenuButtonTwitter>(90, 60),                                                                                      // 8: kept off screen
            Button<ButtonHelp>(90, 60),                                                                                                  // 9: at ButtonPositions[8], the slot ButtonMenuBuildTurret leaves
            Button<BuildMenuButtonBomb>(100, 80).Set<BuildMenuButtonBomb>("explosion", Pooled("Explosion"))
                .Set<BuildMenuButtonBomb>("explosion1", Pooled("UnitExplosion")),                                                        // 10: the blast and each unit's
            Button<BuildMenuButtonFire>(100, 80),                                                                                        // 11
            Button<BuildMenuButtonFreeze>(100, 80),                                                                                      // 12
        });
        hud.GetComponent<MenuBase>().InitialPosition = new Vector3(512, 768);
        Hud h = hud.GetComponent<Hud>();
        h.ButtonPositions = new List<Vector2>
        {
            new Vector2(-86, -45), new Vector2(14, -45), new Vector2(114, -45), new Vector2(514, -45),
            new Vector2(512, 560), new Vector2(86, -45), new Vector2(186, -45), new Vector2(414, -45),
            new Vector2(-14, -45), new Vector2(-514, -250), new Vector2(-514, -330), new Vector2(-514, -410),
        };
        h.Icons = new[] { Button<BuildMenuButtonBuyMoney>(80, 48), Button<BuildMenuButtonBuyResource>(80, 48), Button<BuildMenuButtonBuyLife>(80, 48) };
        h.PopupMessagePrefab = PopupMessage();
        h.PopupMessagePosition = new Vector3(512, 500);
        h.PopupStringPrefab = Pooled("PopupString", typeof(PopupString));
        h.LoadedLevelInfoPrefab = LoadedLevelInfo("LoadedLevelInfo",
            Button<BuildMenuButtonPause>(suffix: "Unpause").Set<BuildMenuButtonPause>("towerInfoPrefab", towerInfo.GetComponent<MenuTowerInfo>()));
        h.RestorationInfoPrefab = Content<RestoreGateTextBox>("RestoreGateTextBox",
            Item(Text("RestoreGateCount"), 0, 20), Item(Button<HideGateRestorationBox>(), 0, -40));
        h.RestorationPurchaseBoxPrefab = Content<RestoreGatePurchaseBox>("RestoreGatePurchaseBox", Item(Text("RestoreGateOffer"), 0, 0));
        h.BottomLinePixelImage = Pooled("NextWaveBackground", typeof(HudMenuMextWaveBackground))
            .Set<HudMenuMextWaveBackground>("LeftPartPrefab", _image)
            .Set<HudMenuMextWaveBackground>("AdditionalPartPrefab", _image)
            .Set<HudMenuMextWaveBackground>("RightPartPrefab", _image);
        h.WaveInfoTextBox = Text("WaveInfo");
        h.CrosshairPrefab = _image;
        h.JumpingArrowPrefab = _image;
        return hud;
    }

    /// <summary>
    /// The strip of coming waves at the bottom: one ButtonUnit per wave, with the icon and hint of
    /// each unit type (UnitIndex order). The strip moves right as the next wave nears; it starts
    /// where the first wave's button reaches the wave threshold about half a minute in.
    /// </summary>
    private GameObject NextWave()
    {
        GameObject nextWave = Menu<MenuNextWave>("MenuNextWave", 0, 0);
        MenuNextWave m = nextWave.GetComponent<MenuNextWave>();
        int types = Enum.GetValues(typeof(UnitIndex)).Length;
        m.ButtonPrefab = Button<ButtonUnit>(80, 60);
        m.IconsPrefabs = Enumerable.Repeat(_image, types).ToArray();
        m.HintPrefabs = Enumerable.Repeat(Text("UnitHint"), types).ToArray();
        m.IPhoneInitialPosition = new Vector2(320, 40);
        m.InitialPosition = new Vector3(320, 40);
        return nextWave;
    }

    /// <summary>
    /// A build-menu turret button (BuildMenuButtonItem) for a turret prefab.
    /// </summary>
    private GameObject BuildItem(int index, GameObject turret)
    {
        return Button<BuildMenuButtonItem>(100, 80, index.ToString()).Set<BuildMenuButtonItem>("turretToSpawn", turret);
    }

    /// <summary>
    /// A turret: its gun (Container.Shoot, of the given type), TowerController, the colour of its
    /// selection, and the touch collider (child "Collider", TowerCollider) that selects it, flat
    /// on the tower's cell as a cell's own collider is, so that from the game camera it hides
    /// neither the cell across the road nor a pickup on the road beside it.
    /// </summary>
    private static GameObject Turret(XmlTagsUnitType type, Type gun)
    {
        GameObject turret = Pooled("Turret_" + type, gun, typeof(TowerController), typeof(ColorController));
        turret.GetComponent<ShootController>().UnitType = type;
        GameObject collider = Child(turret, "Collider", typeof(BoxCollider), typeof(TowerCollider));
        collider.GetComponent<BoxCollider>().size = new Vector3(1f, 0f, 1f);
        return turret;
    }

    /// <summary>
    /// The tower/button description box shown while a HUD button is held (MenuTowerInfo), with its
    /// text boxes and image anchor as children.
    /// </summary>
    private GameObject TowerInfo()
    {
        GameObject info = Pooled("MenuTowerInfo", typeof(MenuTowerInfo));
        MenuTowerInfo m = info.GetComponent<MenuTowerInfo>();
        m.imageContainer = Child(info, "Image").transform;
        m.textDescription = Child(info, "Description", typeof(TextBox)).At(0, 20).GetComponent<TextBox>();
        m.textMoney = Child(info, "Money", typeof(TextBox)).At(-60, -20).GetComponent<TextBox>();
        m.textTech = Child(info, "Tech", typeof(TextBox)).At(60, -20).GetComponent<TextBox>();
        m.imagePrefabs = Enumerable.Repeat(_image, Enum.GetValues(typeof(XmlTagsUnitType)).Length).ToArray();
        m.BackgroundPrefab = _image;
        m.IPadPosition = new Vector2(512, 420);
        m.IPhonePosition = new Vector2(512, 420);
        return info;
    }

    /// <summary>
    /// The mission info box (LoadedLevelTextBox): five headers, the keys and three values, and
    /// the button over it (the unpause button in the pause info).
    /// </summary>
    private GameObject LoadedLevelInfo(string name, GameObject unpauseButton)
    {
        GameObject info = Pooled(name, typeof(LoadedLevelTextBox));
        LoadedLevelTextBox box = info.GetComponent<LoadedLevelTextBox>();
        box.Size = new Vector2(600, 240);
        box.UnpauseButton = unpauseButton;
        box.Headers = Enumerable.Range(0, 5).Select(i => Text(name + "Header" + i)).ToArray();
        box.HeadersPos = Enumerable.Range(0, 5).Select(i => new Vector2(0, 100 - i * 30)).ToArray();
        box.Keys = new[] { Text(name + "Key") };
        box.KeyPos = new[] { new Vector2(-150, -60) };
        box.Values = Enumerable.Range(0, 3).Select(i => Text(name + "Value" + i)).ToArray();
        box.ValPos = Enumerable.Range(0, 3).Select(i => new Vector2(100, -60 - i * 25)).ToArray();
        return info;
    }

    private static GameObject PopupMessage()
    {
        GameObject popup = Pooled("PopupMessage", typeof(PopupMessage));
        Child(popup, "Title", typeof(TextBox)).At(0, 20);
        Child(popup, "Message", typeof(TextBox)).At(0, -20);
        return popup;
    }

    /// <summary>
    /// The end screen (centred): scores, statistics and the win or loss buttons in a row.
    /// </summary>
    private GameObject EndMission()
    {
        GameObject end = Menu<MenuEndMission>("MenuEndMission", 512, 384);
        MenuEndMission m = end.GetComponent<MenuEndMission>();
        GameObject scores = Pooled("ScoresBlock", typeof(ScoresBlock))
            .Set<ScoresBlock>("backgroundPrefab", _image)
            .Set<ScoresBlock>("captionPrefab", Text("ScoresCaption"))
            .Set<ScoresBlock>("keyPrefab", Text("ScoresKey"))
            .Set<ScoresBlock>("valuePrefab", Text("ScoresValue"))
            .Set<ScoresBlock>("valuePosition", new Vector2(120, 0));
        GameObject statistics = Pooled("StatisticsBlock", typeof(StatisticsBlock))
            .Set<StatisticsBlock>("captionPrefab", Text("StatisticsCaption"))
            .Set<StatisticsBlock>("keyPrefab", Text("StatisticsKey"))
            .Set<StatisticsBlock>("valuePrefab", Text("StatisticsValue"))
            .Set<StatisticsBlock>("starsIconPrefab", _image)
            .Set<StatisticsBlock>("starsFadedIconPrefab", _image)
            .Set<StatisticsBlock>("valuePosition", new Vector2(120, 0))
            .Set<StatisticsBlock>("rowOffset", new Vector2(0, -25));
        GameObject retry = Button<ButtonMenuEndMissionRetry>();
        GameObject escape = Button<ButtonMenuEndMissionEscape>();
        GameObject screenshot = Button<ButtonMenuEndMissionScreenshot>();
        GameObject donate = Button<ButtonMenuEndMissionDonate>();
        m.winPrefabs = new[] { scores, statistics, Button<ButtonMenuEndMissionContinue>(), retry, escape, screenshot, donate };
        m.winPositions = new[] { new Vector2(0, 220), new Vector2(0, 120), new Vector2(-340, -250), new Vector2(-170, -250), new Vector2(0, -250), new Vector2(170, -250), new Vector2(340, -250) };
        m.loosePrefabs = new[] { statistics, retry, escape, screenshot, donate };
        m.loosePositions = new[] { new Vector2(0, 120), new Vector2(-255, -250), new Vector2(-85, -250), new Vector2(85, -250), new Vector2(255, -250) };
        return end;
    }
}
