/*
 * On start, parents the object to the game camera, zeroes its local rotation and places it 25.1
 * units along the camera's local z.
 */
using UnityEngine;

public class SpaceScene : MonoBehaviour
{
	void Start ()
	{
		transform.parent = CameraGame.Get().transform;
		transform.localEulerAngles = Vector3.zero;
		transform.localPosition = new Vector3(0f, 0f, 25.1f);
	}

	void Update()
	{
	}
}
