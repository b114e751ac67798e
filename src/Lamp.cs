/*
 * Toggles the light on the sibling named lamp and tracks lit lamps in lampCount on the player's
 * Interactions component. In level 2, the switch turns into a one-time shock scare, recorded in
 * PlayerPrefs under LampScare01 so it does not repeat.
 */
using UnityEngine;
public class Lamp : MonoBehaviour {
	public AudioClip onSound;
	public AudioClip offSound;
	public AudioClip shockSound;
	public bool on;
	protected bool shocked;
	protected bool shockFinished;
	void Start() {
	
	}
	public void lampSwitch() {
		// The scare arms only when no lamp is counted as lit, on level 2, and before it has ever
		// run; while armed, the toggle below is skipped.
		if (Camera.main.transform.parent.GetComponent<Interactions>().lampCount == 0 && PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("LampScare01") == 0 && !shockFinished) {
			shocked = true;
		}

		if (!shocked) {
			if (transform.parent.FindChild("lamp").GetComponent<Light>().enabled) {
				AudioSource.PlayClipAtPoint(offSound, transform.position);
				// After the shock, switching plays only the sound for the light's current state;
				// the light and lampCount stay as they are.
				if (!shockFinished) {
					Camera.main.transform.parent.GetComponent<Interactions>().lampCount--;
				}
			} else {
				AudioSource.PlayClipAtPoint(onSound, transform.position);
				if (!shockFinished) {
					Camera.main.transform.parent.GetComponent<Interactions>().lampCount++;
				}
			}
			if (!shockFinished) {
				transform.parent.FindChild("lamp").GetComponent<Light>().enabled = !transform.parent.FindChild("lamp").GetComponent<Light>().enabled;
			}
		}

		// Fires only if this lamp's light is off; an armed switch on a lit lamp does nothing.
		if (shocked && !shockFinished && !transform.parent.FindChild("lamp").GetComponent<Light>().enabled) {
			AudioSource.PlayClipAtPoint(shockSound, transform.position);
			Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
			Camera.main.GetComponent<Shake>().shake = 0.2f;
			CameraFade2.StartAlphaFade(Color.white, true, 0.5f, 0);
			transform.parent.FindChild("lamp").GetComponent<ParticleSystem>().Play();
			HeartRate.heartShock = true;
			Camera.main.transform.parent.GetComponent<Interactions>().lampCount = 0;
			shocked = false;
			shockFinished = true;
			PlayerPrefs.SetInt("LampScare01", 1);
		}
	}
}
