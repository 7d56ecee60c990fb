/*
 * Donate menu that shows a thanks hand alongside it: the hand is taken from the pool on first
 * show, woken at the menu's origin and reused for later shows, and it is hidden when the menu
 * hides. The static Precursor records which screen opened the menu, so Escape, like
 * ButtonDonateBack, returns to MenuMissions or MenuPlanets accordingly.
 */
using UnityEngine;

public class MenuDonate : MenuCleanRobotHand 
{
    [SerializeField] private GameObject _thanksHandPrefab;
    private Container _thanksHand;

    public enum PrecursorType
    {
        MenuPlanets,
        MenuMissionSelection
    }

    public static PrecursorType Precursor { get; set; }
    protected override void OnMenuShow()
    {
        base.OnMenuShow();

        if (_thanksHand == null)
        {
            _thanksHand = ObjectPool.Get(_thanksHandPrefab);
            _thanksHand.WakeUp(myTransform, Vector3.zero);
            _thanksHand.myGameObject.GetComponent<RobotHand>().ParentMenu = this;
        }

        _thanksHand.myGameObject.GetComponent<RobotHand>().Show();
    }

    protected override void OnMenuHide()
    {
        base.OnMenuHide();
        if (_thanksHand != null)
        {
            _thanksHand.myGameObject.GetComponent<RobotHand>().Hide();
        }
    }

    private void Update()
    {
        // Escape is handled only while this menu is the active one.
        if (myGUI.IsActiveMenu("MenuDonate")
            && Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuDonate");
            if (Precursor == PrecursorType.MenuMissionSelection)
            {
                myGUI.ShowMenu("MenuMissions");
            }
            else
            {
                myGUI.ShowMenu("MenuPlanets");
            }
        }
    }
}
