using UnityEngine;


public class ShowInTimePause : MonoBehaviour
{
	static Vector3 _showDirection = Vector3.zero;

	 void MoveItemTo(GameObject _showObject, Vector3 _shwPiont, float _showTime)
	{
		_showObject.transform.Translate(_showDirection * Time.realtimeSinceStartup * _showTime);
	}

	void Update()
	{
		
	}
}
