/*
 * Shows a pooled text box as a child of the menu at a serialized position while the menu is awake.
 * The box goes back to the pool on hibernate. The base wake-up and hibernate run first in each
 * case.
 */
using UnityEngine;
using System.Collections;

public class LevelInfoPauseMenu: MenuBase
{
    private Container _loadedLevelTextBox;

    [SerializeField] private GameObject _loadedLevelTextBoxPrefab;
    [SerializeField] private Vector3 _textBoxPosition;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        _loadedLevelTextBox = ObjectPool.Get(_loadedLevelTextBoxPrefab);
        _loadedLevelTextBox.WakeUp(myTransform, _textBoxPosition);
    }
    
    
    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();
        
        _loadedLevelTextBox.ReturnToPool();
        _loadedLevelTextBox = null;
    }

    public override void Command(Hashtable args)
    {

    }
}
