/*
 * The first collider of any kind to enter this trigger switches the main camera to a skybox with a
 * 2000 far clip plane, hides the Level and Outside objects, and sets MusicControl's static flags
 * so music goes down.
 */
using UnityEngine;

public class StationExitTrigger : MonoBehaviour {

	protected bool triggerOnce = false;

	void OnTriggerEnter (Collider hit){
		
		if (!triggerOnce){
			Camera.main.clearFlags = CameraClearFlags.Skybox;
			Camera.main.farClipPlane = 2000f;
			GameObject.Find ("Level").SetActive (false);
			GameObject.Find ("Outside").SetActive (false);
			MusicControl.musicDown = true;
			MusicControl.musicUp = false;
			// Set last, so later entries change nothing.
			triggerOnce = true;
		}
	}
}
