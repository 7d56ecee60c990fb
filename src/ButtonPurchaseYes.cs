using UnityEngine;
using Debug = Const.Debug;

public class ButtonPurchaseYes : ButtonBase
{
	protected override void Action() 
    {
    }
}
