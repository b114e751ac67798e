using UnityEngine;
using System.Collections;

/// <summary>
/// The light on the main camera's child "Flash". Monsters react while its intensity is above 3
/// (skeletons are blinded, the ghost shows) or above 2 (Mary shows); it is dark otherwise.
/// </summary>
public class CameraFlash : MonoBehaviour {

	/// <summary>
	/// RandomScare's flash scare: about 3 s of flashes at random moments, then dark.
	/// </summary>
	public void startRandomFlashes () {
		StartCoroutine(RandomFlashes());
	}

	/// <summary>
	/// The lighter's spark (Candle reads C): one brief flash.
	/// </summary>
	public void spark () {
		StartCoroutine(Flash(0.1f));
	}

	IEnumerator RandomFlashes () {
		for (float t = 0; t < 3.0f; ) {
			float on = Random.Range(0.05f, 0.2f), off = Random.Range(0.1f, 0.5f);
			yield return StartCoroutine(Flash(on));
			yield return new WaitForSeconds(off);
			t += on + off;
		}
	}

	IEnumerator Flash (float length) {
		GetComponent<Light>().intensity = 8;
		yield return new WaitForSeconds(length);
		GetComponent<Light>().intensity = 0;
	}
}
