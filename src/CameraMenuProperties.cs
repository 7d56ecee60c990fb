/*
 * Retries until OrbitRotator.Instance exists, then sets this object's camera field of view to
 * m_FieldOfView.
 */
using System.Collections;
using UnityEngine;

public class CameraMenuProperties : MonoBehaviour
{
	private void Awake()
	{
		base.StartCoroutine(this.OrbitCheck());
	}

	private IEnumerator OrbitCheck()
	{
		yield return new WaitForSeconds(this.m_CheckDelay);
		if (OrbitRotator.Instance != null)
		{
			Camera theCamera = base.gameObject.GetComponent<Camera>();
			theCamera.fieldOfView = this.m_FieldOfView;
		}
		else
		{
			// Each retry doubles the wait: 0.1, 0.2, then 0.4 seconds and so on.
			this.m_CheckDelay *= 2f;
			base.StartCoroutine(this.OrbitCheck());
		}
		yield break;
	}

	[SerializeField]
	private float m_FieldOfView = CameraGame.DefaultMenuFoV;

	private float m_CheckDelay = 0.1f;
}
