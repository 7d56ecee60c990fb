/*
 * Pressing only calls Main.ctmoregame; this button changes no other state.
 */
using UnityEngine;

public class BuildMenuButtonFacebook : ButtonBase
{
    protected override void Action()
    {
        Main.ctmoregame();
    }
}
