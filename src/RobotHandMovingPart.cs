/*
 * Slides the moving part of a robot hand horizontally with iTween and carries the two gears that
 * RobotHandContentHolderPart turns during its slides. The image and gears are built once in Init
 * and kept across wake-up and hibernate. Each frame the part follows its Anchor's socket. Its own
 * Socket sits half the image width to the right of the image for a left hand, and to the left
 * otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

public class RobotHandMovingPart : ContainerComponent, IRobotSlider, ISocketHolder
{
	[SerializeField] private GameObject _movingPartImagePrefab;
	[SerializeField] private GameObject _gearImagePrefab;

	private bool _isLeft;
	private Transform _socket;

	private Container _movingPartImage;
	private Container _topGearImage;
	private Container _bottomGearImage;

	private static Vector3 _topGearOffset
	{
		get { return new Vector3(67.0f, 23.0f, 0.0f) * RobotHand.IPhoneMultiplyer; }
	}

	private static Vector3 _movingPartOffset
	{
		get { return new Vector3(-141.0f, 0.0f, 0.0f) * RobotHand.IPhoneMultiplyer; }
	}
		
	private static Vector3 _bottomGearOffset
	{
		get { return new Vector3(82.0f, -22.0f) * RobotHand.IPhoneMultiplyer; }
	}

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
			if (_socket == null) {
				_socket = ObjectPool.GetDummy();
			}

			var pos = _movingPartImage.myTransform.position;
			if (_isLeft) {
				pos.x += _movingPartImage.Image.width / 2.0f;
			} else {
				pos.x -= _movingPartImage.Image.width / 2.0f;
			}
			_socket.position = pos;
			
			return _socket;
		}
	}

	/// <summary>
	/// Valid only after Init has built the gears.
	/// </summary>
	public GameObject TopGear
	{
		get { return _topGearImage.myGameObject; }
	}

	public GameObject BottomGear
	{
		get { return _bottomGearImage.myGameObject; }
	}

	public override void Init_DontCallMeManually()
	{
		_movingPartImage = ObjectPool.Get(_movingPartImagePrefab);
		_movingPartImage.WakeUp(myTransform, _movingPartOffset);

		_topGearImage = ObjectPool.Get(_gearImagePrefab);
		_topGearImage.WakeUp(_movingPartImage.myTransform, _topGearOffset);

		_bottomGearImage = ObjectPool.Get(_gearImagePrefab);
		_bottomGearImage.WakeUp(_movingPartImage.myTransform, _bottomGearOffset);
		_bottomGearImage.myTransform.localEulerAngles = new Vector3(0, 0, 180);
	}

	public override void WakeUp_DontCallMeManually()
	{
	}

	public override void Hibernate_DontCallMeManually()
	{
	}

	/// <summary>
	/// Only offset.x is used: the image moves to the rest x plus offset.x with y at 0, so an
	/// offset.x of 60 sends it to -81.
	/// </summary>
	public void SlideOut(float time, Vector2 offset)
	{
		// Stopping first lets a new slide take over from an unfinished one.
		iTween.Stop(_movingPartImage.myGameObject);

		Vector3 position = new Vector3(_movingPartOffset.x + offset.x, 0, 0);

		Hashtable sliderArgs = new Hashtable();
		sliderArgs.Add("position", position);
		sliderArgs.Add("time", time);
		sliderArgs.Add("easetype", iTween.EaseType.easeOutQuad);
		sliderArgs.Add("islocal", true);
		sliderArgs.Add("ignoretimescale", true);

		// iTween calls this method by name on this object when the move ends, which raises
		// SlidedOut.
		sliderArgs.Add("oncomplete", "OnSlideOutComplete");
		sliderArgs.Add("oncompletetarget", this.gameObject);

		iTween.MoveTo(_movingPartImage.myGameObject, sliderArgs);
	}

	public void SlideIn(float time)
	{
		iTween.Stop(_movingPartImage.myGameObject);

		Vector3 position = new Vector3(_movingPartOffset.x, 0, 0);
		Hashtable sliderArgs = new Hashtable();
		sliderArgs.Add("position", position);
		sliderArgs.Add("time", time);
		// Eases in on the way back, the reverse of the ease-out used by SlideOut.
		sliderArgs.Add("easetype", iTween.EaseType.easeInQuad);
		sliderArgs.Add("islocal", true);
		sliderArgs.Add("ignoretimescale", true );

		sliderArgs.Add("oncomplete", "OnSlideInComplete");
		sliderArgs.Add("oncompletetarget", this.gameObject);

		iTween.MoveTo(_movingPartImage.myGameObject, sliderArgs);
	}

	public void OnSlideOutComplete()
	{
		if (SlidedOut != null) {
			SlidedOut.Invoke(this, EventArgs.Empty);
		}
	}

	public void OnSlideInComplete()
	{
		if (SlidedIn != null) {
			SlidedIn.Invoke(this, EventArgs.Empty);
		}
	}

	private void Update()
	{
		// Both gears get RequestTransform every frame before the anchor check, so this runs even
		// when no anchor is set.
		if (_topGearImage != null) {
			_topGearImage.ImageObject.RequestTransform();
		}

		if (_bottomGearImage != null) {
			_bottomGearImage.ImageObject.RequestTransform();
		}

		if (Anchor == null) {
			return;
		}
		
		myTransform.position = Anchor.Socket.position;
	}

	public event EventHandler<EventArgs> SlidedOut;
	public event EventHandler<EventArgs> SlidedIn;
}
