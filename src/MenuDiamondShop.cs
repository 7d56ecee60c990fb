/*
 * Lays out a diamond shop menu. Its final onscreen position depends on the iPhone flag and is
 * shifted by the screen-width delta. The six elements are woken at positions from _buttonPositions
 * in Item order. Each then has world z zeroed, and on screens 480 pixels wide or narrower it also
 * gets a fixed per-element nudge. Escape hides the menu by name, and Command ignores its
 * arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuDiamondShop : MenuBase
{
    /// <summary>
    /// Indices into both buttons and _buttonPositions; the list needs six entries or PostWakeUp
    /// throws.
    /// </summary>
    private enum Item
    {
        DiamondItem0 = 0,
        DiamondItem1 = 1,
        DiamondItem2 = 2,
        CloseButton = 3,
        ShopTitle = 4,
        ShopDiamondNumber = 5
    }


    public List<Vector2> _buttonPositions = new List<Vector2>();
    private Vector3 _pointToBuild = Vector3.zero;

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();
    }

    protected override void OnMenuHide()
    {
        base.OnMenuHide();
    }

    protected override void PostWakeUp()
    {
        if (Main.IsIphoneVersion)
        {
            FinalOnscreenPosition = new Vector3(352, 589, 0);
        }
        else
        {
            FinalOnscreenPosition = new Vector3(225, 718, 0);
        }
        // Same left shift by the scaled screen-width delta as the build menu.
        FinalOnscreenPosition.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
        // строим позиции
        buttons[(int)Item.DiamondItem0].WakeUp(myTransform, _buttonPositions[(int)Item.DiamondItem0]);
        buttons[(int)Item.DiamondItem1].WakeUp(myTransform, _buttonPositions[(int)Item.DiamondItem1]);
        buttons[(int)Item.DiamondItem2].WakeUp(myTransform, _buttonPositions[(int)Item.DiamondItem2]);
        buttons[(int)Item.CloseButton].WakeUp(myTransform, _buttonPositions[(int)Item.CloseButton]);
        buttons[(int)Item.ShopTitle].WakeUp(myTransform, _buttonPositions[(int)Item.ShopTitle]);
        buttons[(int)Item.ShopDiamondNumber].WakeUp(myTransform, _buttonPositions[(int)Item.ShopDiamondNumber]);

        //корректируем z для всех элементов кроме bacground
        int i = 0;
        foreach (var button in buttons)
        {
            Vector3 buttonPosition = button.myTransform.position;   
            buttonPosition.z = 0;
            // Screen.width is in pixels, so the nudges depend on the physical resolution, not the
            // GUI scale.
            if (Screen.width <= 480)
            {
                // The nested checks act as a switch on i. The three items move left by 40, 90 and
                // 130 and up by 30; for example, on a 480-wide screen DiamondItem2 goes from x 300
                // to 170.
                if (i == (int)Item.DiamondItem0)
                {
                    buttonPosition.x -= 40;
                    buttonPosition.y += 30;
                }
                else
                {
                    if (i == (int)Item.DiamondItem1)
                    {
                        buttonPosition.x -= 90;
                        buttonPosition.y += 30;
                    }
                    else
                    {
                        if (i == (int)Item.DiamondItem2)
                        {
                            buttonPosition.x -= 130;
                            buttonPosition.y += 30;
                        }
                        else
                        {
                            // The close button moves 140 left and 20 down, the title 80 left, and
                            // the diamond count 20 down.
                            if (i == (int)Item.CloseButton)
                            {
                                buttonPosition.y -= 20;
                                buttonPosition.x -= 140;
                            }
                            else
                            {
                                if (i == (int)Item.ShopTitle)
                                {
                                    buttonPosition.x -= 80;
                                }
                                else
                                {
                                    if (i == (int)Item.ShopDiamondNumber)
                                    {
                                        buttonPosition.y -= 20;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // i advances before the write-back, and every button's position is written back
            // whether or not it was nudged.
            i++;
            button.myTransform.position = buttonPosition;
        }
    }

    private void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape, so back also closes the shop.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuDiamondShop");
        }
    }

    public override void   Command(Hashtable args)
    {
        
    }

    private void ShowConfirmButtons()
    {
        Camera cameraGame = CameraGame.Get();
        Vector3 cursor2DPosition = cameraGame.WorldToViewportPoint(_pointToBuild); // расчет местной позиции окна выбора относительно выбранной клетки карты? 
        cursor2DPosition = CameraGUI.Get().ViewportToWorldPoint(cursor2DPosition);
        
    }
}
