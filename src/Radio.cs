using UnityEngine;

public class Radio : MonoBehaviour {

	/// <summary>
	/// Clicked in Interactions: plays the radio's sound, or stops it if it is playing.
	/// </summary>
	public void radioSwitch () {
		if (GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Stop();
		else GetComponent<AudioSource>().Play();
	}
}
