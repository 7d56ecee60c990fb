/*
 * Button that calls Main.FuFeiInfo with the argument 3 when pressed.
 */
using System;
using UnityEngine;

public class GigGiftShopBuyButton : ButtonBase
{
	protected override void Action() {
        Main.FuFeiInfo(3);
    }
}
