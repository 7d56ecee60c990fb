/*
 * On click, raises Trigger and, if a target and a message name are set, sends that message to the
 * target, with no error when nothing receives it.
 */
using System;
using UnityEngine;

public class TriggerButton : ButtonBase
{
	public string Message;

	public GameObject MessageTarget;

	public event EventHandler Trigger;

	protected override void Action()
	{
		if (this.Trigger != null)
		{
			this.Trigger(this, null);
		}
		if (MessageTarget != null && !string.IsNullOrEmpty(Message))
		{
			MessageTarget.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
