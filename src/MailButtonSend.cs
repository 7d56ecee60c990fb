/*
 * Button whose Action is empty; it only holds a private fileName string.
 */
using UnityEngine;
using P31RestKit;
using System;

public class MailButtonSend : ButtonBase {
	
	private string fileName;
	
	protected override void Action() {
	}
}
