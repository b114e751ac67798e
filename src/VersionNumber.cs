/*
 * Writes the version value, 1.0, to PlayerPrefs on Awake.
 */
using UnityEngine;

public class VersionNumber : MonoBehaviour{
	protected float version = 1.0f;

	void Awake(){
		PlayerPrefs.SetFloat ("Version", version);
	}
}
