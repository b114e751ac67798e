/*
 * sinkSwitch pauses or plays the AudioSource, and stops or plays the Water particles under
 * simple_sin_002 with it, based on whether the audio is playing.
 */
using UnityEngine;

public class Sink : MonoBehaviour {

	public bool on;
	
	void Start () {
	
		on = transform.GetComponent<AudioSource>().isPlaying;
	
	}
	
	public void sinkSwitch () {
	
		if(transform.GetComponent<AudioSource>().isPlaying)
		{
			transform.GetComponent<AudioSource>().Pause();
			transform.FindChild("simple_sin_002").FindChild("Water").GetComponent<ParticleSystem>().Stop();
		}
		else
		{
			transform.GetComponent<AudioSource>().Play();
			transform.FindChild("simple_sin_002").FindChild("Water").GetComponent<ParticleSystem>().Play();
		}
	}
}
