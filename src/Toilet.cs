using UnityEngine;

public class Toilet : MonoBehaviour {

	/// <summary>
	/// Clicked in Interactions: flushes, unless a flush is already playing.
	/// </summary>
	public void toiletSwitch () {
		if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
	}
}
