/*
 * A help menu that takes one pooled instance for each entry of commonPrefabs on every wake and
 * places it at the matching commonPositions entry. It returns all of them to the pool on
 * hibernate. Any instance carrying a button is given this menu as its parent. The first focus loss
 * after each wake is ignored, and later ones play the hide animation.
 */
using System.Collections;
using UnityEngine;


public sealed class MenuSkillsHelp : MenuBase
{
    #region Variables

    // prefabs
    public GameObject[] commonPrefabs;
    /// <summary>
    /// Must have the same length as commonPrefabs, or no instances are created at all.
    /// </summary>
    public Vector2[] commonPositions;

    private Container[] commonInstances;

    #endregion
    #region Public

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
    }

    public override void Hibernate_DontCallMeManually()
    {
        destroyInstances(commonInstances);
        base.Hibernate_DontCallMeManually();
    }
    #endregion

    #region Protected

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        
        instantiatePrefabs(commonPrefabs, commonPositions, out commonInstances);

        first = true;
    }

    bool first;
    /// <summary>
    /// first is set by PostWakeUp and consumed by the first focus loss, so exactly one loss per
    /// wake passes without hiding the menu.
    /// </summary>
    protected override void processFocusLoss()
    {
        if (!first)
        {
            PlayHideAnimation();
        }
        else
        {
            first = false;
        }
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();
    }

    #endregion

    #region Private

    /// <summary>
    /// Null arrays or mismatched lengths leave instances null, and a null prefab leaves a null slot
    /// at its index. Positions are 2D and placed at z 0, so for example (10, -20) wakes the
    /// instance at (10, -20, 0) under this transform.
    /// </summary>
    private void instantiatePrefabs(GameObject[] prefabs, Vector2[] prefabPositions, out Container[] instances)
    {
        if (prefabs != null && prefabPositions != null && prefabs.Length == prefabPositions.Length)
        {
            instances = new Container[prefabs.Length];

            for (int i = 0; i < instances.Length; i++)
            {
                Container instance;
                if (prefabs[i] != null)
                {
                    instance = ObjectPool.Get(prefabs[i]);
                    instance.WakeUp(myTransform, new Vector3(prefabPositions[i].x, prefabPositions[i].y, 0));
                    if (instance.Button != null)
                    {
                        instance.Button.SetParentMenu(this);
                    }
                }
                else
                {
                    instance = null;
                }

                instances[i] = instance;
            }
        }
        else
        {
            instances = null;
        }
    }

    /// <summary>
    /// Skips a null array and null slots and clears each slot after pooling, so a second call
    /// returns nothing to the pool again.
    /// </summary>
    private void destroyInstances(Container[] instances)
    {
        if (instances != null)
        {
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null)
                {
                    instances[i].ReturnToPool();
                    instances[i] = null;
                }
            }
        }
    }
    #endregion

    public override void Command(System.Collections.Hashtable args)
    {

    }
}
