/*
 * Animates the content holder of a robot hand. Two near pieces slide apart vertically and two far
 * pieces slide outward, while stretchable strips are resized each frame to join them. A background
 * sized from the opened gap can be faded in. SlideOut and SlideIn tween the pieces with iTween
 * and, for vertical travel, turn the gears of the anchoring RobotHandMovingPart by the same
 * distance; the first tween to finish raises SlidedOut or SlidedIn. Each frame the holder follows
 * its Anchor's socket, and it exposes its own socket at the background's position.
 */
using System;
using System.Collections;
using UnityEngine;

public class RobotHandContentHolderPart : ContainerComponent, IRobotSlider, ISocketHolder
{
	[SerializeField] private GameObject _resizableVerticalImagePrefab;
	[SerializeField] private GameObject _resizableHorizontalImagePrefab;
	[SerializeField] private GameObject _nearImagePrefab;
	[SerializeField] private GameObject _farImagePrefab;
	[SerializeField] private GameObject _contentBackgroundImagePrefab;
	
	/// <summary>
	/// While true, Update skips re-measuring the strips; it is cleared when a slide starts and set
	/// again by the first completion callback, which alone raises the slide's event.
	/// </summary>
	private bool _fixed;
	private bool _isLeft;

	private float _slideTime = 1.0f;

	/// <summary>
	/// 3.6 degrees per unit of travel, so 100 units of vertical slide turn a gear one full
	/// revolution.
	/// </summary>
	private static float _gearDegreesPerUnit = 360.0f / 100;

	private Transform _socket;

	private Container _topResizableVerticalImage;
	private Container _bottomResizableVerticalImage;
	private Container _topResizableHorizontalImage;
	private Container _bottomResizableHorizontalImage;
	private Container _topNearImage;
	private Container _topFarImage;
	private Container _bottomNearImage;
	private Container _bottomFarImage;
	private Container _contentBackgroundImage;

	private Vector2 _targetSize = _minContentBackgroundSize;

	public GameObject GameObject
	{
		get { return this.gameObject; }
	}

	public ISocketHolder Anchor { get; set; }

	public bool IsLetf
	{
		get { return _isLeft; }
		set { _isLeft = value; }
	}

	public Transform Socket
	{
		get
		{
			// The pooled dummy transform is fetched once and moved to the background on every
			// read, so this is valid only between FadeInBackground and Hibernate.
			if (_socket == null) {
				_socket = ObjectPool.GetDummy();
			}

			_socket.position = _contentBackgroundImage.myTransform.position;
			return _socket;
		}
	}

	public GameObject ContentBackgroundPrefab
	{
		get
		{
			return _contentBackgroundImagePrefab;
		}
		set
		{
			// A null assignment is ignored and the current prefab is kept.
			if (value != null) {
				_contentBackgroundImagePrefab = value;
			}
		}
	}

	/// <summary>
	/// Offsets below are in hand-local units scaled by RobotHand.IPhoneMultiplyer; the examples in
	/// this class take the multiplier as 1, putting the near pieces at (-19, ±28) and each far
	/// piece 44 to the right of its near piece.
	/// </summary>
	private static float _heightDefaultOffset
	{
		get { return 28.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _nearWidthDefaultOffset
	{
		get { return -19.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _farWidthDefaultOffset
	{
		get { return 44.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _farHeightOffset
	{
		get { return 5.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _verticalResizableOffset
	{
		get { return -21.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _horizontalResizableOffset
	{
		get { return 5.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static float _resizableLength
	{
		get { return 30.0f * RobotHand.IPhoneMultiplyer; }
	}

	private static Vector3 _contentSocketOffset
	{
		get { return new Vector3(5.0f, 0, 0.0f) * RobotHand.IPhoneMultiplyer; }
	}

	private static Vector2 _minContentBackgroundSize
	{
		get { return new Vector2(51.0f, 51.0f) * RobotHand.IPhoneMultiplyer; }
	}

	/// <summary>
	/// Far images are parented to near images, so moving a near piece carries its far piece
	/// vertically with it. The pieces are taken on each wake-up, as Hibernate gives them back.
	/// </summary>
	public override void WakeUp_DontCallMeManually()
	{
		_fixed = true;
		_targetSize = _minContentBackgroundSize;

		_topNearImage = ObjectPool.Get(_nearImagePrefab);
		_topNearImage.WakeUp(myTransform, new Vector3(_nearWidthDefaultOffset, _heightDefaultOffset, 0));

		_topFarImage = ObjectPool.Get(_farImagePrefab);
		_topFarImage.WakeUp(_topNearImage.myTransform, new Vector3(_farWidthDefaultOffset, _farHeightOffset, 0));

		_topResizableVerticalImage = ObjectPool.Get(_resizableVerticalImagePrefab);
		_topResizableVerticalImage.WakeUp(myTransform);
		// Left-hand vertical strips are turned 180° here; UpdateVerticalLength turns right-hand
		// ones the same way once a slide runs.
		if (_isLeft) {
			_topResizableVerticalImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);	
		}


		_topResizableHorizontalImage = ObjectPool.Get(_resizableHorizontalImagePrefab);
		_topResizableHorizontalImage.WakeUp(_topNearImage.myTransform);


		_bottomNearImage = ObjectPool.Get(_nearImagePrefab);
		_bottomNearImage.WakeUp(myTransform, new Vector3(_nearWidthDefaultOffset, -_heightDefaultOffset, 0));

		_bottomFarImage = ObjectPool.Get(_farImagePrefab);
		_bottomFarImage.WakeUp(_bottomNearImage.myTransform, new Vector3(_farWidthDefaultOffset, _farHeightOffset, 0));

		_bottomResizableVerticalImage = ObjectPool.Get(_resizableVerticalImagePrefab);
		_bottomResizableVerticalImage.WakeUp(myTransform);
		if (_isLeft) {
			_bottomResizableVerticalImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);
		}

		_bottomResizableHorizontalImage = ObjectPool.Get(_resizableHorizontalImagePrefab);
		_bottomResizableHorizontalImage.WakeUp(_bottomNearImage.myTransform);
		_bottomResizableHorizontalImage.myTransform.localEulerAngles = new Vector3(180, 0, 0);

		// Turning the bottom near piece 180° about X mirrors its children, so its far piece and
		// strip sit below it with the same positive local offsets as the top.
		_bottomNearImage.myTransform.localEulerAngles = new Vector3(180, 0, 0);
	}

	public override void Hibernate_DontCallMeManually()
	{
		foreach (Container piece in new[] { _topNearImage, _topFarImage, _topResizableVerticalImage, _topResizableHorizontalImage, _bottomNearImage, _bottomFarImage, _bottomResizableVerticalImage, _bottomResizableHorizontalImage, _contentBackgroundImage }) {
			if (piece != null) {
				piece.ReturnToPool();
			}
		}
		// Only the background reference is cleared, so a later WakeUpBackground does not return it
		// to the pool a second time.
		_contentBackgroundImage = null;
	}
	
	public void SlideOut(float slideTime, Vector2 targetSize)
	{
		_slideTime = slideTime;
		_fixed = false;
		// Each axis is clamped to the minimum: a target of (40, 120) becomes (51, 120).
		_targetSize.x = Mathf.Max(_minContentBackgroundSize.x, targetSize.x);
		_targetSize.y = Mathf.Max(_minContentBackgroundSize.y, targetSize.y);

		BeginSlideOutAnimation();
	}

	public void SlideIn(float slideTime)
	{
		
		_slideTime = slideTime;
		_fixed = false;
		_targetSize = _minContentBackgroundSize;

		BeginSlideInAnimation();
	}

	public void FadeInBackground(float time)
	{
		WakeUpBackground();
		// Alpha is snapped to 0 first, so every fade starts from transparent on the freshly
		// created background.
		_contentBackgroundImage.Image.Fader.Fade(0.0f, 0.0f);
		_contentBackgroundImage.Image.Fader.Fade(1.0f, time);
	}

	public void FadeOutBackground(float time)
	{
		_contentBackgroundImage.Image.Fader.Fade(0.0f, time);
	}

	private void WakeUpBackground()
	{
		// Any previous background is replaced, and the new one is sized from how far the pieces
		// stand open.
		if (_contentBackgroundImage != null) {
			_contentBackgroundImage.ReturnToPool();
		}

		_contentBackgroundImage = ObjectPool.Get(_contentBackgroundImagePrefab);
		_contentBackgroundImage.myTransform.localScale = Vector3.one;
		_contentBackgroundImage.Image.SetImageSize(_minContentBackgroundSize);

		// At rest (near x -19, far x 44) posX = -19 + (44 + 19) / 2 = 12.5 and both offsets are 0,
		// so the minimum size is kept; with far x 104 and top near y 48 the offsets are 60 and 40,
		// giving (111, 91).
		var posX = _topNearImage.myTransform.localPosition.x + (_topFarImage.myTransform.localPosition.x - _topNearImage.myTransform.localPosition.x) / 2.0f;
		var offsetX = Mathf.Max(0.0f, _topFarImage.myTransform.localPosition.x - _farWidthDefaultOffset);
		var offsetY = Mathf.Max(0.0f, _topNearImage.myTransform.localPosition.y - _heightDefaultOffset);

		offsetX = Mathf.Floor(offsetX);
		offsetY = Mathf.Floor(offsetY) * 2.0f;

		if (offsetX > 0.0f || offsetY > 0.0f) {
			var targetSize = new Vector2(_minContentBackgroundSize.x + offsetX, _minContentBackgroundSize.y + offsetY);
			_contentBackgroundImage.Image.SetImageSize(targetSize);
		}
		
		_contentBackgroundImage.WakeUp(myTransform, new Vector3(posX, 0, 0) + _contentSocketOffset);

		// Right-hand backgrounds are mirrored by a 180° turn about Y.
		if (!_isLeft) {
			_contentBackgroundImage.myTransform.localEulerAngles = new Vector3(0, -180, 0);
		}
	}

	private void BeginSlideOutAnimation()
	{
		// A target of (111, 91) gives a diff of (60, 40): the far pieces go to x 104 and the near
		// pieces to y ±48. From rest the top gear turns -72° and the bottom gear +72°.
		var diff = _targetSize - _minContentBackgroundSize;

		if (diff.x > 0) {
			float x = _farWidthDefaultOffset + diff.x;
			Vector3 topFarImagePosition = new Vector3(x ,_topFarImage.myTransform.localPosition.y, 0);
			StartSliding(_topFarImage.myGameObject, topFarImagePosition, _slideTime, "OnSlidedOut");
			// Both far pieces use the top's target; their local y values match because both were
			// placed at _farHeightOffset under their near piece.
			StartSliding(_bottomFarImage.myGameObject, topFarImagePosition, _slideTime, "OnSlidedOut");
		}

		if (diff.y > 0) {
			float y = _heightDefaultOffset + Mathf.Floor(diff.y / 2.0f);
			Vector3 topNearImagePosition = new Vector3(_topNearImage.myTransform.localPosition.x, y,0);
			StartSliding(_topNearImage.myGameObject, topNearImagePosition, _slideTime, "OnSlidedOut");

			y = -_heightDefaultOffset - Mathf.Floor(diff.y / 2.0f);
			Vector3 bottomNearImagePosition = new Vector3(_bottomNearImage.myTransform.localPosition.x, y ,0);
			StartSliding(_bottomNearImage.myGameObject, bottomNearImagePosition, _slideTime, "OnSlidedOut");

			var offsetY = topNearImagePosition.y - _topNearImage.myTransform.localPosition.y;
			// Anchor must be a RobotHandMovingPart here or the cast throws; the gears turn in
			// opposite directions by the distance the top near piece still has to travel.
			ZImageRotator.RotateAdd(((RobotHandMovingPart)Anchor).TopGear, _slideTime, new Vector3(0, 0,-offsetY * _gearDegreesPerUnit));
			ZImageRotator.RotateAdd(((RobotHandMovingPart)Anchor).BottomGear, _slideTime, new Vector3(0, 0, offsetY * _gearDegreesPerUnit));
		}

		// A target at the minimum on both axes moves nothing, so the slide-out is over at once.
		if (diff.x <= 0 && diff.y <= 0) {
			OnSlidedOut();
		}
	}

	private void BeginSlideInAnimation()
	{
		// Every piece is tweened back to rest even if it is already there, so SlidedIn still fires
		// after slideTime; the gears turn back only if the top near piece is above rest.
		float x = _farWidthDefaultOffset;
		Vector3 topFarImagePosition = new Vector3(x ,_topFarImage.myTransform.localPosition.y, 0);
		StartSliding(_topFarImage.myGameObject, topFarImagePosition, _slideTime, "OnSlidedIn");
		StartSliding(_bottomFarImage.myGameObject, topFarImagePosition, _slideTime, "OnSlidedIn");

		float y = _heightDefaultOffset;
		Vector3 topNearImagePosition = new Vector3(_topNearImage.myTransform.localPosition.x, y, 0);
		StartSliding(_topNearImage.myGameObject, topNearImagePosition, _slideTime, "OnSlidedIn");

		var offsetY = _topNearImage.myTransform.localPosition.y - _heightDefaultOffset;
		if (offsetY > 0) {
			ZImageRotator.RotateAdd(((RobotHandMovingPart)Anchor).TopGear, _slideTime, new Vector3(0, 0, offsetY * _gearDegreesPerUnit));
			ZImageRotator.RotateAdd(((RobotHandMovingPart)Anchor).BottomGear, _slideTime, new Vector3(0, 0, -offsetY * _gearDegreesPerUnit));
		}

		y = -_heightDefaultOffset;
		Vector3 bottomNearImagePosition = new Vector3(_bottomNearImage.myTransform.localPosition.x, y ,0);
		StartSliding(_bottomNearImage.myGameObject, bottomNearImagePosition, _slideTime, "OnSlidedIn");
	}

	private void StartSliding(GameObject target, Vector3 to, float time, string onCompleteMethodName)
	{
		// Stops any running tween on the piece, so a reversed slide does not compete with an
		// unfinished one.
		iTween.Stop(target);

		Hashtable sliderArgs = new Hashtable();
		sliderArgs.Add("position", to);
		sliderArgs.Add("time", time);
		sliderArgs.Add("easetype", iTween.EaseType.easeOutQuad);
		// Positions are local to the piece's parent, and ignoretimescale keeps the slide moving
		// when Time.timeScale is 0.
		sliderArgs.Add("islocal", true);
		sliderArgs.Add("ignoretimescale", true);

		// iTween invokes the callback by name on this object, which lets the private OnSlidedOut
		// and OnSlidedIn be targets.
		if (!String.IsNullOrEmpty(onCompleteMethodName)) {
			sliderArgs.Add("oncomplete", onCompleteMethodName);
			sliderArgs.Add("oncompletetarget", this.gameObject);
		}

		iTween.MoveTo(target, sliderArgs);
	}

	private void OnSlidedOut()
	{
		// Every tween of the slide calls back; the later ones find the slide already over.
		if (_fixed)
			return;

		if (SlidedOut != null) {
			SlidedOut.Invoke(this, EventArgs.Empty);
		}
		_fixed = true;
	}

	private void OnSlidedIn()
	{
		// Same once-per-slide guard as OnSlidedOut.
		if (_fixed)
			return;

		if (SlidedIn != null) {
			SlidedIn.Invoke(this, EventArgs.Empty);
		}
		_fixed = true;
	}

	private void Update()
	{
		if (Anchor != null) {
			// The holder follows the anchor every frame, even while idle.
			myTransform.position = Anchor.Socket.position;
		}

		if (_fixed)
			return;

		// While a slide runs, the strips are re-measured from the pieces' current tweened
		// positions.
		UpdateHorizontalLength(_topFarImage, _topResizableHorizontalImage);
		UpdateHorizontalLength(_bottomFarImage, _bottomResizableHorizontalImage);
		UpdateVerticalLength(true, _topNearImage, _topResizableVerticalImage);
		UpdateVerticalLength(false, _bottomNearImage, _bottomResizableVerticalImage);
	}

	public event EventHandler<EventArgs> SlidedOut;
	public event EventHandler<EventArgs> SlidedIn;
	
	private void UpdateVerticalLength(bool isTop, Container nearImage, Container verticalResizable)
	{
		// Strip height is the near piece's distance from the center line, and the strip is
		// centered halfway: near y 48 gives a 30 × 48 strip at local y 24 (top) or -24 (bottom).
		var distance = Mathf.Abs(nearImage.myTransform.localPosition.y);
		verticalResizable.Image.SetImageSize(new Vector2(_resizableLength, distance));

		if (!_isLeft) {
			verticalResizable.myTransform.localEulerAngles = new Vector3(0, 0, 180);
		}

		var offset = distance / 2 * (isTop ? 1 : -1);
		verticalResizable.myTransform.localPosition = new Vector3(_verticalResizableOffset, offset, 0);
	}

	private void UpdateHorizontalLength(Container farImage, Container horizontalResizable)
	{
		// The strip starts at the near piece's origin and ends 10 units short of the far piece:
		// far x 104 gives width 94 centered at x 47, in the near piece's space.
		var distance = farImage.myTransform.localPosition.x - 10;
		horizontalResizable.Image.SetImageSize(new Vector2(distance, _resizableLength));

		var offset = distance / 2;
		horizontalResizable.myTransform.localPosition = new Vector3(offset, _horizontalResizableOffset, 0);
	}
}
