/*
 * On each wake-up the menu centers itself, places pooled prefab instances as its children, and
 * formats a localized string with the total score into textToSend. OnGUI shows that text in an
 * editable area, so the player's edits land back in textToSend. On hibernate the instances return
 * to the pool, and MenuEndMission opens if ButtonMenuEndMissionScreenshot asked for it.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuScreenshot : MenuBase
{
	public GameObject[] commonPrefabs;
	/// <summary>
	/// Parallel to commonPrefabs: entry i is the local position of prefab i, and a length mismatch
	/// means no instances are made.
	/// </summary>
	public Vector2[] commonPositions;
	private Container[] commonInstances;
	public Rect inputTextboxPosition;
	public Font SomeNiceFont;
	public int PostedTextStringId = 540;
	private static int _callIndex = 0;
	public string inputTextboxName = "fbtext";

	private Rect _currentInputTextBoxRect;

	/// <summary>
	/// Static, so the text is shared by all instances and kept across hibernation.
	/// </summary>
	public static string textToSend = null;

	public override void Init_DontCallMeManually()
	{
		InitialPosition.x = Const.ScreenWidth / 2f;
		FinalOnscreenPosition.x = Const.ScreenWidth / 2f;
		FinalOnscreenPosition.y = Const.ScreenHeight / 2f;
		base.Init_DontCallMeManually();
	}

	protected override void PostHibernate()
	{
		base.PostHibernate();
		// The flag is cleared before the menu is shown, so it opens once per request.
		if (ButtonMenuEndMissionScreenshot.ShowMenuEndMission) {
			ButtonMenuEndMissionScreenshot.ShowMenuEndMission = false;
			myGUI.ShowMenu("MenuEndMission");
		}
	}

	protected override void PostWakeUp()
	{
		_callIndex++;
		Vector3 pos = new Vector3(Const.ScreenWidth / 2f, Const.ScreenHeight / 2f, 0);
		myTransform.position = pos;
		instantiatePrefabs(commonPrefabs, commonPositions, out commonInstances);
		textToSend =
			String.Format(
				Strings.Get(PostedTextStringId),
				(int)GamePlay.GameScores.getTotalScores());
	}

	/// <summary>
	/// A null prefab leaves a null slot, keeping instances aligned with prefabs; any button in an
	/// instance gets this menu as parent.
	/// </summary>
	private void instantiatePrefabs(GameObject[] prefabs, Vector2[] prefabPositions, out Container[] instances)
	{
		if (prefabs != null && prefabPositions != null && prefabs.Length == prefabPositions.Length) {
			instances = new Container[prefabs.Length];

			for (int i = 0; i < instances.Length; i++) {
				Container instance;
				if (prefabs[i] != null) {
					instance = ObjectPool.Get(prefabs[i]);
					instance.WakeUp(this.gameObject.transform, new Vector3(prefabPositions[i].x, prefabPositions[i].y, 0));
					if (instance.Button != null) {
						instance.Button.SetParentMenu(this);
					}
				} else {
					instance = null;
				}
				
				instances[i] = instance;
			}
		} else {
			instances = null;
		}
	}

	private void destroyInstances(Container[] instances)
	{
		if (instances != null) {
			for (int i = 0; i < instances.Length; i++) {
				if (instances[i] != null) {
					instances[i].ReturnToPool();
					instances[i] = null;
				}
			}
		}
	}

	public override void Command(Hashtable args)
	{
	}

	public override void Hibernate_DontCallMeManually()
	{
		base.Hibernate_DontCallMeManually();
		destroyInstances(commonInstances);
	}

	private void OnGUI()
	{
		// Converts the design-space rect to pixels: if Const.ScreenWidth were 480 on a 960-pixel
		// screen, an x of 100 would become 200.
		_currentInputTextBoxRect.x = inputTextboxPosition.x / Const.ScreenWidth * Screen.width;
		_currentInputTextBoxRect.y = inputTextboxPosition.y / Const.ScreenHeight * Screen.height;
		_currentInputTextBoxRect.width = inputTextboxPosition.width / Const.ScreenWidth * Screen.width;
		_currentInputTextBoxRect.height = inputTextboxPosition.height / Const.ScreenHeight * Screen.height;

		GUI.SetNextControlName(inputTextboxName);
		// The control name lets the area be focused by name; the returned string replaces
		// textToSend every frame and is capped at 140 characters.
		textToSend = GUI.TextArea(_currentInputTextBoxRect, textToSend, 140, new GUIStyle(GUI.skin.textArea) { font = SomeNiceFont });
	}
}
