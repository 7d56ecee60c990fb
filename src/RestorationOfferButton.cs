using UnityEngine;

/// <summary>
/// Placeholder behaviour with no logic.
/// </summary>
public class RestorationOfferButton : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
