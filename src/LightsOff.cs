/*
 * Runs a one-time lights-out scare when the player object enters this trigger. It enables blocking
 * colliders and the elevator door collider, plays a shock sound, turns off the camera's light, and
 * shakes and flashes the screen. It also flags a heart-rate shock, turns off every ceiling lamp
 * and saves a flag to PlayerPrefs.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class LightsOff : MonoBehaviour {
	public bool lightsOffTrigger;
	protected bool showOnce;
	public AudioClip lightsShock;

	void OnTriggerEnter(Collider other){
		// showOnce is never reset here, so the scare fires at most once per component instance.
		// lightsOffTrigger must be switched on, otherwise the trigger does nothing.
		if (other.transform.name == "ThePlayer02" && !showOnce && lightsOffTrigger) {
			showOnce = true;
			GameObject.Find ("LightsOff Blocker 01").transform.GetComponent<Collider>().enabled = true;
			GameObject.Find ("LightsOff Blocker 02").transform.GetComponent<Collider>().enabled = true;
			AudioSource.PlayClipAtPoint (lightsShock, transform.position);
			GameObject.Find ("Elevator Door").transform.GetComponent<Collider>().enabled = true;
			Camera.main.transform.FindChild ("Light").GetComponent<Light>().enabled = false;
			// camera shake and flash
			Camera.main.GetComponent<Shake> ().shakeAmount = 0.08f;
			Camera.main.GetComponent<Shake> ().shake = 0.2f;
			CameraFade2.StartAlphaFade (Color.white, true, 0.5f, 0);
			// heart rate
			HeartRate.heartShock = true;
			// light off
			foreach (Transform children in GameObject.Find("Lights").transform)
			{
				// Iterating a Transform visits only its direct children, so a lamp has to sit
				// directly under "Lights" and be named exactly "Ceiling Lamp" to be switched off.
				if (children.name == "Ceiling Lamp") {
					children.FindChild ("Pivot").FindChild ("Lamp").FindChild ("Point light").gameObject.SetActive (false);
					children.FindChild ("Pivot").FindChild ("Lamp").FindChild ("Spot light").gameObject.SetActive (false);
					children.FindChild ("Pivot").FindChild ("Lamp").FindChild ("$$$DUMMY.lamp").FindChild ("Line151").gameObject.SetActive (false);	
					children.FindChild ("Pivot").FindChild ("Lamp").GetComponent<AudioSource> ().Stop ();
				}
			}
			// The scare is stored as "Level3Scare" = 1 in PlayerPrefs, so the flag persists
			// between sessions.
			PlayerPrefs.SetInt("Level3Scare", 1);
		}
	}
}
