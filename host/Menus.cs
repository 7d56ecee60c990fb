using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Placeholder;

namespace Host;

/// <summary>
/// The menu placeholders of myGUI.MenuPrefabs, named as myGUI.ShowMenu names them, each carrying
/// its menu class, with every button class in the place its code implies (the menu's buttons, a
/// sliding bottom panel, a robot hand's content, a confirm block...), named after its class (plus
/// a suffix where one menu holds several of a class).
///
/// Coordinates: a menu stands at the origin of the GUI (BottomLeft anchor, FinalOnscreenPosition
/// 0,0) unless its code or its content wants another place, so that button positions read as
/// pixels of the 1024x768 screen; a menu slides in from 2000 below its place (MenuBase's show
/// animation) and back out when hidden. No menu hides on a touch outside it unless its code asks
/// for that.
/// </summary>
public sealed partial class Menus
{
    /// <summary>
    /// Every menu of the iPad layout (Main.GuiPrefab).
    /// </summary>
    public readonly List<GameObject> All = new List<GameObject>();

    /// <summary>
    /// Every menu of the iPhone layout (Main.GuiIphonePrefab, the layout a build without the
    /// IsIPadLayout key uses): the same menus, except that "MenuSkills" is a MenuSkillsIPhone.
    /// </summary>
    public readonly List<GameObject> AllIphone = new List<GameObject>();

    private readonly GameObject _image;
    private readonly GameObject _imageBlock;
    private readonly GameObject _handBase;
    private readonly GameObject _handMoving;
    private readonly GameObject _handHolder;

    public Menus(Prefabs prefabs)
    {
        _image = prefabs.Image;
        _imageBlock = prefabs.ImageBlock;
        // The hand's parts find their sockets from the widths of the basement and moving-part
        // images, so those two have images of their own (shared images get resized by their users).
        _handBase = Pooled("RobotHandBasePart", typeof(RobotHandBasePart))
            .Set<RobotHandBasePart>("_sparksEmitterPrefab", Pooled("Sparks", typeof(ParticleEmitter)))
            .Set<RobotHandBasePart>("_basementImagePrefab", HandImage("RobotHandBasement"))
            .Set<RobotHandBasePart>("_gearImagePrefab", _image);
        _handMoving = Pooled("RobotHandMovingPart", typeof(RobotHandMovingPart))
            .Set<RobotHandMovingPart>("_movingPartImagePrefab", HandImage("RobotHandArm"))
            .Set<RobotHandMovingPart>("_gearImagePrefab", _image);
        _handHolder = Pooled("RobotHandContentHolderPart", typeof(RobotHandContentHolderPart))
            .Set<RobotHandContentHolderPart>("_resizableVerticalImagePrefab", _image)
            .Set<RobotHandContentHolderPart>("_resizableHorizontalImagePrefab", _image)
            .Set<RobotHandContentHolderPart>("_nearImagePrefab", _image)
            .Set<RobotHandContentHolderPart>("_farImagePrefab", _image)
            .Set<RobotHandContentHolderPart>("_contentBackgroundImagePrefab", _image);

        AddMenuSceneMenus();
        AddMissionMenus();

        GameObject skills = MenuSkills();
        GameObject skillsIphone = MenuSkillsIphone();
        AllIphone.AddRange(All);
        All.Add(skills);
        AllIphone.Add(skillsIphone);
    }

    // ---------------------------------------------------------------- the menu scene

    private void AddMenuSceneMenus()
    {
        // MenuMain: the bottom panel holds play, new game, options, the shops, the little gift
        // (index 5: only on the first wake ever), more games / quit, the "Facebook" (more games)
        // button and the credits (a ButtonShowMenu); the purchase hand holds the purchase and
        // restore buttons.
        GameObject mainMenu = Menu<MenuMain>("MenuMain");
        mainMenu.Set<MainSceneSlidingMenu>("_bottomSliderPrefab", BottomPanel("MenuMainBottomPanel", 110f,
            Button<ButtonPlay>(100), Button<ButtonNewGame>(100), Button<ButtonOptions>(100), Button<ButtonShopMenu>(100),
            Button<ButtonGiftMenu>(100), Button<ButtonlittleGiftMenu>(100), Button<MoreGamesButton>(100), Button<BuildMenuButtonFacebook>(100),
            Button<ButtonShowMenu>(100).Set<ButtonShowMenu>("menu", "MenuCredits")));
        mainMenu.Set<MenuMain>("_gameLogoPrefab", GameLogo());
        mainMenu.Set<MenuMain>("_purchaseRobotHandPrefab", Hand("PurchaseHand", false, 220, 160,
            Content<FadeableContainerComponent>("PurchaseHandContent",
                Item(Button<ButtonPurchase>(180), 0, 40), Item(Button<ButtonRestorePurchases>(180), 0, -40))));
        Add(mainMenu);

        // MenuPlanets: the planets are the 3-D ring of the MainMenuScene prefab; the bottom panel's
        // second button must be the (blinking) skills button, and it holds the donate ("buy
        // stars") button too; the stars hand shows the stars. The purchase-stars hand is woken
        // but never shown by MenuPlanetSelection, so it only carries a text.
        GameObject planets = Menu<MenuPlanetSelection>("MenuPlanets");
        planets.Set<MainSceneSlidingMenu>("_bottomSliderPrefab", BottomPanel("MenuPlanetsBottomPanel", 200f,
            Button<ButtonSelect>(), Button<ButtonSkillsMenu>(), Button<ButtonBackToMainMenu>(), Button<ButtonByuStars>(), Button<ButtonShopMenu>()));
        planets.Set<MenuPlanetSelection>("_starsHandPrefab", Hand("StarsHand", true, 160, 80, 150,
            Content<StarsLabelContent>("StarsLabelContent")
                .Set<StarsLabelContent>("_textBoxPrefab", Text("StarsCount"))
                .Set<StarsLabelContent>("_iconStarsPrefab", _image)
                .Set<StarsLabelContent>("_iconOffset", new Vector2(-50, 0))));
        planets.Set<MenuPlanetSelection>("_purchaseStarsHandPrefab", Hand("PurchaseStarsHand", false, 200, 80, 874,
            Content<FadeableContainerComponent>("PurchaseStarsContent", Item(Text("PurchaseStarsText"), 0, 0))));
        Add(planets);

        // MenuMissions: one TriggerButton per mission (at most six on a planet).
        GameObject missions = Menu<MenuMissionSelection>("MenuMissions");
        missions.GetComponent<MenuMissionSelection>().buttonsPrefabs = Enumerable.Range(1, 6)
            .Select(i => Button<TriggerButton>(200, 60, "Mission" + i)).ToArray();
        missions.GetComponent<MenuMissionSelection>().MissionButtonPositions = Enumerable.Range(0, 6)
            .Select(i => new Vector3(i % 2 == 0 ? 362 : 662, 560 - (i / 2) * 110)).ToArray();
        Add(missions);

        // MenuLoadGame: a robot hand whose content (MenuLoadGame) asks whether to resume.
        Add(Menu<MenuCleanRobotHand>("MenuLoadGame").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("LoadGameHand", true, 420, 220,
            Content<MenuLoadGame>("MenuLoadGameContent",
                    Item(Button<ButtonLoadGameOk>(), -100, -60), Item(Button<ButtonLoadGameCancel>(), 100, -60))
                .Set<MenuLoadGame>("TitlePrefab", Text("LoadGameTitle"))
                .Set<MenuLoadGame>("DescriptionPrefab", Text("LoadGameDescription"))
                .Set<MenuLoadGame>("TitlePosition", new Vector2(0, 70))
                .Set<MenuLoadGame>("DescriptionPosition", new Vector2(0, 20)))));

        // MenuSkillsHelp opens over the skill tree: its close button sits beside the tree.
        Add(Menu<MenuSkillsHelp>("MenuSkillsHelp", 512, 384)
            .Set<MenuSkillsHelp>("commonPrefabs", new[] { Text("SkillsHelpText"), Button<ButtonHide>() })
            .Set<MenuSkillsHelp>("commonPositions", new[] { new Vector2(0, 60), new Vector2(400, 300) }));

        // Options: robot hands with their content.
        Add(Menu<MainMenuOptions>("OptionsMain").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("OptionsHand", true, 600, 380,
            Content<OptionsFadeableContent>("OptionsContent",
                    Item(Button<ButtonSounds>(260), -150, 120), Item(Button<ButtonGraphics>(260), 150, 120),
                    Item(Button<ButtonLanguage>(260), -150, 40), Item(Button<ButtonProfiles>(260), 150, 40),
                    Item(Button<ButtonLeaderBoards>(260), -150, -40), Item(MailButton(), 150, -40),
                    Item(Button<OptionsMainButtonOk>(260), 0, -120))
                .Set<OptionsFadeableContent>("_ledPrefab", Pooled("Led", typeof(ImageObjectAnimated)))
                .Set<OptionsFadeableContent>("_ledPosition", new Vector2(250, 170)))));

        Add(Menu<MenuCleanRobotHand>("OptionsSound").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("OptionsSoundHand", true, 640, 420,
            Content<SoundHandContent>("OptionsSoundContent",
                    Item(SoundBlock("OptionsSoundMusic", SoundType.Music), 0, -60), Item(Button<ButtonBackToMainMenu>(), 0, -180))
                .Set<SoundHandContent>("_soundBlockPrefab", SoundBlock("OptionsSoundFx", SoundType.FX))
                .Set<SoundHandContent>("_soundOffset", new Vector2(0, 110)))));

        Add(Menu<MenuCleanRobotHand>("OptionsGraphics").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("OptionsGraphicsHand", true, 560, 200,
            Content<FadeableContainerComponent>("OptionsGraphicsContent",
                Item(Button<OptionsGraphicsHigh>(), -170, 40), Item(Button<OptionsGraphicsNormal>(), 0, 40),
                Item(Button<OptionsGraphicsAuto>(), 170, 40), Item(Button<OptionsGraphicsBack>(), 0, -50)))));

        Add(Menu<OptionsLanguage>("OptionsLanguage").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("OptionsLanguageHand", true, 400, 200,
            Content<FadeableContainerComponent>("OptionsLanguageContent",
                Item(Button<ButtonLang>(suffix: "En").Set<ButtonLang>("_language", Lang.En), -90, 40),
                Item(Button<ButtonLang>(suffix: "Ru").Set<ButtonLang>("_language", Lang.Ru), 90, 40),
                Item(Button<ButtonLanguageOk>(), 0, -50)))));

        Add(Menu<MenuGameSlots>("MenuGameSlots").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("GameSlotsHand", true, 560, 280,
            Content<FadeableContainerComponent>("GameSlotsContent",
                Item(Button<ButtonGameSlot>(suffix: "1").Set<ButtonGameSlot>("SlotType", PersistSlot.Slot1).Set<ButtonBase>("StringID", 61), -170, 80),
                Item(Button<ButtonGameSlot>(suffix: "2").Set<ButtonGameSlot>("SlotType", PersistSlot.Slot2).Set<ButtonBase>("StringID", 61), 0, 80),
                Item(Button<ButtonGameSlot>(suffix: "3").Set<ButtonGameSlot>("SlotType", PersistSlot.Slot3).Set<ButtonBase>("StringID", 61), 170, 80),
                Item(Button<ButtonClearSlot>(suffix: "1").Set<ButtonClearSlot>("_slot", PersistSlot.Slot1), -170, 0),
                Item(Button<ButtonClearSlot>(suffix: "2").Set<ButtonClearSlot>("_slot", PersistSlot.Slot2), 0, 0),
                Item(Button<ButtonClearSlot>(suffix: "3").Set<ButtonClearSlot>("_slot", PersistSlot.Slot3), 170, 0),
                Item(Button<ButtonBackToMainMenu>(), 0, -90)))));

        // MenuCredits moves itself to the screen centre when shown (its close button is there) and
        // starts the credits 300 below where it stood, so it comes without a slide from the origin.
        GameObject credits = Menu<MenuCredits>("MenuCredits", buttons: new[] { Button<ButtonBackToMainMenu>() })
            .Set<MenuCredits>("creditsPrefab", Text("CreditsText"))
            .Set<MenuCredits>("animateAppear", false);
        Child(credits, "Line", typeof(MeshRenderer));
        Add(credits);

        // MenuCongratulations (after the last mission): title, text, OK and four fireworks.
        Add(Menu<MenuCongratulations>("MenuCongratulations", 512, 384, Button<ButtonCongratulationsOk>())
            .Set<MenuCongratulations>("TitleBoxPrefab", Text("CongratulationsTitle"))
            .Set<MenuCongratulations>("TextBoxPrefab", Text("CongratulationsText"))
            .Set<MenuCongratulations>("SalutePrefab", Prefab("Salute", typeof(ParticleEmitter), typeof(ParticleAnimator), typeof(SaluteObject))));

        Add(Menu<MenuContentUnlocked>("MenuContentUnlocked", 512, 384, Button<ButtonContentOk>())
            .Set<MenuContentUnlocked>("TitlePrefab", Text("ContentUnlockedTitle"))
            .Set<MenuContentUnlocked>("DescriptionPrefab", Text("ContentUnlockedDescription"))
            .Set<MenuContentUnlocked>("TitlePosition", new Vector2(0, 150))
            .Set<MenuContentUnlocked>("DescriptionPosition", new Vector2(0, 60))
            .Set<MenuContentUnlocked>("OkButtonPosition", new Vector2(0, -80)));

        AddPurchaseMenus();
        AddShopMenus();

        Add(ConfirmMenu("MenuQuitGame", Block<ButtonBlock>(Button<quitgamepopupButtonOk>(), Button<quitgamePopupButtonNo>())));
        Add(ConfirmMenu("LoadingMenu"));
    }

    /// <summary>
    /// The planet purchase screen (MenuPurchase: a status per planet with its buy button and its
    /// free-unlock button, back and unlock-all; the App Store set has restore instead), the popups
    /// it leads to and the purchase popup that nothing in src shows.
    /// </summary>
    private void AddPurchaseMenus()
    {
        GameObject purchase = Menu<MenuPurchase>("MenuPurchase");
        MenuPurchase menu = purchase.GetComponent<MenuPurchase>();
        menu.HeaderTextPrefab = Text("PurchaseHeader");
        menu.HeaderPosition = new Vector3(512, 700);
        menu.BackButtonPrefab = Button<MenupurchaseButtonBack>();
        menu.BackButtonPosition = new Vector3(312, 120);
        menu.UnlockAllButtonPrefab = Button<MenuPurchaseButtonUnlockAll>(200);
        menu.UnlockAllButtonPosition = new Vector2(712, 120);
        menu.BackButtonPrefabIos = menu.BackButtonPrefab;
        menu.BackButtonPositionIos = new Vector2(212, 120);
        menu.UnlockAllButtonPrefabIos = menu.UnlockAllButtonPrefab;
        menu.UnlockAllButtonPositionIos = new Vector2(512, 120);
        menu.RestorePurchasesButtonPrefabIos = Button<ButtonRestorePurchases>(200);
        menu.RestorePurchasesButtonPositionIos = new Vector2(812, 120);
        menu.PlanetStatuses = new List<PlanetStatusObject>
        {
            new PlanetStatusObject { PlanetStatusPrefab = PlanetStatus("Red", PlanetType.Planet2Red, StoreProducts.RedPlanet), Position = new Vector3(212, 420) },
            new PlanetStatusObject { PlanetStatusPrefab = PlanetStatus("Brown", PlanetType.Planet3Brown, StoreProducts.BrownPlanet), Position = new Vector3(512, 420) },
            new PlanetStatusObject { PlanetStatusPrefab = PlanetStatus("Black", PlanetType.Planet4Black, StoreProducts.BlackPlanet), Position = new Vector3(812, 420) },
        };
        Add(purchase);

        // MenuUnlockedPopup (the unlock offer): close, yes (FuFeiInfo) and tips, around the tips
        // text; its code puts it at (352, 589) on the iPhone layout.
        GameObject unlocked = Menu<MenuUnlockedPopup>("MenuUnlockedPopup", buttons: new[]
        {
            Button<MenuUnlockedPopupCloseButton>(), Button<MenuUnlockedAllPlanets>(), Button<MenuUnlockedPopupTipsButton>(),
        });
        unlocked.GetComponent<MenuUnlockedPopup>()._buttonPositions = new List<Vector3> { new Vector3(300, -60), new Vector3(150, -360), new Vector3(-150, -360) };
        GameObject tips = Child(unlocked, "BillingTips", typeof(TextBox));
        tips.transform.localPosition = new Vector3(0, -200);
        unlocked.GetComponent<MenuUnlockedPopup>().BillingTips = tips.GetComponent<TextBox>();
        Add(unlocked);

        // MenuPurchasePopup: buy, free (offerwall) and back, placed at their prefabs' positions
        // under the child "Container".
        GameObject popup = Menu<MenuPurchasePopup>("MenuPurchasePopup", 512, 384);
        MenuPurchasePopup popupMenu = popup.GetComponent<MenuPurchasePopup>();
        popupMenu.Container = Child(popup, "Container").transform;
        popupMenu.PurchaseButtonPrefab = Button<TriggerButton>(suffix: "Purchase").At(-170, -120).GetComponent<TriggerButton>();
        popupMenu.FreeButtonPrefab = Button<TriggerButton>(suffix: "Free").At(0, -120).GetComponent<TriggerButton>();
        popupMenu.BackButtonPrefab = Button<TriggerButton>(suffix: "Back").At(170, -120).GetComponent<TriggerButton>();
        popupMenu.Planet01ImagePrefab = Pooled("Planet01Image", typeof(ImageObject)).At(0, 60).GetComponent<ImageObject>();
        popupMenu.Planet02ImagePrefab = Pooled("Planet02Image", typeof(ImageObject)).At(0, 60).GetComponent<ImageObject>();
        popupMenu.Planet03ImagePrefab = Pooled("Planet03Image", typeof(ImageObject)).At(0, 60).GetComponent<ImageObject>();
        popupMenu.Planet04ImagePrefab = Pooled("Planet04Image", typeof(ImageObject)).At(0, 60).GetComponent<ImageObject>();
        Add(popup);

        // MenuDonate: the donate buttons and back on a robot hand, and a second ("thanks") hand.
        Add(Menu<MenuDonate>("MenuDonate")
            .Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("DonateHand", true, 560, 200,
                Content<FadeableContainerComponent>("DonateContent",
                    Item(Button<ButtonDonate>(suffix: "0").Set<ButtonDonate>("_donateQuality", StoreProducts.Donate0), -170, 40),
                    Item(Button<ButtonDonate>(suffix: "1").Set<ButtonDonate>("_donateQuality", StoreProducts.Donate1), 0, 40),
                    Item(Button<ButtonDonate>(suffix: "2").Set<ButtonDonate>("_donateQuality", StoreProducts.Donate2), 170, 40),
                    Item(Button<ButtonDonateBack>(), 0, -50))))
            .Set<MenuDonate>("_thanksHandPrefab", Hand("ThanksHand", false, 200, 80,
                Content<FadeableContainerComponent>("ThanksContent", Item(Text("ThanksText"), 0, 0)))));
    }

    /// <summary>
    /// A planet's status on the purchase screen: its buy button (placed by the status) and, as a
    /// part of the status itself, the free-unlock (offerwall) button at OfferButtonPosition.
    /// </summary>
    private GameObject PlanetStatus(string planet, PlanetType planetType, StoreProducts product)
    {
        GameObject status = Pooled("PlanetStatus" + planet, typeof(MenuPurchasePlanetStatus));
        MenuPurchasePlanetStatus s = status.GetComponent<MenuPurchasePlanetStatus>();
        s.PlanetToBuy = planetType;
        s.ProductToBuy = product;
        s.PlanetSpritePrefab = _image;
        s.HeaderTextPrefab = Text("PlanetStatusHeader");
        s.UnlockedTextPrefab = Text("PlanetStatusUnlocked");
        s.UnlockedTextBackgroundPrefab = _image;
        s.BuyButtonPrefab = Button<PlanetStatusBuyButton>(suffix: planet);
        s.BackgroundPrefab = _image;
        s.HeaderTextPosition = new Vector3(0, 150);
        s.LockedPlanetSpritePosition = new Vector3(0, 60);
        s.UnlockedPlanetSpritePosition = new Vector3(0, 60);
        s.UnlockedTextPosition = new Vector3(0, -60);
        s.UnlockedTextBackgroundPosition = new Vector3(0, -60);
        s.BuyButtonPosition = new Vector3(0, -60);
        s.OfferButtonPosition = new Vector3(0, -140);
        GameObject unlock = Child(status, "PlanetStatusUnlockButton" + planet, typeof(PlanetStatusUnlockButton));
        unlock.GetComponent<PlanetStatusUnlockButton>().ButtonSize = new Vector2(140, 50);
        unlock.transform.localPosition = s.OfferButtonPosition;
        return status;
    }

    /// <summary>
    /// The diamond shop and the two gift shops (their code puts them at (352, 589) on the iPhone
    /// layout, button positions are relative to that), and the gift and billing popups.
    /// </summary>
    private void AddShopMenus()
    {
        // Six buttons: the three packs (each its pack's index), close, the title and the diamond count.
        GameObject shop = Menu<MenuDiamondShop>("MenuDiamondShop", buttons: new[]
        {
            Button<DiamondShopBuyButton>(suffix: "0").Set<DiamondShopBuyButton>("index", 0),
            Button<DiamondShopBuyButton>(suffix: "1").Set<DiamondShopBuyButton>("index", 1),
            Button<DiamondShopBuyButton>(suffix: "2").Set<DiamondShopBuyButton>("index", 2),
            Button<MenuDiamondShopButtonNo>(), Button<DummyButton>(suffix: "ShopTitle"), DiamondCount(),
        });
        shop.AddComponent<MenuDiamondShopBlock>();
        shop.Set<MenuDiamondShopBlock>("Background", _image);
        shop.GetComponent<MenuDiamondShop>()._buttonPositions = new List<Vector2>
        {
            new Vector2(-170, -250), new Vector2(0, -250), new Vector2(170, -250), new Vector2(300, -60), new Vector2(0, -60), new Vector2(0, -160),
        };
        Add(shop);

        Add(GiftShop<MenuBigGiftShop>("MenuBigGiftShop", Button<GigGiftShopCloseButton>(), Button<GigGiftShopBuyButton>()));
        Add(GiftShop<MenulittleGiftShop>("MenulittleGiftShop", Button<littleGiftShopCloseButton>(), Button<littleGiftShopBuyButton>()));

        // MenuGiftPopup holds four OK buttons that all lead back to the planets: two blocks.
        Add(ConfirmMenu("MenuGiftPopup",
            Block<PopupButtonBlock>(Button<PopupButtonOk>(), Button<BombButtonOk>()),
            Block<ButtonBlock>(Button<FireButtonOk>(), Button<FreezeButtonOk>(), -90)));

        Add(ConfirmMenu("MenuBillingPopup", Block<BillingPopupMenuBlock>(),
            Block<ButtonBlock>(Button<BillingPopupMenuButtonOk>(), Button<BillingPopupMenuButtonNo>())));
    }

    private GameObject GiftShop<T>(string name, GameObject close, GameObject buy) where T : MenuBase
    {
        GameObject menu = Menu<T>(name, buttons: new[] { close, buy });
        Placeholder.SetField(menu.GetComponent<T>(), "_buttonPositions", new List<Vector2> { new Vector2(300, -60), new Vector2(0, -250) });
        return menu;
    }

    /// <summary>
    /// The feedback mail button, with the hint bubble it shows until first pressed.
    /// </summary>
    private GameObject MailButton()
    {
        return Button<BuildMenuButtonMail>(260)
            .Set<BuildMenuButtonMail>("BubbleSpritePrefab", _image)
            .Set<BuildMenuButtonMail>("BubbleTextPrefab", Text("MailBubbleText"))
            .Set<BuildMenuButtonMail>("_bubblePosition", new Vector3(100, 30))
            .Set<BuildMenuButtonMail>("_bubbleTextPosition", new Vector3(100, 30));
    }

    /// <summary>
    /// The diamond count of the shop: a button-shaped label whose DiamondsValue keeps its text box
    /// at the PlayerPrefs value.
    /// </summary>
    private GameObject DiamondCount()
    {
        GameObject count = Button<BuildMenuDiamond>();
        count.AddComponent<TextBox>().Text = "0";
        count.AddComponent<DiamondsValue>().value = count.GetComponent<TextBox>();
        return count;
    }

    /// <summary>
    /// The skills screen of the iPad layout: a robot hand with the skill tree; done, cancel and
    /// the help button.
    /// </summary>
    private GameObject MenuSkills()
    {
        return Menu<MenuSkills>("MenuSkills").Set<MenuCleanRobotHand>("_robotHandPrefab", Hand("SkillsHand", true, 760, 600,
            SkillsContent("SkillsContent", Button<ButtonSkillsDone>())));
    }

    /// <summary>
    /// The skills screen of the iPhone layout: MenuSkillsIPhone fades the same tree in at
    /// (695, 525), scaled 0.77; its done button is ButtonSkillsIPhone.
    /// </summary>
    private GameObject MenuSkillsIphone()
    {
        return Menu<MenuSkillsIPhone>("MenuSkills")
            .Set<MenuSkillsIPhone>("_menuSkillsContentPrefab", SkillsContent("SkillsContentIPhone", Button<ButtonSkillsIPhone>()));
    }

    /// <summary>
    /// The skill tree: a SkillsBlock of SkillBlocks (four priorities by five targets, each with
    /// up/down buttons, three lamps and a description button), the hint text, the stars counter,
    /// and below them done, cancel and help.
    /// </summary>
    private GameObject SkillsContent(string name, GameObject done)
    {
        GameObject skillBlock = Pooled("SkillBlock", typeof(SkillBlock));
        SkillBlock block = skillBlock.GetComponent<SkillBlock>();
        block.BackgroundSize = new Vector3(140, 125);
        block.ImagePrefab = Pooled("SkillImage", typeof(ImageObject));
        block.BlinkPrefab = _image;
        block.BackgroundPrefab = _image;
        block.ArrowText = Text("SkillArrow");
        block.ButtonSkillUp = Button<ButtonSkills>(40, 40, "Up").Set<ButtonSkills>("buttonSkillType", ButtonSkillType.Up);
        block.ButtonSkillDown = Button<ButtonSkills>(40, 40, "Down").Set<ButtonSkills>("buttonSkillType", ButtonSkillType.Down);
        block.ButtonLampSkills = new[] { Button<ButtonLampSkill>(20, 20, "1"), Button<ButtonLampSkill>(20, 20, "2"), Button<ButtonLampSkill>(20, 20, "3") };
        for (int i = 0; i < 3; i++)
        {
            block.ButtonLampSkills[i].GetComponent<ButtonLampSkill>().Index = i;
        }
        block.ButtonShowDescr = Button<ShowDescr>(44, 44);
        block.DescrTextBox = Pooled("SkillDescrTextBox", typeof(SkillDescrTextBox));

        GameObject skillsBlock = Pooled("SkillsBlock", typeof(SkillsBlock))
            .Set<SkillsBlock>("SkillBlockObject", skillBlock)
            .Set<SkillsBlock>("_initialXoffset", -295f)
            .Set<SkillsBlock>("_initialYoffset", 240f);

        return Content<SkillsFadeableCOntent>(name,
                Item(done, 200, -260), Item(Button<ButtonSkillsCancel>(), 0, -260), Item(Button<ButtonOk>(), -200, -260))
            .Set<SkillsFadeableCOntent>("_skillsBlockPrefab", skillsBlock)
            .Set<SkillsFadeableCOntent>("_hintTextBoxPrefab", Text("SkillsHint"))
            .Set<SkillsFadeableCOntent>("_hintTextBoxPosition", new Vector3(0, 320))
            .Set<SkillsFadeableCOntent>("_starsBackgroundPrefab", _image)
            .Set<SkillsFadeableCOntent>("_starsBackgroundPosition", new Vector3(340, -260))
            .Set<SkillsFadeableCOntent>("_starsBackgroundSize", new Vector2(80, 50))
            .Set<SkillsFadeableCOntent>("_starsCounterTextBoxPrefab", Text("SkillPointsCount"))
            .Set<SkillsFadeableCOntent>("_upgradeSignPrefab", _image)
            .Set<SkillsFadeableCOntent>("_upgradeSignOffset", new Vector3(0, 40));
    }

    // ---------------------------------------------------------------- building blocks

    private static GameObject HandImage(string name)
    {
        return Pooled(name, typeof(ImageObject)).Set<ImageObject>("spriteSizeOnscreen", new Vector2(64, 64));
    }

    private void Add(GameObject menu)
    {
        All.Add(menu);
    }

    /// <summary>
    /// A menu: a pooled prefab named as myGUI shows it, carrying the menu class T and its buttons
    /// (MenuBase.buttonsPrefabs), standing at (x, y) when shown.
    /// </summary>
    private static GameObject Menu<T>(string name, float x = 0f, float y = 0f, params GameObject[] buttons) where T : MenuBase
    {
        GameObject menu = Pooled(name, typeof(T));
        T m = menu.GetComponent<T>();
        m.AxisOrigin = MenuBase.Axis.BottomLeft;
        m.FinalOnscreenPosition = new Vector3(x, y);
        m.InitialPosition = new Vector3(x, y - 2000f);
        m.hideOnFocusLoss = false;
        m.animateAppear = true;
        m.buttonsPrefabs = buttons;
        return menu;
    }

    /// <summary>
    /// A button placeholder named after its class (and the suffix), of width x height pixels;
    /// a blinking button gets its blink image.
    /// </summary>
    private GameObject Button<T>(float width = 140f, float height = 50f, string suffix = "") where T : ButtonBase
    {
        GameObject button = Pooled(typeof(T).Name + suffix, typeof(T));
        button.GetComponent<T>().ButtonSize = new Vector2(width, height);
        BlinkingButton blinking = button.GetComponent<BlinkingButton>();
        if (blinking != null)
        {
            blinking._blinkPrefab = _image;
        }
        return button;
    }

    private GameObject Button<T>(string suffix) where T : ButtonBase
    {
        return Button<T>(140f, 50f, suffix);
    }

    /// <summary>
    /// A pooled text box of its own (code writes string ids into text prefabs).
    /// </summary>
    private static GameObject Text(string name)
    {
        return Pooled(name, typeof(TextBox));
    }

    private static (GameObject prefab, Vector3 position) Item(GameObject prefab, float x, float y)
    {
        return (prefab, new Vector3(x, y));
    }

    /// <summary>
    /// Content that a robot hand carries: the FadeableContainerComponent T with its static
    /// content (buttons, texts, blocks) at positions relative to the content's centre.
    /// </summary>
    private static GameObject Content<T>(string name, params (GameObject prefab, Vector3 position)[] items) where T : FadeableContainerComponent
    {
        return Pooled(name, typeof(T))
            .Set<FadeableContainerComponent>("_staticContentPrefabs", items.Select(i => i.prefab).ToList())
            .Set<FadeableContainerComponent>("_staticContentPositions", items.Select(i => i.position).ToList());
    }

    /// <summary>
    /// A robot hand from the left or right edge that brings content of width x height pixels to
    /// the middle of the screen. Its content fades out faster than a menu slides away (0.4 s), so
    /// the hand puts the content back before its menu puts the hand away.
    /// </summary>
    private GameObject Hand(string name, bool left, float width, float height, GameObject content)
    {
        return Hand(name, left, width, height, 512f, content);
    }

    /// <summary>
    /// A robot hand whose content comes to rest centred at x = centreX.
    /// </summary>
    private GameObject Hand(string name, bool left, float width, float height, float centreX, GameObject content)
    {
        return Pooled(name, typeof(RobotHand))
            .Set<RobotHand>("_contentPrefab", content)
            .Set<RobotHand>("_basePartPrefab", _handBase)
            .Set<RobotHand>("_movingPartPrefab", _handMoving)
            .Set<RobotHand>("_contentHolderPrefab", _handHolder)
            .Set<RobotHand>("_contentBackgroundPrefab", _image)
            .Set<RobotHand>("_isLeft", left)
            .Set<RobotHand>("_sizes", new RobotHand.SlideSizes { Initial = HandReach(left ? centreX : Const.ScreenWidth - centreX, width), ContentSize = new Vector2(width, height) })
            .Set<RobotHand>("_slideInTimings", new RobotHand.SlideTiming { ContentFadeTime = 0.25f });
    }

    /// <summary>
    /// How far from its edge the hand's base slides in so that content of this width ends up
    /// centred at distance from that edge: the content's centre comes to rest 172.6 pixels plus
    /// half its width beyond the base.
    /// </summary>
    private static float HandReach(float distance, float width)
    {
        return distance - 172.6f - width / 2f;
    }

    /// <summary>
    /// A sliding bottom panel (SlidingTopBottomMenuPart) with its buttons in a row, spacing pixels
    /// apart, and its background and lamp blocks.
    /// </summary>
    private GameObject BottomPanel(string name, float spacing, params GameObject[] buttons)
    {
        GameObject lamps = Pooled("LampBlock", typeof(LampBlock)).Set<LampBlock>("BlinkDuration", 0.3f);
        for (int i = 0; i < 3; i++)
        {
            Child(lamps, "Lamp" + i, typeof(ImageObject)).At(i * 20f, 0f);
        }
        float first = -spacing * (buttons.Length - 1) / 2f;
        return Pooled(name, typeof(SlidingTopBottomMenuPart))
            .Set<SlidingTopBottomMenuPart>("_bottomImagePrefab", _image)
            .Set<SlidingTopBottomMenuPart>("_topImagePrefab", _image)
            .Set<SlidingTopBottomMenuPart>("_lampBlockPrefab", lamps)
            .Set<SlidingTopBottomMenuPart>("_buttonsPrefabs", buttons.ToList())
            .Set<SlidingTopBottomMenuPart>("_buttonsPositions", buttons.Select((b, i) => new Vector3(first + i * spacing, 0f)).ToList());
    }

    /// <summary>
    /// The game logo of the main menu, with the Animation that plays its move-in and move-out.
    /// </summary>
    private static GameObject GameLogo()
    {
        GameObject logo = Pooled("GameLogo", typeof(ImageObject), typeof(Animation));
        logo.GetComponent<Animation>()["GameLogoMoveIn"].length = 1f;
        logo.GetComponent<Animation>()["GameLogoMoveOut"].length = 1f;
        return logo.At(0, 650);
    }

    /// <summary>
    /// A sound option block (SoundBlock) for music or effects: mute, reduce, increase, the mute
    /// lamp and ten volume lamps, its name and percentage.
    /// </summary>
    private GameObject SoundBlock(string name, SoundType type)
    {
        GameObject block = Pooled(name, typeof(SoundBlock));
        SoundBlockParts(block, name, type);
        return block;
    }

    /// <summary>
    /// Fills the SoundBlock of an object with its buttons and texts.
    /// </summary>
    private void SoundBlockParts(GameObject block, string name, SoundType type)
    {
        string kind = type == SoundType.FX ? "Fx" : "Music";
        SoundBlock b = block.GetComponent<SoundBlock>();
        b.BlockType = type;
        b.ShowPercentage = true;
        b.ButtonMute = Button<ButtonSound>(70, 40, kind + "Mute").Set<ButtonSound>("ButtonType", ButtonSound.ButtonSoundType.Mute);
        b.ButtonReduce = Button<ButtonSound>(70, 40, kind + "Reduce").Set<ButtonSound>("ButtonType", ButtonSound.ButtonSoundType.Reduce);
        b.ButtonIncrese = Button<ButtonSound>(70, 40, kind + "Increse").Set<ButtonSound>("ButtonType", ButtonSound.ButtonSoundType.Increse);
        b.ButtonLampMute = Button<ButtonLampSound>(26, 40, kind + "0").Set<ButtonLampSound>("Index", 0);
        b.ButtonLampSound = Button<ButtonLampSound>(26, 40, kind);
        b.TextBoxSoundBlockName = Text(name + "Name");
        b.TextBoxCurrentSoundValue = Text("TextBoxCurrentSoundValue");
        b.BackgroundSoundWindow = _imageBlock;
    }

    /// <summary>
    /// A confirm block (ButtonBlock or PopupButtonBlock, on the menu's own object) with its OK and
    /// No buttons side by side at height y, its caption and window background.
    /// </summary>
    private (Type type, GameObject ok, GameObject no, float y) Block<T>(GameObject ok, GameObject no, float y = 0f) where T : ContainerComponent
    {
        return (typeof(T), ok, no, y);
    }

    /// <summary>
    /// A background block (QuitBlock, RestartBlock, BillingPopupMenuBlock) on the menu's object.
    /// </summary>
    private (Type type, GameObject ok, GameObject no, float y) Block<T>() where T : ContainerComponent
    {
        return (typeof(T), null, null, 0f);
    }

    /// <summary>
    /// A confirm or message menu: no menu class of src is named for these, so each is the plain
    /// menu with one text box (LevelInfoPauseMenu), centred on the screen, carrying its blocks.
    /// </summary>
    private GameObject ConfirmMenu(string name, params (Type type, GameObject ok, GameObject no, float y)[] blocks)
    {
        GameObject menu = Menu<LevelInfoPauseMenu>(name, 512, 384)
            .Set<LevelInfoPauseMenu>("_loadedLevelTextBoxPrefab", Text(name + "Text"))
            .Set<LevelInfoPauseMenu>("_textBoxPosition", new Vector3(0, 100));
        foreach (var block in blocks)
        {
            Component c = menu.AddComponent(block.type);
            if (block.ok == null)
            {
                SetField(c, "Background", _image);
                continue;
            }
            SetField(c, "ButtonOk", block.ok);
            SetField(c, "ButtonNo", block.no);
            SetField(c, "TextBoxButton", Text(name + "Caption"));
            SetField(c, "textBoxButtonId", -1);
            SetField(c, "BackgroundButtonWindow", _imageBlock);
            SetField(c, "buttonOkPosition", new Vector2(110, block.y));
            SetField(c, "buttonNoPosition", new Vector2(-110, block.y));
            SetField(c, "textBoxButtonBlockNamePosition", new Vector2(0, block.y + 51));
        }
        return menu;
    }
}
