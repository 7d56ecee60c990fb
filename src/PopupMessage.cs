/*
 * Shows a title and a message in two text boxes found by child name at init, either as literal
 * text or by string IDs.
 */
using UnityEngine;

public class PopupMessage : ContainerComponent
{
	private TextBox titleTextBox;
    private TextBox messageTextBox;

	public override void Init_DontCallMeManually()
	{
        titleTextBox = myTransform.Find("Title").GetComponent<TextBox>();
        messageTextBox = myTransform.Find("Message").GetComponent<TextBox>();
	}

	public override void WakeUp_DontCallMeManually()
	{
	}
	
	public override void Hibernate_DontCallMeManually()
	{
	}

    public void setMessage(string title, string message)
    {
        // If either child was not found at init, the call does nothing. Literal text goes in with
        // StringID -1, and UpdateText redraws each box.
        if (titleTextBox != null && messageTextBox != null)
        {
            titleTextBox.StringID = -1;
            titleTextBox.Text = title;
            titleTextBox.UpdateText();

            messageTextBox.StringID = -1;
            messageTextBox.Text = message;
            messageTextBox.UpdateText();
        }
    }

    public void setMessage(int titleID, int messageID)
    {
        if (titleTextBox != null && messageTextBox != null)
        {
            // IDs go in with Text set to empty, the reverse of the string overload.
            titleTextBox.StringID = titleID;
            titleTextBox.Text = string.Empty;
            titleTextBox.UpdateText();

            messageTextBox.StringID = messageID;
            messageTextBox.Text = string.Empty;
            messageTextBox.UpdateText();
        }
    }
}
