/*
 * Purchase-dialog "no" button whose press does nothing.
 */
using UnityEngine;

public class ButtonPurchaseNo : ButtonBase
{
    protected override void Action() 
    {
    }
}
