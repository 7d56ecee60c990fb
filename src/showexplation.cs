using UnityEngine;

/// <summary>
/// Both Start and Update are empty, so attaching this adds no behaviour.
/// </summary>
public class showexplation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
