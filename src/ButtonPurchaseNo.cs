using Debug = Const.Debug;
using UnityEngine;

public class ButtonPurchaseNo : ButtonBase
{
    protected override void Action() 
    {
    }
}
