/*
 * Runs a one-time scare on level 6 when the Level6Scare preference is 1. The player object
 * entering the trigger sets off two shock clips, the parent's particles and audio, a rising blood
 * river and camera shake, and RiverOff then fades to black and loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class BloodRiver : MonoBehaviour {

	protected bool showOnce;
	public AudioClip bloodRiverShock;
	public AudioClip bloodRiverShock02;

	void OnTriggerEnter (Collider other) {
		if (other.transform.name == "ThePlayer02" && !showOnce && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1)
		{
			// Scare
			showOnce = true;
			AudioSource.PlayClipAtPoint(bloodRiverShock, transform.position);
			AudioSource.PlayClipAtPoint(bloodRiverShock02, transform.position);
			transform.parent.GetComponent<ParticleSystem>().Play();
			transform.parent.GetComponent<AudioSource>().Play();
			transform.parent.FindChild("Blood River Rise").GetComponent<Renderer>().enabled = true;
			transform.parent.FindChild("Blood River Rise").GetComponent<Animation>().Play();
			Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
			Camera.main.GetComponent<Shake>().shake = 10.2f;
			StartCoroutine(RiverOff());
		}
	}
	IEnumerator RiverOff ()
	{
		yield return new WaitForSeconds(8);
		// The fade callback mutes all audio through AudioListener.volume before the scene change
		// two seconds later.
		CameraFade2.StartAlphaFade( Color.black, false, 0.2f, 0, () => { AudioListener.volume = 0; PlayerPrefs.SetInt("Level6Scare", 1); });
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}
}
