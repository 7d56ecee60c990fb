/*
 * Reusable popup strip of OK and No buttons over a window background, with an optional screen
 * background and a caption text box. Init pulls each configured part from the pool; wake-up
 * parents them to this block at the configured offsets, and hibernate disables every part that
 * exists. Wake-up requires the OK, No, window and text box prefabs to be set, while the screen
 * background may be absent.
 */
using UnityEngine;

public class PopupButtonBlock : ContainerComponent
{
    #region To customize
    //
    // The Prefab objects you want to instantiate
    //
    public GameObject ButtonOk;
    public GameObject ButtonNo;
    public GameObject TextBoxButton;
    public GameObject BackgroundButtonWindow;
    public GameObject BackgroundButtonScreen;
    //
    // The instantiated objects
    //
    private Container buttonOk;
    private Container buttonNo;
    private Container backgroundButtonWindow;
    private Container backgroundButtonScreen;
    private Container textBoxButton;
    //
    // The background size
    //
    public Vector2 backgroundButtonWindowSize = new Vector2(360, 60);
    //
    // The position of the button
    //
    public Vector2 backgroundButtonScreenPosition = new Vector2(-170, 0);
    public Vector2 backgroundMessageBlockPosition = new Vector2(170, 0);
    public Vector2 buttonOkPosition = new Vector2(233, 0);
    public Vector2 buttonNoPosition = new Vector2(-224, 0);
    public Vector2 textBoxButtonBlockNamePosition = new Vector2(0, 51);
    /// <summary>
    /// String ID written into the text box prefab before it is fetched from the pool.
    /// </summary>
    public int textBoxButtonId;

    #endregion

    #region Object initialization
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
            // Changes the prefab's own ImageBlock, not a pooled instance, before the window is
            // fetched.
            ImageBlock imageBlock = BackgroundButtonWindow.GetComponent<ImageBlock>();
            imageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
            backgroundButtonWindow = ObjectPool.Get(BackgroundButtonWindow);
            // Resizes the pooled window image to backgroundButtonWindowSize, 360 by 60 unless
            // changed in the inspector.
            backgroundButtonWindow.Image.SetImageSize(backgroundButtonWindowSize);
            imageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
        }
        if (BackgroundButtonScreen != null)
        {
            backgroundButtonScreen = ObjectPool.Get(BackgroundButtonScreen);
        }
        if (TextBoxButton != null)
        {
            // As with the window, the StringID is written on the prefab's TextBox before Get.
            TextBox textBox = TextBoxButton.transform.GetComponent<TextBox>();
            textBox.StringID = textBoxButtonId;
            textBoxButton = ObjectPool.Get(TextBoxButton);
        }
    }
    #endregion

    #region WakeUp/Hibernation
    public override void WakeUp_DontCallMeManually()
    {
        buttonOk.WakeUp(this.myTransform, buttonOkPosition);
        buttonNo.WakeUp(this.myTransform, buttonNoPosition);
        // The window background takes no offset, unlike the other parts.
        backgroundButtonWindow.WakeUp(this.myTransform);
        if (backgroundButtonScreen != null)
        {
            backgroundButtonScreen.WakeUp(this.myTransform, backgroundButtonScreenPosition);
        }
        textBoxButton.WakeUp(this.myTransform, textBoxButtonBlockNamePosition);
    }

    public override void Hibernate_DontCallMeManually()
    {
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
    #endregion
}
