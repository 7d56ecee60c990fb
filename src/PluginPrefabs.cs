/*
 * Keeps this object alive across scene loads once Start runs.
 */
using UnityEngine;

public class PluginPrefabs : MonoBehaviour
{
	private void Start()
	{
		Object.DontDestroyOnLoad(this);
	}

	private void OnDisable()
	{
	}
}
