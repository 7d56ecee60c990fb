/*
 * Assembles a mail form from pooled parts: a send button, a background sized by
 * backgroundMessageBlockSize, and mail, theme and message text boxes. The string ids of those text
 * boxes are written onto their prefabs before the pooled copies are taken. Init gets the
 * containers once. WakeUp places them under this transform. Hibernate only disables them, keeping
 * the references instead of returning them to the pool.
 */
using UnityEngine;  

public class MailBlock : ContainerComponent
{
	public GameObject ButtonSend;
	public GameObject TextBoxMail;
	public GameObject TextBoxTheme;
	public GameObject TextBoxMessage;
	public GameObject BackgroundMessageBlock;
	
	private Container buttonSend;
	private Container textBoxMail;
	private Container textBoxTheme;
	private Container textBoxMessage;
	private Container backgroundMessageBlock;
	
	/// <summary>
	/// Written onto the prefabs' TextBox components in Init, before ObjectPool.Get.
	/// </summary>
	public int textBoxMailId;
	public int textBoxThemeId;
	public int textBoxMessageId;
	
	public Vector2 buttonSendPosition = new Vector2(233, 0);
	
	/// <summary>
	/// Applied to the background image once, in Init.
	/// </summary>
	public Vector2 backgroundMessageBlockSize = new Vector2(450, 450);
	public Vector2 textBoxMailPosition = new Vector2(0, 51);
	public Vector2 textBoxThemePosition = new Vector2(0, 51);
	
	public Vector2 textBoxMessagPosition = new Vector2(0, 51);
	
	public Vector2 themeTriggerPosition = new Vector2(0, 51);
	public Vector2 mailTriggerPosition = new Vector2(0, 51);
	public Vector2 messageTriggerPosition = new Vector2(0, 51);
	

	public override void Init_DontCallMeManually()
	{
		if (ButtonSend != null)
		{
			buttonSend = ObjectPool.Get(ButtonSend);
		}

		if (BackgroundMessageBlock != null)
		{
			// The menu-background layer is set on the prefab's ImageBlock, not on the pooled copy.
			ImageBlock infoBackgroundMessageBlock = BackgroundMessageBlock.GetComponent<ImageBlock>();
			infoBackgroundMessageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
			backgroundMessageBlock = ObjectPool.Get(BackgroundMessageBlock);
			backgroundMessageBlock.Image.SetImageSize(backgroundMessageBlockSize);
			infoBackgroundMessageBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
		}

		if (TextBoxMail != null)
		{
			TextBox infoMail = TextBoxMail.transform.GetComponent<TextBox>();
			// The id is set on the prefab's TextBox before the container is taken from the pool.
			infoMail.StringID = textBoxMailId;
			
			textBoxMail = ObjectPool.Get(TextBoxMail);
		}

		if (TextBoxTheme != null)
		{
			TextBox infoTheme = TextBoxTheme.transform.GetComponent<TextBox>();
			infoTheme.StringID = textBoxThemeId;
			textBoxTheme = ObjectPool.Get(TextBoxTheme);
			
		}

		if (TextBoxMessage != null)
		{
			TextBox infoMessage = TextBoxMessage.transform.GetComponent<TextBox>();
			infoMessage.StringID = textBoxMessageId;
			textBoxMessage = ObjectPool.Get(TextBoxMessage);
		}
	}
	
	/// <summary>
	/// Has no null checks: every prefab field must be set, since Init leaves a container null when
	/// its prefab is missing.
	/// </summary>
	public override void WakeUp_DontCallMeManually()
	{
		buttonSend.WakeUp(myTransform, buttonSendPosition);
		// The background is woken without a position argument.
		backgroundMessageBlock.WakeUp(myTransform);
		textBoxMessage.WakeUp(myTransform, textBoxMessagPosition);
		textBoxMail.WakeUp(myTransform, textBoxMailPosition);
		textBoxTheme.WakeUp(myTransform, textBoxThemePosition);
	}
	
	/// <summary>
	/// Null checks skip parts whose prefab was missing; disabled parts stay referenced for the next
	/// wake-up.
	/// </summary>
	public override void Hibernate_DontCallMeManually()
	{
		
		if (buttonSend != null)
		{
			buttonSend.Disable();
		}
		if (backgroundMessageBlock != null)
		{
			backgroundMessageBlock.Disable();
		}
		if (textBoxMail != null)
		{
			textBoxMail.Disable();
		}
		if (textBoxTheme != null)
		{
			textBoxTheme.Disable();
		}
		if (textBoxMessage != null)
		{
			textBoxMessage.Disable();
		}
	}
}
