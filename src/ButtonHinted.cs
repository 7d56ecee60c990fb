using UnityEngine;

/// <summary>
/// Button that shows its hint prefab (pooled, on the button) while it is held, such as the unit
/// description beside a next-wave indicator.
/// </summary>
public class ButtonHinted : ButtonBase
{
    private GameObject _hintPrefab;
    private Container _hint;

    /// <summary>
    /// The prefab shown while the button is held; null shows nothing.
    /// </summary>
    public GameObject Hint
    {
        set { _hintPrefab = value; }
    }

    protected override void Pressed()
    {
        HideHint();
        if (_hintPrefab != null)
        {
            _hint = ObjectPool.Get(_hintPrefab);
            _hint.WakeUp(myTransform, Vector3.zero);
        }
    }

    protected override void Released()
    {
        HideHint();
        base.Released();
    }

    protected override void Canceled()
    {
        HideHint();
    }

    public override void Hibernate_DontCallMeManually()
    {
        HideHint();
        base.Hibernate_DontCallMeManually();
    }

    private void HideHint()
    {
        if (_hint != null)
        {
            _hint.ReturnToPool();
            _hint = null;
        }
    }
}
