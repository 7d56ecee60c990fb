using System;
using UnityEngine;

public class DiamondShopBuyButton : ButtonBase
{
    // The pack: 0, 1 or 2 asks for 20, 70 or 180 diamonds.
    public int index;

	protected override void Action() {
        Main.FuFeiInfo(index);
    }
}
