using UnityEngine;

/// <summary>
/// Diamond shop panel that only puts up a fixed-size background.
/// </summary>
public class MenuDiamondShopBlock : ContainerComponent
{
    #region To customize
    //
    // The Prefab objects you want to instantiate
    //
    public GameObject Background;
    public GameObject ButtonObject;
    //
    // The instantiated objects
    //
    private Container background;
    private Container buttonObject;
    //
    // The background size
    //
    private Vector2 backgroundSize = new Vector2(681f, 382f);
    #endregion

    #region Object initialization
    public override void Init_DontCallMeManually()
    {
        InitBackground();
    }
    #endregion

    #region WakeUp/Hibernation
    //
    // Called when the Object is being waked up
    //
    public override void WakeUp_DontCallMeManually()
    {
        // Throws if Background was not assigned, since InitBackground then leaves this null.
        background.WakeUp(this.myTransform);
    }

    //
    // Called when the Object has to return to the sleep of death
    //
    public override void Hibernate_DontCallMeManually()
    {
        if (background != null)
        {
            background.Disable();
        }
    }
    #endregion

    #region Object init
    //
    // Init the background
    //
    private void InitBackground()
    {
        if(Background == null)
        {
            return;
        }

        background = ObjectPool.Get(Background);
        background.myTransform.parent = this.myTransform;
        if (background.Image != null)
        {
            // Fixed 681×382 panel size; the size is set only when the pooled object has an Image.
            background.Image.SetImageSize(backgroundSize);
        }
    }
    #endregion
}
