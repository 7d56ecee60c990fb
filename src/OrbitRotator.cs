/*
 * Turns this object about its local Y axis so a configured planet angle faces the view, driven by
 * horizontal mouse or touch swipes while the planet menu is active. Update turns swipe input into
 * a speed, lets it decay once input stops, then eases toward the nearest configured angle from
 * FindClosestInterpolateAngle. ShowPlanet snaps at once, UsePlanet starts easing toward a chosen
 * planet, and the entry tracked along the way is what UseCurrentPlanet hands to the missions menu.
 */
using System;
using System.Linq;
using UnityEngine;

public class OrbitRotator : MonoBehaviour
{
	/// <summary>
	/// Pairs a planet with the Y angle, in degrees, that brings it into view.
	/// </summary>
	[Serializable]
	private class OrbitEntry
	{
		public float Angle;

		public PlanetType PlanetType;
	}

	public static OrbitRotator Instance;

	[SerializeField]
	private float m_SpeedMultiplyer = 100f;

	[SerializeField]
	private float m_RotationSpeed = -4f;

	[SerializeField]
	private float m_SpeedDecay = 0.9f;

	/// <summary>
	/// Once the decaying speed falls below this, snapping to the nearest planet begins.
	/// </summary>
	[SerializeField]
	private float m_InterpolationBorderSpeed = 0.3f;

	[SerializeField]
	private float m_InterpolationSpeed = 0.1f;

	[SerializeField]
	private float m_InterpolationEasing = 1f;

	/// <summary>
	/// Gathered movement must exceed this before a mouse drag counts as a swipe, so small jitters
	/// do not spin the orbit.
	/// </summary>
	[SerializeField]
	private float m_MouseIgnoreDelta = 1f;

	[SerializeField]
	private float m_FingerIgnoreDelta = 1f;

	[SerializeField]
	private OrbitEntry[] m_RotateGradations;

	/// <summary>
	/// Only x is used; it is scaled by m_RotationSpeed and added to the Y angle every frame.
	/// </summary>
	[SerializeField]
	private Vector2 m_CurrentSpeed;

	private Transform m_Transform;

	private OrbitEntry m_CurrentPlanetEntry;

	private bool m_Interpolating = true;

	/// <summary>
	/// Ramps from 0 to 1 over m_InterpolationEasing seconds so snapping starts gently.
	/// </summary>
	private float m_InterpolationEasingMultiplier;

	private float m_CurrentInterpolatingAngle;

	private float m_MouseStartDelta;

	private float m_FingerStartDelta;

	private bool m_FingerMoveStarted;

	private bool m_MouseMoveStarted;

	private void Awake()
	{
		Instance = this;
		m_Transform = base.gameObject.transform;
		OrbitEntry interpolationOrbitEntry;
		// Only the target angle from this search survives; the entry is overwritten below.
		m_CurrentInterpolatingAngle = FindClosestInterpolateAngle(m_Transform.localEulerAngles.y, out interpolationOrbitEntry);
		m_CurrentPlanetEntry = interpolationOrbitEntry;
		m_Interpolating = false;
		m_InterpolationEasingMultiplier = 0f;
		OrbitEntry planetEntry = m_RotateGradations.FirstOrDefault((OrbitEntry x) => x.PlanetType == GamePlay.LastVisitedPlanet);
		// An unmatched planet falls back to Planet1Green at angle 0, so m_CurrentPlanetEntry is
		// never null after Awake.
		if (planetEntry == null)
		{
			OrbitEntry fallbackEntry = new OrbitEntry();
			fallbackEntry.PlanetType = PlanetType.Planet1Green;
			fallbackEntry.Angle = 0f;
			planetEntry = fallbackEntry;
		}
		m_CurrentPlanetEntry = planetEntry;
		Vector3 eulerAngles = Vector3.zero;
		eulerAngles.y = planetEntry.Angle;
		m_Transform.localEulerAngles = eulerAngles;
	}

	public void ShowPlanet(PlanetType planetType)
	{
		OrbitEntry planetEntry = m_RotateGradations.FirstOrDefault((OrbitEntry x) => x.PlanetType == planetType);
		if (planetEntry == null)
		{
			OrbitEntry fallbackEntry = new OrbitEntry();
			fallbackEntry.PlanetType = PlanetType.Planet1Green;
			fallbackEntry.Angle = 0f;
			planetEntry = fallbackEntry;
		}
		m_CurrentPlanetEntry = planetEntry;
		m_CurrentInterpolatingAngle = m_CurrentPlanetEntry.Angle;
		m_Interpolating = false;
		m_InterpolationEasingMultiplier = 0f;
		Vector3 eulerAngles = Vector3.zero;
		eulerAngles.y = planetEntry.Angle;
		m_Transform.localEulerAngles = eulerAngles;
	}

	private void Update()
	{
		// While a blocking menu is open, input, decay, easing and spin all pause.
		if (myGUI.IsAnyBlockingMenuActive)
		{
			return;
		}
		Vector2 swipeSpeed = Vector2.zero;
		bool swiped = false;
		if (myGUI.Initialized && myGUI.IsActiveMenu("MenuPlanets"))
		{
			switch (Application.platform)
			{
			default:
				if (Input.GetMouseButton(0))
				{
					float mouseDelta = Input.GetAxis("Mouse X") * Time.deltaTime * m_SpeedMultiplyer;
					// Dividing by screen width gives the same speed for the same fraction of
					// screen on any resolution.
					mouseDelta = mouseDelta / Screen.width * Const.ScreenWidthNormalized;
					m_MouseStartDelta += mouseDelta;
					// Once started, each frame's delta is the speed; before that, the gathered
					// total is released in one step when it crosses the dead zone.
					if (m_MouseMoveStarted)
					{
						swiped = true;
						swipeSpeed.x = mouseDelta;
						m_MouseStartDelta = 0f;
					}
					else if (Math.Abs(m_MouseStartDelta) > m_MouseIgnoreDelta)
					{
						swiped = true;
						swipeSpeed.x = m_MouseStartDelta;
						m_MouseMoveStarted = true;
						m_MouseStartDelta = 0f;
					}
				}
				break;
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
			{
				int touchCount = Input.touches.Length;
				if (touchCount <= 0)
				{
					break;
				}
				float fingerDelta = 0f;
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					float touchDelta = (touch.deltaPosition * Time.deltaTime * m_SpeedMultiplyer).x;
					touchDelta = touchDelta / Screen.width * Const.ScreenWidthNormalized;
					// Averages horizontal movement over all touches, so fingers moving together
					// count as one.
					fingerDelta += touchDelta / touchCount;
				}
				m_FingerStartDelta += fingerDelta;
				if (m_FingerMoveStarted)
				{
					swiped = true;
					swipeSpeed.x += fingerDelta * 6f;
					m_FingerStartDelta = 0f;
				}
				else if (Math.Abs(m_FingerStartDelta) > m_FingerIgnoreDelta)
				{
					swiped = true;
					swipeSpeed.x += m_FingerStartDelta;
					m_FingerMoveStarted = true;
					m_FingerStartDelta = 0f;
				}
				break;
			}
			}
		}
		// Swipes drive rotation only while the planet selection menu exists and the mission
		// selection menu does not; otherwise input is treated as released.
		if (swiped && (bool)MenuPlanetSelection.Instance && !MenuMissionSelection.Instance)
		{
			m_Interpolating = false;
			m_CurrentSpeed = swipeSpeed;
		}
		else
		{
			m_FingerMoveStarted = false;
			m_MouseMoveStarted = false;
			// With decay 0.9, a speed of 1 falls under the default 0.3 border after 12 frames.
			m_CurrentSpeed *= m_SpeedDecay;
			if (Mathf.Abs(m_CurrentSpeed.x) < m_InterpolationBorderSpeed)
			{
				float y = m_Transform.localEulerAngles.y;
				// The target is picked once per settle and stays fixed while easing; UsePlanet
				// presets it by setting m_Interpolating.
				if (!m_Interpolating)
				{
					OrbitEntry interpolationOrbitEntry;
					m_CurrentInterpolatingAngle = FindClosestInterpolateAngle(y, out interpolationOrbitEntry);
					m_CurrentPlanetEntry = interpolationOrbitEntry;
					m_Interpolating = true;
					m_InterpolationEasingMultiplier = 0f;
				}
				// Keeps the target within 180 degrees so easing takes the short way: y 10 and
				// target 350 give a gap of 340, so the target becomes -10.
				float angleGap = m_CurrentInterpolatingAngle - y;
				if (angleGap > 180f)
				{
					m_CurrentInterpolatingAngle -= 360f;
				}
				else if (angleGap < -180f)
				{
					m_CurrentInterpolatingAngle += 360f;
				}
				Vector3 localEulerAngles = m_Transform.localEulerAngles;
				m_InterpolationEasingMultiplier = Mathf.Clamp(m_InterpolationEasingMultiplier + Time.deltaTime / m_InterpolationEasing, 0f, 1f);
				// With speed 0.1 and a full multiplier, a 20 degree gap shrinks to 18 the next
				// frame.
				localEulerAngles.y = (1f - m_InterpolationEasingMultiplier * m_InterpolationSpeed) * y + m_InterpolationEasingMultiplier * m_InterpolationSpeed * m_CurrentInterpolatingAngle;
				m_Transform.localEulerAngles = localEulerAngles;
			}
		}
		// Applied after easing, so leftover speed still turns the orbit; with the default -4, a
		// positive swipe lowers the Y angle.
		Vector3 spunAngles = m_Transform.localEulerAngles;
		spunAngles.y += m_RotationSpeed * m_CurrentSpeed.x;
		m_Transform.localEulerAngles = spunAngles;
	}

	/// <summary>
	/// Raises any angle more than 180 below curAngle by 360, then keeps the nearest. curAngle 300
	/// with entries 20 and 250 gives 380 (distance 80) and 250 (distance 50), so 250 wins. Ties
	/// keep the earlier entry; an empty array returns curAngle and null.
	/// </summary>
	private float FindClosestInterpolateAngle(float curAngle, out OrbitEntry interpolationOrbitEntry)
	{
		float closestAngle = curAngle;
		interpolationOrbitEntry = null;
		float closestDistance = float.MaxValue;
		foreach (OrbitEntry orbitEntry in m_RotateGradations)
		{
			float angle = orbitEntry.Angle;
			if (curAngle - 180f > angle)
			{
				angle += 360f;
			}
			float distance = Mathf.Abs(curAngle - angle);
			if (!(distance >= closestDistance))
			{
				closestDistance = distance;
				closestAngle = angle;
				interpolationOrbitEntry = orbitEntry;
			}
		}
		return closestAngle;
	}

	public void UseCurrentPlanet()
	{
		if (m_CurrentPlanetEntry == null)
		{
			return;
		}
		myGUI.HideMenu("MenuPlanets");
		myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", m_CurrentPlanetEntry.PlanetType));
	}

	public void UsePlanet(PlanetType selectedPlanet)
	{
		if (!myGUI.IsActiveMenu("MenuPlanets"))
		{
			return;
		}
		// The already-centered planet opens its missions; another known planet starts easing
		// toward it, and an unknown one is ignored.
		if (m_CurrentPlanetEntry != null && m_CurrentPlanetEntry.PlanetType == selectedPlanet)
		{
			myGUI.HideMenu("MenuPlanets");
			myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", selectedPlanet));
			return;
		}
		OrbitEntry orbitEntry = m_RotateGradations.FirstOrDefault((OrbitEntry rotateGradation) => rotateGradation.PlanetType == selectedPlanet);
		if (orbitEntry != null)
		{
			float y = m_Transform.localEulerAngles.y;
			float angle = orbitEntry.Angle;
			if (y - 180f > angle)
			{
				angle += 360f;
			}
			m_CurrentInterpolatingAngle = angle;
			m_CurrentPlanetEntry = orbitEntry;
			m_Interpolating = true;
			m_InterpolationEasingMultiplier = 0f;
		}
	}
}
