/*
 * Purchase-dialog "yes" button whose press does nothing.
 */
using UnityEngine;

public class ButtonPurchaseYes : ButtonBase
{
	protected override void Action() 
    {
    }
}
