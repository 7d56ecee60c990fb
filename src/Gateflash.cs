/*
 * Flashes a gate's shadow on and off with a light enabled for about five seconds once other code
 * sets the static isstart flag. Update accumulates frame time in two timers: overtime ends the
 * effect after five seconds, and starttime toggles the shadow mode every half second.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Gateflash : MonoBehaviour {
	
	public static bool isstart = false;
	public float starttime;
	public float overtime;
	public MeshRenderer Gate;
	public Light light;

	void Start () {
	
	}

	void Update () {
		// A positive overtime keeps the effect running until its five-second end, even if isstart
		// is cleared partway through.
		if(isstart || overtime > 0)
		{
			light.enabled = true;
			overtime += Time.deltaTime;
			if(overtime>5)
				{
				overtime=0;
				isstart=false;
				light.enabled = false;
				Gate.shadowCastingMode = ShadowCastingMode.Off;
				return;
				}
			
			starttime += Time.deltaTime;
			// With a 0.5 second period, the mode toggles about ten times over five seconds.
			// Resetting to zero drops any overshoot past 0.5.
			if(starttime>=0.5f)
				{
				starttime = 0;
				showorhidden();
				}
			}
	}
	public void showorhidden(){
		if(Gate.shadowCastingMode != ShadowCastingMode.Off)
			Gate.shadowCastingMode = ShadowCastingMode.Off;
		else
			Gate.shadowCastingMode = ShadowCastingMode.ShadowsOnly;
	}
}
