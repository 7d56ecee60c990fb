/*
 * Panel for the restart dialog. Init takes the background from the pool, parents it under this
 * transform and sizes its image to 681 by 382. WakeUp wakes it here, and Hibernate disables it.
 */
using UnityEngine;

public class RestartBlock : ContainerComponent
{
    public GameObject Background;
    public GameObject ButtonObject;

    private Container background;
    private Container buttonObject;

    private Vector2 backgroundSize = new Vector2(681f, 382f);

    public override void Init_DontCallMeManually()
    {
        InitBackground();
    }

    public override void WakeUp_DontCallMeManually()
    {
        background.WakeUp(myTransform);
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (background != null)
        {
            background.Disable();
        }
    }

    private void InitBackground()
    {
        // Returns early, building nothing, when no background prefab is assigned.
        if (Background == null)
        {
            return;
        }

        background = ObjectPool.Get(Background);
        background.myTransform.parent = myTransform;

        if (background.Image != null)
        {
            background.Image.SetImageSize(backgroundSize);
        }
    }
}
