/*
 * Builds one half of a menu, top or bottom, from pooled parts on each wake-up: buttons and static
 * content at paired positions, a frame image and, after the slide delay, two blinking lamp blocks
 * whose rhythm the first button copies. It places the part at its start position and tweens the
 * parent container to its final spot; Hide and Show tween it out and back, locking the buttons on
 * the way out. Positions depend on Main.IsIphoneVersion and on whether the part is minimized.
 * Hibernate returns every pooled part and clears the lists so the next wake-up rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlidingTopBottomMenuPart : ContainerComponent
{
	[SerializeField]
	private	bool				_minimized = false;
	[SerializeField]
	private bool				_isTop = false;
	[SerializeField]
	private GameObject			_topImagePrefab;
	[SerializeField]
	private GameObject			_bottomImagePrefab;
	[SerializeField]
	private GameObject			_lampBlockPrefab;
	private MenuBase			_parentMenu;
	private Container			_topImage;
	private Container			_bottomImage;
	private Container			_leftLampBlock;
	private Container			_rightLampBlock;
	private bool				_blinking = false;
	[SerializeField]
	private bool				_showLamps = true;
	[SerializeField]
	private List<GameObject>	_buttonsPrefabs = new List<GameObject>();
	[SerializeField]
	private List<Vector3>		_buttonsPositions = new List<Vector3>();
	[SerializeField]
	private List<GameObject>	_staticContentPrefabs = new List<GameObject>();
	[SerializeField]
	private List<Vector3>		_staticContentPositions = new List<Vector3>();
	private	List<Container>		_buttons = new List<Container>();
	private List<Container>		_staticContentObjects = new List<Container>();
	/// <summary>
	/// Lamp block offsets inside the part, the top pair and the bottom pair each mirrored about x =
	/// 0.
	/// </summary>
	private static Vector3		_leftTopLampBlockPosition = new Vector3(-330, 37);
	private static Vector3		_rightTopLampBlockPosition = new Vector3(330, 37);
	private static Vector3		_leftBottomLampBlockPosition = new Vector3(-150, -48);
	private static Vector3		_rightBottomLampBlockPosition = new Vector3(150, -48);
	private static float		_slideTime = 1.5f;
	private static float		_minimizedScale = 0.77f;
	private static Vector3		_minimizedTopPosition = new Vector3(512, 610, 0);
	/// <summary>
	/// Start positions lie above (top) or below (bottom) the final ones; the getters pick the
	/// device variant each time they are read.
	/// </summary>
	private static Vector3		_topStartPosition	{ get { return (Main.IsIphoneVersion)? new Vector3(512, 900) : new Vector3(512, 1400) ; } }
	private static Vector3		_topFinalPosition	{ get { return (Main.IsIphoneVersion)? new Vector3(512, 586)  : new Vector3(512, 725); } }
	private static Vector3		_bottomStartPosition{ get { return (Main.IsIphoneVersion)? new Vector3(512, -300) : new Vector3(512, -600); } }
	private static Vector3		_bottomFinalPosition{ get { return (Main.IsIphoneVersion)? new Vector3(512, 214) : new Vector3(512, 78); } }
	
	public SlidingTopBottomMenuPart()
	{
		ParentMenu = null;
	}
	
	public IEnumerable<Container> Buttons
	{ get { return _buttons; } }
	
	public IEnumerable<Container> StaticObjects
	{ get { return _staticContentObjects; } }
	
	/// <summary>
	/// Setting a new menu re-points every button already spawned; buttons spawned later get it in
	/// WakeUp.
	/// </summary>
	public MenuBase ParentMenu 
	{
		get
		{
			return _parentMenu;
		}
		set
		{
			if (_parentMenu == value)
			{
				return;
			}
			_parentMenu = value;
			foreach (Container child in _buttons)
			{
				child.Button.SetParentMenu(_parentMenu);
			}
		}
	}
	
	public override void Init_DontCallMeManually()
	{
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		_blinking = false;
		// Only as many buttons as there are both prefabs and positions are spawned; null prefabs
		// are skipped.
		for (int i = 0, n = Mathf.Min(_buttonsPrefabs.Count, _buttonsPositions.Count); i < n; ++i)
		{
			if (_buttonsPrefabs[i] == null)
			{
				continue;
			}
			
			// The button at index 5 is spawned only on the first wake-up ever: the PlayerPrefs key
			// is set to 1 then, and every later wake-up skips it.
			if (i == 5)
			{
				if (!PlayerPrefs.GetInt("MenulittleGiftShopfirst").Equals(1))
				{
					PlayerPrefs.SetInt("MenulittleGiftShopfirst",1);
				}
				else
				{
					continue;
				}
			}
			
			Container child = ObjectPool.Get(_buttonsPrefabs[i]);
			child.WakeUp(myTransform, _buttonsPositions[i]);
			child.Button.SetParentMenu(ParentMenu);
			_buttons.Add(child);
		}
		if (_buttons.Count > 0 && _buttons[0] != null)
		{
			// The first button's blink is stopped at wake; it restarts in step with the lamps once
			// they blink.
			BlinkingButton btn = _buttons[0].myGameObject.GetComponent<BlinkingButton>();
			if (btn != null)
			{
				btn.Blinker.StopBlink(0);
			}
		}
		// static
		for (int i = 0, n = Mathf.Min(_staticContentPrefabs.Count, _staticContentPositions.Count); i < n; ++i)
		{
			Container child = ObjectPool.Get(_staticContentPrefabs[i]);
			child.WakeUp(myTransform, _staticContentPositions[i]);
			_staticContentObjects.Add(child);
		}
		if (_isTop)
		{
			_topImage	= ObjectPool.Get(_topImagePrefab);
			_topImage.WakeUp(myTransform, Vector3.zero);
			
			if (_showLamps && this._lampBlockPrefab != null)
			{
				// Lamps appear only after _slideTime, the same time the slide-in tween takes.
				StartCoroutine(TopLedBlinkCoroutine(_slideTime));
			}
		
			myTransform.position = _topStartPosition;
		}
		else
		{
			_bottomImage = ObjectPool.Get(_bottomImagePrefab);
			_bottomImage.WakeUp(myTransform, Vector3.zero);
	
			if (_showLamps && this._lampBlockPrefab != null)
			{
				StartCoroutine(BottomLedBlinkCoroutine(_slideTime));
			}
			
			myTransform.position = _bottomStartPosition;
		}
		// A minimized part is drawn at 0.77 scale, and MoveIn sends a minimized top part to
		// _minimizedTopPosition.
		myTransform.localScale = (_minimized)? Vector3.one * _minimizedScale : Vector3.one;
		if (_minimized)
		{
			Const.ScaleChildren(1f, myTransform, myTransform);
		}
		
		MoveIn();
	}
	
	private IEnumerator BottomLedBlinkCoroutine(float delay)
	{
		yield return new WaitForSeconds(delay);
		StartBlinking();
	}
		
	/// <summary>
	/// Does nothing while already blinking. Missing lamp blocks are created at the bottom
	/// positions, the left blinks with false and the right with true, and the interval returned by
	/// the left one starts the first button's blinker one interval from now with the lamp's
	/// duration; at least one spawned button is needed.
	/// </summary>
	public void StartBlinking()
	{
		if (this._blinking)
		{
			return;
		}
		this._blinking = true;
		if (this._leftLampBlock == null)
		{
			this._leftLampBlock = ObjectPool.Get(_lampBlockPrefab);
			this._leftLampBlock.WakeUp(myTransform, _leftBottomLampBlockPosition);
		}
		float interval = this._leftLampBlock.myGameObject.GetComponent<LampBlock>().Blink(false);
		if (this._rightLampBlock == null)
		{
			this._rightLampBlock = ObjectPool.Get(_lampBlockPrefab);
			this._rightLampBlock.WakeUp(myTransform, _rightBottomLampBlockPosition);
		}
		this._rightLampBlock.myGameObject.GetComponent<LampBlock>().Blink(true);
		BlinkingButton button = this._buttons[0].myGameObject.GetComponent<BlinkingButton>();
		if (button != null)
		{
			float blinkDuration = this._leftLampBlock.myGameObject.GetComponent<LampBlock>().BlinkDuration;
			button.Blinker.BlinkDuration = blinkDuration;
			button.Blinker.BlinkInterval = interval;
			button.Blinker.Blink(Time.realtimeSinceStartup + interval);
		}
	}
	
	/// <summary>
	/// Stops both lamp blocks and the first button's blink but keeps the lamp blocks for a later
	/// StartBlinking.
	/// </summary>
	public void StopBlinking()
	{
		if (!this._blinking)
		{
			return;
		}
		this._blinking = false;
		if (this._leftLampBlock != null)
		{
			this._leftLampBlock.myGameObject.GetComponent<LampBlock>().StopBlinking();
		}
		if (this._rightLampBlock != null)
		{
			this._rightLampBlock.myGameObject.GetComponent<LampBlock>().StopBlinking();
		}
		BlinkingButton button = this._buttons[0].myGameObject.GetComponent<BlinkingButton>();
		if (button != null)
		{
			button.Blinker.StopBlink(0);
		}
	}
	
	/// <summary>
	/// Same timing as StartBlinking at the top positions, but without the _blinking check and
	/// always taking new lamp blocks from the pool; the first button must have a BlinkingButton.
	/// </summary>
	private IEnumerator TopLedBlinkCoroutine(float delay)
	{
		yield return new WaitForSeconds(delay);
		this._leftLampBlock = ObjectPool.Get(_lampBlockPrefab);
		this._leftLampBlock.WakeUp(myTransform, _leftTopLampBlockPosition);
		float interval = this._leftLampBlock.myGameObject.GetComponent<LampBlock>().Blink(false);
		this._rightLampBlock = ObjectPool.Get(_lampBlockPrefab);
		this._rightLampBlock.WakeUp(myTransform, _rightTopLampBlockPosition);
		this._rightLampBlock.myGameObject.GetComponent<LampBlock>().Blink(true);
		Blinker buttonBlinker = this._buttons[0].myGameObject.GetComponent<BlinkingButton>().Blinker;
		float blinkDuration = this._leftLampBlock.myGameObject.GetComponent<LampBlock>().BlinkDuration;
		buttonBlinker.BlinkDuration = blinkDuration;
		buttonBlinker.BlinkInterval = interval;
		buttonBlinker.Blink(Time.realtimeSinceStartup + interval);
	}
	
	public void Hide()
	{
		MoveOut();
	}
	
	public void Show()
	{
		MoveIn();
	}
	
	public override void Hibernate_DontCallMeManually()
	{
		if (_topImage != null)
		{
			_topImage.ReturnToPool();
			_topImage = null;
		}
		if (_bottomImage != null)
		{
			_bottomImage.ReturnToPool();
			_bottomImage = null;
		}
		if (_leftLampBlock != null)
		{
			_leftLampBlock.ReturnToPool();
			_leftLampBlock = null;
		}
		if (_rightLampBlock != null)
		{
			_rightLampBlock.ReturnToPool();
			_rightLampBlock = null;
		}
		foreach (Container child in _buttons)
		{
			child.ReturnToPool();
		}
		foreach (Container child in _staticContentObjects)
		{
			child.ReturnToPool();
		}
		_buttons.Clear();
		_staticContentObjects.Clear();
	}
	
	/// <summary>
	/// Buttons are unlocked first, then the parent container tweens in local space to its final
	/// position over _slideTime, ignoring time scale.
	/// </summary>
	private void MoveIn()
	{
		foreach (Container button in _buttons)
		{
			button.Button.UnlockButton();
		}
		Hashtable hash = new Hashtable();
		// Top parts go to the minimized or normal top position; bottom parts always go to
		// _bottomFinalPosition.
		hash.Add("position", (_isTop)? (_minimized)? _minimizedTopPosition : _topFinalPosition : _bottomFinalPosition);
		hash.Add("time", _slideTime);
		hash.Add("islocal", true);
		hash.Add("easetype", iTween.EaseType.easeOutQuad);
		hash.Add("ignoretimescale", true);
		iTween.MoveTo(parentContainer.myGameObject, hash);
	}
	
	private void MoveOut()
	{
		// Buttons are locked before the part slides back to its start position.
		foreach (Container button in _buttons)
		{
			button.Button.LockButton();
		}
		Hashtable hash = new Hashtable();
		hash.Add("position", (_isTop)? _topStartPosition : _bottomStartPosition);
		hash.Add("time", _slideTime);
		hash.Add("islocal", true);
		hash.Add("easetype", iTween.EaseType.easeInQuad);
		hash.Add("ignoretimescale", true);
		iTween.MoveTo(parentContainer.myGameObject, hash);
	}
}
