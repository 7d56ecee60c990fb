/*
 * A button whose Action is empty, so pressing it does nothing.
 */
using UnityEngine;

public class BuildImagePaused : ButtonBase
{
    protected override void Action()
    {
    }
}
