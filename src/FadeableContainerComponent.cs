using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Content that fades in and out as a whole, such as what a robot hand carries onto the screen.
/// Its static content prefabs are spawned under it on wake-up; whatever can fade under it when
/// the base wake-up runs (its own parts, the static content and children that subclasses woke
/// before) takes part in Fade.
/// </summary>
public class FadeableContainerComponent : ContainerComponent
{
    private MenuBase _parentMenu;

    [SerializeField]
    private List<GameObject> _staticContentPrefabs = new List<GameObject>();
    [SerializeField]
    private List<Vector3> _staticContentPositions = new List<Vector3>();

    private readonly List<IFadeable> _fadeables = new List<IFadeable>();

    /// <summary>
    /// The menu showing this content; the buttons of the content (such as those of its static
    /// content) get it as their parent menu, or, while none is given, the menu the content is
    /// woken under (MenuSkillsIPhone gives none).
    /// </summary>
    public MenuBase ParentMenu
    {
        set
        {
            _parentMenu = value;
            SetButtonsParentMenu();
        }
    }

    /// <summary>
    /// The spawned static content, in the order of the prefab list.
    /// </summary>
    public List<Container> StaticContent { get; private set; } = new List<Container>();

    public override void WakeUp_DontCallMeManually()
    {
        // Only the pairs present in both lists are spawned.
        for (int i = 0, n = Mathf.Min(_staticContentPrefabs.Count, _staticContentPositions.Count); i < n; ++i)
        {
            Container child = ObjectPool.Get(_staticContentPrefabs[i]);
            child.WakeUp(myTransform, _staticContentPositions[i]);
            StaticContent.Add(child);
        }
        SetButtonsParentMenu();
        _fadeables.Clear();
        _fadeables.AddRange(GetComponentsInChildren<IFadeable>());
    }

    public override void Hibernate_DontCallMeManually()
    {
        foreach (Container child in StaticContent)
        {
            child.ReturnToPool();
        }
        StaticContent.Clear();
        _fadeables.Clear();
    }

    /// <summary>
    /// Fades every fadeable part of the content to targetAlpha over time seconds.
    /// </summary>
    public void Fade(float targetAlpha, float time)
    {
        foreach (IFadeable fadeable in _fadeables)
        {
            if (fadeable.Fader != null)
            {
                fadeable.Fader.Fade(targetAlpha, time);
            }
        }
    }

    private void SetButtonsParentMenu()
    {
        MenuBase menu = _parentMenu ?? GetComponentInParent<MenuBase>();
        foreach (ButtonBase button in GetComponentsInChildren<ButtonBase>())
        {
            button.SetParentMenu(menu);
        }
    }

    /// <summary>
    /// Called by the robot hand when it starts hiding the content.
    /// </summary>
    public virtual void OnContentHide()
    {
    }
}
