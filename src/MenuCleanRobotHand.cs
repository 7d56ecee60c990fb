/*
 * Base menu that owns one pooled robot hand. Wake-up creates the hand at the menu's origin and
 * points it back at this menu, showing and hiding are forwarded to the hand, and hibernation
 * returns the hand to the pool.
 */
using UnityEngine;

public class MenuCleanRobotHand : MenuBase
{
    [SerializeField]
    private GameObject _robotHandPrefab;

    private Container _robotHand;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        if (_robotHandPrefab != null)
        {
            _robotHand = ObjectPool.Get(_robotHandPrefab);
            _robotHand.WakeUp(myTransform, Vector3.zero);
            // The hand prefab must carry a RobotHand component, which is given this menu as its
            // parent.
            _robotHand.myGameObject.GetComponent<RobotHand>().ParentMenu = this;
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_robotHand != null)
        {
            _robotHand.ReturnToPool();
            // Clearing the field lets a repeated hibernate skip the return.
            _robotHand = null;
        }

        base.Hibernate_DontCallMeManually();
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();
        // This needs a hand prefab, since _robotHand is only set when one is assigned.
        _robotHand.myGameObject.GetComponent<RobotHand>().Show();
    }

    protected override void OnMenuHide()
    {
        _robotHand.myGameObject.GetComponent<RobotHand>().Hide();
        base.OnMenuHide();
    }

    public override void Command(System.Collections.Hashtable args) {}
}
