/*
 * Pressing only writes a debug log line; no game state changes.
 */
using UnityEngine;

public class BuildMenuButtonZero : ButtonBase
{
    protected override void Action()
    {
        Debug.Log("Zero");
    }
}
