/*
 * Drives a rig in which a holder transform moves over the map while a child camera orbits it,
 * changes height to zoom and looks at a point just above it. Static methods reach the single
 * instance through Inst, so callers pan with AdjustTargetPos, turn with rotate and zoom with Zoom.
 * Each of these ends in UpdateInternalDisposition, which re-aims the camera and copies its yaw to
 * cameraTarget. Init must run after Awake, because it derives the zoom range and the default
 * position and then clears notInited so Update starts moving the rig. While resetInGame's tween
 * runs, AdjustTargetPos, rotate, Zoom and Update return early.
 */
using UnityEngine;

public class CameraGame : MonoBehaviour
{
	/// <summary>
	/// Added to the camera's y on iPhone builds and, outside the menu, to the look-at point above
	/// the holder; EnableAutoRotate subtracts it so that the raised look-at point ends on the
	/// requested position.
	/// </summary>
	private static float _iPhoneZDelta = 2f;

	private static CameraGame _inst;

	[SerializeField]
	private Transform myTransform;

	[SerializeField]
	private Transform cameraTransform;

	[SerializeField]
	private Transform cameraTarget;

	[SerializeField]
	private Transform lightTransform;

	[SerializeField]
	private float cameraDistance = 24f;

	[SerializeField]
	private float cameraDistanceIPhone = 12f;

	private static Vector3 _cachedPosition = Vector3.zero;

	private static Vector3 _cachedRotation = Vector3.zero;

	private static Vector3 _cachedTargetPosition = Vector3.zero;

	private static float _cachedZoom = 0f;

	/// <summary>
	/// Looks up the object named CameraHolder only when no instance has registered yet; Awake sets
	/// the instance directly.
	/// </summary>
	private static CameraGame Inst
	{
		get
		{
			if (CameraGame._inst == null)
			{
				CameraGame._inst = GameObject.Find("CameraHolder").GetComponent<CameraGame>();
			}
			return CameraGame._inst;
		}
		set
		{
			CameraGame._inst = value;
		}
	}

	public static bool ScrollLock
	{
		get
		{
			return CameraGame.Inst.scrollLock;
		}
		set
		{
			CameraGame.Inst.scrollLock = value;
		}
	}

	public static Vector3 DefaultMenuPosition
	{
		get
		{
			return CameraGame.Inst.defaultMenuPosition;
		}
	}

	private void Awake()
	{
		// Registered before the light lookup below, which already goes through Inst.
		CameraGame.Inst = this;
		this.myTransform = base.transform;
		this.cameraTransform = this.myTransform.Find("Camera");
		this.cameraTarget = this.myTransform.Find("Target");
		this.lightTransform = CameraGame.Inst.myTransform.root.Find("Game").Find("Light");
		GameObject gameObject = GameObject.Find("CameraSkyBox");
		Camera camera = gameObject.GetComponent<Camera>();
		camera.fieldOfView = 21f;
		if (Application.loadedLevelName != "Loader" && Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "testGreen")
		{
			// In scenes other than the three named ones, the whole rig starts turned 310 degrees
			// about Y.
			base.gameObject.transform.Rotate(new Vector3(0f, 310f, 0f));
		}
	}

	public void Init()
	{
		if (Main.IsIphoneVersion)
		{
			this.cameraDistance = this.cameraDistanceIPhone;
		}
		// Height range from the distance: with the default 24, the camera's height runs from 9.6
		// at zoom 100 to 72 at zoom 0; on iPhone, 12 gives 2.4 to 30.
		this.cameraPosLowEnd = this.cameraDistance * ((!Main.IsIphoneVersion) ? 0.4f : 0.2f);
		this.cameraPosHighEnd = this.cameraDistance * ((!Main.IsIphoneVersion) ? 3f : 2.5f);
		float y = CameraGame.CalculateCoordinate(this.cameraPosHighEnd, this.cameraPosLowEnd);
		// Computed at the starting zoomValue of 50, which gives y = 25.2 for distance 24;
		// iTweenRotationFinished resets zoom to 50 so that this position and Zoom agree.
		this.defaultGamePosition = new Vector3(-this.cameraDistance, y + ((!Main.IsIphoneVersion) ? 0f : CameraGame._iPhoneZDelta), this.cameraDistance);
		this.cameraTransform.localPosition = this.defaultGamePosition;
		this.SetDefaultConfig();
		this.UpdateInternalDisposition();
		// The holder and the pan target both start at the map centre, the same point resetInGame
		// returns to.
		this.mapCenter = new Vector3(Map.Width / 2f, 0f, Map.Length / 2f);
		CameraGame.setPosition(this.mapCenter);
		this.targetPos = this.mapCenter;
		// Update moves the rig only after this is cleared.
		this.notInited = false;
		EventManager.onWin += new VoidEventHandler(CameraGame.OnWinGame);
		EventManager.onLoose += new VoidEventHandler(CameraGame.OnLooseGame);
		EventManager.onHUDWakedUp += new VoidEventHandler(this.RotateAtLevelStart);
	}

	public void SetDefaultConfig()
	{
		if (Application.loadedLevel == (int)Scenes.Menu)
		{
			this.lightTransform.eulerAngles = new Vector3(164f, 24f, 0f);
			this.cameraTransform.gameObject.GetComponent<Camera>().nearClipPlane = this.defalutMenuCameraNear;
			CameraGame.Inst.cameraTransform.localPosition = CameraGame.DefaultMenuPosition;
		}
		else
		{
			this.lightTransform.eulerAngles = new Vector3(45f, 45f, 0f);
			this.cameraTransform.gameObject.GetComponent<Camera>().nearClipPlane = this.defalutGameCameraNear;
			CameraGame.Inst.cameraTransform.localPosition = this.defaultGamePosition;
		}
	}

	public static void setPosition(Vector3 pos)
	{
		CameraGame.Inst.myTransform.position = pos;
	}

	public static void AdjustTargetPos(float dx, float dz)
	{
		// Panning is ignored while the return to default runs and while scrolling is locked, which
		// EnableAutoRotate does.
		if (CameraGame.Inst.rotatingToDefault || CameraGame.Inst.scrollLock)
		{
			return;
		}
		// Directions come from cameraTarget, which holds only the camera's yaw, so a pan stays
		// level; at a sensitivity of 0.04, dx 10 moves 0.4 units.
		Vector3 panOffset = CameraGame.Inst.cameraTarget.right * dx * CameraGame.Inst.moveSensitivity + CameraGame.Inst.cameraTarget.forward * dz * CameraGame.Inst.moveSensitivity;
		CameraGame.Inst.targetPos += panOffset;
		int width = Map.Width;
		int length = Map.Length;
		// The target is clamped to the map rectangle, 0 to Width on x and 0 to Length on z.
		if (CameraGame.Inst.targetPos.x < 0f)
		{
			CameraGame.Inst.targetPos.x = 0f;
		}
		else if (CameraGame.Inst.targetPos.x > width)
		{
			CameraGame.Inst.targetPos.x = width;
		}
		if (CameraGame.Inst.targetPos.z < 0f)
		{
			CameraGame.Inst.targetPos.z = 0f;
		}
		else if (CameraGame.Inst.targetPos.z > length)
		{
			CameraGame.Inst.targetPos.z = length;
		}
	}

	public static void AdjustTargetPosTo(Vector3 position)
	{
		// Keeps the current y and moves the holder at once, so Update has no gap left to follow.
		CameraGame.Inst.targetPos = new Vector3(position.x, CameraGame.Inst.targetPos.y, position.z);
		CameraGame.Inst.myTransform.position = CameraGame.Inst.targetPos;
	}

	private void Update()
	{
		if (this.notInited || this.rotatingToDefault)
		{
			return;
		}
		if (Application.loadedLevel == (int)Scenes.Menu)
		{
			return;
		}
		if (this.autoRotateEnabled)
		{
			CameraGame.rotate(this.autoRotateSpeed);
		}
		// The holder follows the target only outside the loading spin. In auto-rotate it closes
		// 10% of the remaining gap each frame and snaps once the squared distance is 0.0001 or
		// less; otherwise it jumps straight there.
		if (this.targetPos != this.myTransform.position && !this.isRotatedAtLoading)
		{
			if (this.autoRotateEnabled)
			{
				Vector3 toTarget = this.targetPos - this.myTransform.position;
				if (toTarget.sqrMagnitude > 0.0001f)
				{
					this.myTransform.position += toTarget * 0.1f;
				}
				else
				{
					this.myTransform.position = this.targetPos;
				}
			}
			else
			{
				this.myTransform.position = this.targetPos;
			}
			this.UpdateInternalDisposition();
		}
		// Zoom multiplies by zoomSens 0.4, so a gap above 0.005 shrinks by 4% per frame (25
		// becomes 24). Any smaller gap, including every negative one, is passed in whole and moves
		// zoomValue by 40% of it.
		if (this.autoRotateEnabled && this.targetZoom != this.zoomValue)
		{
			float zoomDelta = this.targetZoom - this.zoomValue;
			if (zoomDelta > 0.005f)
			{
				CameraGame.Zoom(zoomDelta * 0.1f);
			}
			else
			{
				CameraGame.Zoom(zoomDelta);
			}
		}
		// Counted per Update call rather than in time, so the spin runs while Time.timeScale is 0.
		// After 450 calls at 1.6 each the count reaches 720, and the turn per call falls linearly
		// from 1.6 degrees, about 359 degrees in all.
		if (this.isRotatedAtLoading)
		{
			this.currentRotationDuration += this.rotationSpeed;
			CameraGame.rotate(this.rotationSpeed * (1f - this.currentRotationDuration / this.rotationDuration));
			if (this.currentRotationDuration >= this.rotationDuration)
			{
				this.currentRotationDuration = 0f;
				this.isRotatedAtLoading = false;
			}
		}
	}

	public static void StopRotation()
	{
		// Ends the loading spin early and starts the return to the default view.
		CameraGame.Inst.isRotatedAtLoading = false;
		CameraGame.resetInGame();
	}

	public static void rotate(float amount)
	{
		if (CameraGame.Inst.rotatingToDefault)
		{
			return;
		}
		// Orbits the camera about the vertical axis through cameraTarget, then re-aims it.
		CameraGame.Inst.cameraTransform.RotateAround(CameraGame.Inst.cameraTarget.position, Vector3.up, amount);
		CameraGame.Inst.UpdateInternalDisposition();
	}

	public static void Zoom(float amount)
	{
		if (CameraGame.Inst.rotatingToDefault)
		{
			return;
		}
		amount *= CameraGame.Inst.zoomSens;
		CameraGame.Inst.zoomValue += amount;
		// zoomValue stays within 0 to 100, the range CalculateCoordinate expects.
		if (CameraGame.Inst.zoomValue > 100f)
		{
			CameraGame.Inst.zoomValue = 100f;
		}
		else if (CameraGame.Inst.zoomValue < 0f)
		{
			CameraGame.Inst.zoomValue = 0f;
		}
		float y = CameraGame.CalculateCoordinate(CameraGame.Inst.cameraPosHighEnd, CameraGame.Inst.cameraPosLowEnd);
		// Only the camera's height changes; x and z, and with them the orbit radius, stay as they
		// are.
		CameraGame.Inst.cameraTransform.localPosition = new Vector3(CameraGame.Inst.cameraTransform.localPosition.x, y + ((!Main.IsIphoneVersion) ? 0f : CameraGame._iPhoneZDelta), CameraGame.Inst.cameraTransform.localPosition.z);
		CameraGame.Inst.UpdateInternalDisposition();
	}

	public static void setAnchor(Vector3 position)
	{
		// Moves the camera in world space over 1.3 seconds, with no update callback, so the camera
		// is not re-aimed during the move.
		iTween.MoveTo(CameraGame.Inst.cameraTransform.gameObject, iTween.Hash(new object[]
		{
			"position",
			position,
			"time",
			1.3f,
			"oncompletetarget",
			CameraGame.Inst.myTransform.gameObject
		}));
	}

	public static bool resetInGame()
	{
		if (Application.loadedLevel == (int)Scenes.Menu)
		{
			return false;
		}
		bool result = false;
		Vector3 defaultGamePosition = CameraGame.Inst.defaultGamePosition;
		// Starts only if the camera is away from its default and no return is running; the flag
		// blocks input and Update until iTweenRotationFinished runs.
		if (CameraGame.Inst.cameraTransform.localPosition != defaultGamePosition && !CameraGame.Inst.rotatingToDefault)
		{
			CameraGame.Inst.rotatingToDefault = true;
			// The camera tween runs on unscaled time, so it still moves while Time.timeScale is 0,
			// and it calls iTweenOnUpdate on each step to keep the camera aimed.
			iTween.MoveTo(CameraGame.Inst.cameraTransform.gameObject, iTween.Hash(new object[]
			{
				"position",
				CameraGame.Inst.defaultGamePosition,
				"time",
				1f,
				"islocal",
				true,
				"oncompletetarget",
				CameraGame.Inst.myTransform.gameObject,
				"oncomplete",
				"iTweenRotationFinished",
				"onupdate",
				"iTweenOnUpdate",
				"onupdatetarget",
				CameraGame.Inst.myTransform.gameObject,
				"ignoretimescale",
				true
			}));
			// The holder glides toward the map centre over 1.3 seconds, but the completion
			// callback after 1 second snaps it there.
			iTween.MoveTo(CameraGame.Inst.myTransform.gameObject, iTween.Hash(new object[]
			{
				"position",
				CameraGame.Inst.mapCenter,
				"time",
				1.3f
			}));
			result = true;
		}
		return result;
	}

	public static bool resetInMenu()
	{
		bool result = false;
		Vector3 defaultMenuPosition = CameraGame.DefaultMenuPosition;
		// Unlike resetInGame, this sets no flag and no completion callback, so rotatingToDefault
		// stays false and input is not blocked during the tween.
		if (CameraGame.Inst.cameraTransform.localPosition != defaultMenuPosition && !CameraGame.Inst.rotatingToDefault)
		{
			iTween.MoveTo(CameraGame.Inst.cameraTransform.gameObject, iTween.Hash(new object[]
			{
				"position",
				defaultMenuPosition,
				"time",
				1f,
				"islocal",
				true,
				"oncompletetarget",
				CameraGame.Inst.myTransform.gameObject,
				"onupdate",
				"iTweenOnUpdate",
				"onupdatetarget",
				CameraGame.Inst.myTransform.gameObject,
				"ignoretimescale",
				true
			}));
			result = true;
		}
		return result;
	}

	public void iTweenOnUpdate()
	{
		this.UpdateInternalDisposition();
	}

	public void iTweenRotationFinished()
	{
		// Snaps everything to the state Init built: default camera position, holder and pan target
		// at the map centre, and zoom 50, which matches the height of defaultGamePosition.
		CameraGame.Inst.cameraTransform.localPosition = this.defaultGamePosition;
		CameraGame.Inst.rotatingToDefault = false;
		CameraGame.Inst.myTransform.position = this.mapCenter;
		CameraGame.Inst.targetPos = CameraGame.Inst.mapCenter;
		this.zoomValue = 50f;
		this.UpdateInternalDisposition();
	}

	private void UpdateInternalDisposition()
	{
		// A pooled transform serves as the LookAt target; outside the menu it sits _iPhoneZDelta
		// above the holder.
		Transform dummy = ObjectPool.GetDummy();
		dummy.position = this.myTransform.position;
		if (Application.loadedLevel != (int)Scenes.Menu)
		{
			dummy.position += Vector3.up * CameraGame._iPhoneZDelta;
		}
		this.cameraTransform.LookAt(dummy);
		// cameraTarget keeps only the camera's yaw, which AdjustTargetPos uses for level pan
		// directions, and rotate orbits around its position.
		this.cameraTarget.eulerAngles = new Vector3(0f, this.cameraTransform.eulerAngles.y, 0f);
	}

	/// <summary>
	/// Maps zoomValue to a height on a quadratic curve, (100 - zoom)^2 * |high - low| / 10000 +
	/// low, so zoom 0 gives high and 100 gives low. With 72 and 9.6, zoom 50 gives 15.6 + 9.6 =
	/// 25.2. Swapped bounds are reordered and the zoom mirrored, so zoom 0 still yields the high
	/// argument.
	/// </summary>
	private static float CalculateCoordinate(float high, float low)
	{
		float zoom = CameraGame.Inst.zoomValue;
		if (low > high)
		{
			float swap = low;
			low = high;
			high = swap;
			zoom = 100f - zoom;
		}
		float inverseZoom = 100f - zoom;
		return inverseZoom * inverseZoom * Mathf.Abs(high - low) / 10000f + low;
	}

	/// <summary>
	/// Returns null when any lookup on the path throws, because the exception is swallowed.
	/// </summary>
	public static Transform GetExplation()
	{
		try
		{
			return CameraGame.Inst.gameObject.transform.Find("Camera").Find("showexplation");
		}
		catch
		{
		}
		return null;
	}

	public static Camera Get()
	{
		try
		{
			// Any exception from the lookup is swallowed, and null is returned instead.
			return CameraGame.Inst.cameraTransform.gameObject.GetComponent<Camera>();
		}
		catch
		{
		}
		return null;
	}

	public static void EnableAutoRotate(Vector3 targetPosition, float targetZoom)
	{
		CameraGame.EnableAutoRotate(targetPosition, targetZoom, false, true);
	}

	/// <summary>
	/// needCache saves the current target zoom and position for DisableAutoRotate(true) to restore.
	/// Scroll is locked and Time.timeScale set to 0, while Update keeps running the easing. With
	/// autoRotate false, the holder jumps to the target and Update does not apply targetZoom.
	/// </summary>
	public static void EnableAutoRotate(Vector3 targetPosition, float targetZoom, bool needCache, bool autoRotate)
	{
		if (needCache)
		{
			CameraGame._cachedZoom = CameraGame.Inst.targetZoom;
			CameraGame._cachedTargetPosition = CameraGame.Inst.targetPos;
		}
		CameraGame.Inst.targetPos = targetPosition - Vector3.up * CameraGame._iPhoneZDelta;
		CameraGame.Inst.targetZoom = targetZoom;
		CameraGame.Inst.autoRotateEnabled = autoRotate;
		CameraGame.ScrollLock = true;
		Time.timeScale = 0f;
	}

	public static void DisableAutoRotate()
	{
		CameraGame.DisableAutoRotate(false);
	}

	/// <summary>
	/// Restores the targets saved by EnableAutoRotate only when needCache is set; the scroll lock
	/// is released either way.
	/// </summary>
	public static void DisableAutoRotate(bool needCache)
	{
		if (needCache)
		{
			CameraGame.Inst.targetZoom = CameraGame._cachedZoom;
			CameraGame.Inst.targetPos = CameraGame._cachedTargetPosition;
			CameraGame.Inst.UpdateInternalDisposition();
		}
		CameraGame.Inst.autoRotateEnabled = false;
		CameraGame.ScrollLock = false;
	}

	private static void OnWinGame()
	{
		// On a win the camera eases to the map centre at zoom 75.
		CameraGame.EnableAutoRotate(new Vector3(Map.Width * 0.5f, 0f, Map.Length * 0.5f), 75f);
	}

	private static void OnLooseGame()
	{
		// On a loss it eases toward the x and z of Map.RallyCell at zoom 75.
		CameraGame.EnableAutoRotate(new Vector3(Map.RallyCell.x, 0f, Map.RallyCell.z), 75f);
	}

	private void RotateAtLevelStart()
	{
		// Places the camera at a fixed world pose and freezes game time; the loading spin in
		// Update then turns it from there.
		Vector3 position = new Vector3(-23f, 14f, 23f);
		Vector3 rotation = new Vector3(18f, 135f, 0f);
		CameraGame.Inst.cameraTransform.position = position;
		CameraGame.Inst.cameraTransform.eulerAngles = rotation;
		this.isRotatedAtLoading = true;
		Time.timeScale = 0f;
	}

	private bool notInited = true;

	private float cameraPosLowEnd;

	private float cameraPosHighEnd;

	/// <summary>
	/// Scales every amount passed to Zoom.
	/// </summary>
	private float zoomSens = 0.4f;

	/// <summary>
	/// Zoom level from 0 to 100; higher values put the camera lower.
	/// </summary>
	private float zoomValue = 50f;

	/// <summary>
	/// Value that Update eases zoomValue toward while auto-rotate is on.
	/// </summary>
	private float targetZoom = 50f;

	/// <summary>
	/// Point the holder follows in Update.
	/// </summary>
	[SerializeField]
	private Vector3 targetPos;

	[SerializeField]
	private Vector3 prevPos;

	private Vector3 mapCenter;

	/// <summary>
	/// Set while resetInGame's camera tween runs; cleared in iTweenRotationFinished.
	/// </summary>
	private bool rotatingToDefault;

	/// <summary>
	/// Shrinks as Screen.height grows: 0.04 when the screen is Const.ScreenHeight tall, and 0.02
	/// when it is twice that.
	/// </summary>
	private float moveSensitivity = 0.04f * Const.ScreenHeight / Screen.height;

	private bool scrollLock;

	[SerializeField]
	private Vector3 defaultGamePosition;

	[SerializeField]
	private Vector3 defaultMenuPosition = new Vector3(0f, 0f, 25.1f);

	private float defalutGameCameraNear = 2f;

	private float defalutMenuCameraNear = 1f;

	private bool autoRotateEnabled;

	private Vector3 autoRotateTargetPosition;

	private float autoRotateTargetZoom;

	/// <summary>
	/// Starts true, so the loading spin begins with the first Update after Init and runs until it
	/// reaches rotationDuration or StopRotation is called.
	/// </summary>
	private bool isRotatedAtLoading = true;

	private float currentRotationDuration;

	private float rotationDuration = 720f;

	private float rotationSpeed = 1.6f;

	private float autoRotateSpeed = 0.1f;

	public static float DefaultMenuFoV = 60f;
}
