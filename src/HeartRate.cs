using UnityEngine;
using System.Collections;

public class HeartRate : MonoBehaviour 
{
	public float heartVol;
	public float heartPitch;
	public static bool heartFast;
	public static bool heartShock;
	public AudioClip fastBreathingSound;
	protected float delayTimer;

	void Start () 
	{
		//all starting values for heartbeat noise
		heartVol = 0.0f;
		heartFast = false;
		heartShock = false;
		StartCoroutine (heartVolume());
	}

	// Update is called once per frame
	void Update () 
	{
		// delayTimer limits the breathing sound to once every 5 seconds however often heartShock
		// is raised.
		if (delayTimer > 0) 
		{
			delayTimer -= 1.0f * Time.deltaTime;
		}
		transform.GetComponent<AudioSource> ().pitch = heartPitch; //update pitch according to game state

		if (heartFast) 
		{
			//change values for whenever player runs
			heartPitch = 2.0f;
			heartVol = 1.0f;
		}

		// heartShock is a one-frame trigger; it is cleared here, so other scripts must set it
		// again for each shock.
		if (heartShock) 
		{
			//change values whenever there is a horror painting or zombie inside a room
			if (delayTimer <= 0) 
			{
				AudioSource.PlayClipAtPoint(fastBreathingSound, transform.position); //play sound
				delayTimer = 5.0f; //set timer back to 5 seconds
			}
			heartPitch = 1.5f;
			heartVol = 1.0f;
			heartShock = false;
		}

		// Decay applies at 2.0 or below, so after running (2.0) pitch drops 0.05 per second,
		// reaching 1.0 after about 20 s.
		if (heartPitch <= 2.0f) 
		{
			heartPitch -= 0.05f * Time.deltaTime; //change pitch decaying
		}

		if (heartPitch <= 1.0f) 
		{
			heartPitch = 1.0f; //reset pitch
		}

		// Exact float equality works because pitch is clamped to exactly 1.0 above.
		if (!heartShock && !heartFast && heartPitch == 1.0f && MusicControl.musicDown && Application.loadedLevelName != "End") 
		{
			if (!Camera.main.GetComponent<AudioSource>().isPlaying){
			Camera.main.GetComponent<AudioSource>().Play(); //resume the music if it is not playing
			}
			if (Camera.main.GetComponent<AudioSource>().volume <= 1.0f) 
			{
				// Fade-in at 0.005 per second takes about 200 s from silence; fade-out is ten
				// times faster.
				Camera.main.GetComponent<AudioSource>().volume += 0.005f * Time.deltaTime; //slowly fade the music back in
			}
		} 
		else 
		{
			if (Camera.main.GetComponent<AudioSource>().volume >= 0.0f) 
			{
				Camera.main.GetComponent<AudioSource>().volume -= 0.05f * Time.deltaTime; //fade the music out
			}
			if (Camera.main.GetComponent<AudioSource>().volume <= 0.0f) 
			{
				Camera.main.GetComponent<AudioSource>().Stop(); //Stop the music
				Camera.main.GetComponent<AudioSource>().volume = 0.0f;
			}
		}
	}

	IEnumerator heartVolume() 
	{
		// Heartbeat volume rises 0.005 per second from 0, so reaching 1.0 takes about 200 s;
		// heartVol set to 1.0 elsewhere ends the loop early.
		while (heartVol <= 1.0f) 
		{
			yield return new WaitForSeconds(1.0f); 
			transform.GetComponent<AudioSource>().volume = heartVol; //slowly raise the heartbeat volume
			heartVol += 0.005f;
		}
	}
}
