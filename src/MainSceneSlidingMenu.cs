using UnityEngine;

/// <summary>
/// Base of the main-scene menus (main menu, planet selection): with the menu it wakes a bottom
/// panel (a SlidingTopBottomMenuPart from _bottomSliderPrefab, holding the menu's bottom buttons)
/// that slides in when the menu shows and out when it hides.
/// </summary>
public abstract class MainSceneSlidingMenu : MenuBase
{
    [SerializeField]
    private GameObject _bottomSliderPrefab;

    private Container _bottomSlider;

    public SlidingTopBottomMenuPart BottomSlider { get; protected set; }

    /// <summary>
    /// The game's skill manager, so subclasses can write SkillManager.SkillPoints.
    /// </summary>
    public SkillManager SkillManager
    {
        get { return GamePlay.SkillManager; }
    }

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        if (_bottomSliderPrefab != null)
        {
            _bottomSlider = ObjectPool.Get(_bottomSliderPrefab);
            BottomSlider = _bottomSlider.myGameObject.GetComponent<SlidingTopBottomMenuPart>();
            // Set before the panel wakes, so its buttons get this menu as their parent.
            BottomSlider.ParentMenu = this;
            _bottomSlider.WakeUp(myTransform);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_bottomSlider != null)
        {
            _bottomSlider.ReturnToPool();
            _bottomSlider = null;
        }
        base.Hibernate_DontCallMeManually();
    }

    protected override void OnMenuShow()
    {
        if (_bottomSlider != null)
        {
            BottomSlider.Show();
        }
        base.OnMenuShow();
    }

    protected override void OnMenuHide()
    {
        if (_bottomSlider != null)
        {
            BottomSlider.Hide();
        }
        base.OnMenuHide();
    }
}
