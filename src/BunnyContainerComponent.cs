/*
 * A fadeable container whose wake-up and hibernate do nothing and do not call the base versions.
 */
using UnityEngine;

public class BunnyContainerComponent : FadeableContainerComponent
{
    public override void WakeUp_DontCallMeManually()
    {
    }

    public override void Hibernate_DontCallMeManually()
    {
    }
}
