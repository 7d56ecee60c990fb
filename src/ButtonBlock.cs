/*
 * Builds a two-button dialog block from pooled parts. Init takes a container from the pool for
 * each assigned prefab. WakeUp places each container under this transform at its configured
 * offset, and Hibernate disables whichever containers exist. Init must run before WakeUp, because
 * WakeUp uses the containers that Init fills.
 */
using UnityEngine;

public class ButtonBlock : ContainerComponent
{
    public GameObject ButtonOk = null;
    public GameObject ButtonNo = null;
    public GameObject TextBoxButton = null;
    public GameObject BackgroundButtonWindow = null;
    public GameObject BackgroundButtonScreen = null;

    /// <summary>
    /// The window background's image is set to this size once, right after the container comes from
    /// the pool.
    /// </summary>
    public Vector2 backgroundButtonWindowSize = new Vector2(360f, 60f);
    
    public Vector2 backgroundButtonScreenPosition = new Vector2 (-170f, 0);
    public Vector2 backgroundMessageBlockPosition = new Vector2(170f, 0);
    
    /// <summary>
    /// Local offsets under this transform: the OK and No buttons sit on opposite sides, and the
    /// caption is raised to y 51.
    /// </summary>
    public Vector2 buttonOkPosition = new Vector2(233, 0);
    public Vector2 buttonNoPosition = new Vector2(-224, 0);
    public Vector2 textBoxButtonBlockNamePosition = new Vector2(0, 51);

    private Container buttonOk;
    private Container buttonNo;
    private Container backgroundButtonWindow;
    private Container backgroundButtonScreen;
    private Container textBoxButton;

    /// <summary>
    /// String ID written into the caption prefab's TextBox during Init, before its container is
    /// taken from the pool.
    /// </summary>
    public int textBoxButtonId;


    public override void Init_DontCallMeManually()
    {
        if (ButtonOk != null)
        {
            buttonOk = ObjectPool.Get(ButtonOk);
        }

        if (ButtonNo != null)
        {
            buttonNo = ObjectPool.Get(ButtonNo);
        }

        if (BackgroundButtonWindow != null)
        {
            ImageBlock imageBlock = BackgroundButtonWindow.GetComponent<ImageBlock>();

            imageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;

            backgroundButtonWindow = ObjectPool.Get(BackgroundButtonWindow);
            
            // Sizing is done on the pooled container's image, not on the prefab.
            backgroundButtonWindow.Image.SetImageSize(backgroundButtonWindowSize);

            imageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
        }

        if (BackgroundButtonScreen != null)
        {
            backgroundButtonScreen = ObjectPool.Get(BackgroundButtonScreen);
        }

        if (TextBoxButton != null)
        {
            TextBox textBox = TextBoxButton.transform.GetComponent<TextBox>();
            textBox.StringID = textBoxButtonId;

            textBoxButton = ObjectPool.Get(TextBoxButton);
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        // Expects Init to have filled the OK, No, window and caption containers; of the five, only
        // the screen background is checked for null here.
        buttonOk.WakeUp(myTransform, buttonOkPosition);
        buttonNo.WakeUp(myTransform, buttonNoPosition);

        backgroundButtonWindow.WakeUp(myTransform);
        
        if (backgroundButtonScreen != null) 
        {
            backgroundButtonScreen.WakeUp(myTransform, backgroundButtonScreenPosition);
        }

        textBoxButton.WakeUp(myTransform, textBoxButtonBlockNamePosition);
    }

    public override void Hibernate_DontCallMeManually()
    {
        // Each container is checked because Init skips any prefab that is left unassigned.
        if (buttonOk != null)
        {
            buttonOk.Disable();
        }

        if (buttonNo != null)
        {
            buttonNo.Disable();
        }

        if (backgroundButtonWindow != null)
        {
            backgroundButtonWindow.Disable();
        }

        if (backgroundButtonScreen != null)
        {
            backgroundButtonScreen.Disable();
        }

        if (textBoxButton != null)
        {
            textBoxButton.Disable();
        }
    }
}
