/*
 * Builds the end-of-mission window from pooled prefabs. After wake-up it clears blocking menus
 * and, for a Win or Loose state, creates the matching elements and places them by index. On a win
 * with three or more stars it then removes the retry button. Created elements are kept in
 * _createdElements and returned to the pool on hibernate. On show, iPhone builds get a moved and
 * scaled layout, and onMenuEndMission fires if it has subscribers.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class MenuEndMission : MenuBase
{
    public GameObject[] winPrefabs;
    public GameObject[] loosePrefabs;
    /// <summary>
    /// Positions pair with created elements by index; null prefabs are skipped, so later positions
    /// shift to earlier elements.
    /// </summary>
    public Vector2[] winPositions;
    public Vector2[] loosePositions;

    /// <summary>
    /// Elements pooled for the current showing; emptied in DestroyElements.
    /// </summary>
    private List<Container> _createdElements = new List<Container>();

    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        ClearBlockingMenus();

        if (GamePlay.State == GameState.Win)
        {
            ShowWinScreen();

        }
        else if (GamePlay.State == GameState.Loose)
        {
            ShowLoseScreen();
        }
        else
        {
            // Any other state leaves the window empty apart from this warning.
            Debug.LogWarning("Invalid GamePlay.State. Displaying empty window");
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        // Elements are returned before the base hibernate runs.
        DestroyElements();
        base.Hibernate_DontCallMeManually();
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();

        if (Main.IsIphoneVersion)
            CorrectTransformForIPhone();

        if (EventManager.onMenuEndMission != null)
            EventManager.onMenuEndMission();
    }

	public override void Command(System.Collections.Hashtable args)
	{
	}

    private void CorrectTransformForIPhone()
    {
        // Move end mission menu by 50px higher
        myTransform.localPosition = new Vector3(512, 332);

        // Scaling only while the scale is still one stops repeated shows from shrinking again; a
        // second show sees 0.75 and skips.
        if (myTransform.localScale == Vector3.one)
        {
            myTransform.localScale = Vector3.one * 0.75f;
            Const.ScaleChildren(1, myTransform, myTransform);
        }
    }

    private void ShowWinScreen()
    {
        CreateElements(winPrefabs);
        ArrangeElements(winPositions);
        if (GamePlay.CalculateStars() >= 3)
        {
            HideRetryButton();
        }
    }

    /// <summary>
    /// Takes the first element whose object name contains RETRY in any case, returns it to the pool
    /// and drops it from the list; does nothing if none matches.
    /// </summary>
    private void HideRetryButton()
    {
        Container button = null;
        foreach (var createdElement in _createdElements)
        {
            if (createdElement.myGameObject.name.ToUpper().Contains("RETRY"))
            {
                button = createdElement;
                break;
            }
        }

        if (button != null)
        {
            button.ReturnToPool();
            _createdElements.Remove(button);
        }
    }

    private void ShowLoseScreen()
    {
        CreateElements(loosePrefabs);
        ArrangeElements(loosePositions);
    }

    private void CreateElements(IEnumerable<GameObject> prefabs)
    {
        foreach (var prefab in prefabs)
        {
            if (prefab != null)
            {
                Container elem = ObjectPool.Get(prefab);
                // Each element is parented at the menu's origin; buttons get this menu as their
                // parent menu.
                elem.WakeUp(myTransform.gameObject.transform, Vector3.zero);
                if (elem.Button != null)
                    elem.Button.SetParentMenu(this);
                _createdElements.Add(elem);
            }
        }
    }

    /// <summary>
    /// Positions beyond the created count are ignored; elements without a position keep local zero
    /// from WakeUp.
    /// </summary>
    private void ArrangeElements(IEnumerable<Vector2> positions)
    {
        int i = 0;
        foreach (var position in positions)
        {
            if (i < _createdElements.Count)
                _createdElements[i].myTransform.localPosition = position;
            i++;
        }
    }

    /// <summary>
    /// Skips null entries, then empties the list so the next showing starts fresh.
    /// </summary>
    private void DestroyElements()
    {
        foreach (var element in _createdElements)
        {
            if (element != null)
                element.ReturnToPool();
        }
        _createdElements.Clear();
    }
}
