/*
 * Builds the billing popup's background. Init takes a pooled copy of the Background prefab,
 * parents it under this block and sizes its image, wake-up attaches it to this transform, and
 * hibernation disables it.
 */
using UnityEngine;

public class BillingPopupMenuBlock : ContainerComponent
{
	public GameObject Background;
	public GameObject ButtonObject;

    private Container background;
    private Container buttonObject;

	/// <summary>
	/// Width and height passed to the background image's SetImageSize during init.
	/// </summary>
	private Vector2 backgroundSize = new Vector2(681.0f, 382.0f);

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
        // With no prefab assigned, the background field stays null.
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
