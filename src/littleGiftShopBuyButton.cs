/*
 * Button that calls Main.FuFeiInfo with the argument 9 when pressed.
 */
using System;
using UnityEngine;

public class littleGiftShopBuyButton : ButtonBase
{
	protected override void Action() {
        Main.FuFeiInfo(9);
    }
}
