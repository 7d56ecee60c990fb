/*
 * A component with a shared zero direction and a helper that moves an object along it.
 */
using UnityEngine;


public class ShowInTimePause : MonoBehaviour
{
	static Vector3 _showDirection = Vector3.zero;

	 void MoveItemTo(GameObject showObject, Vector3 showPoint, float showTime)
	{
		showObject.transform.Translate(_showDirection * Time.realtimeSinceStartup * showTime);
	}

	void Update()
	{
		
	}
}
