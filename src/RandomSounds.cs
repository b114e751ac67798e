/*
 * Unless the saved Level is 100, plays a random clip from allSounds about every timerTrigger
 * seconds, first moving this object beside the main camera. Each clip played moves to
 * playedSounds, so no clip repeats until allSounds empties and is refilled from that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomSounds : MonoBehaviour 
{
	public List<AudioClip> allSounds;
	public List<AudioClip> playedSounds;

	protected int selectedSound;
	protected int intSound;
	public float timerTrigger;

	void Start()
	{
		if(PlayerPrefs.GetInt("Level") != 100)
		{
			StartCoroutine(RandomSoundLoop());
		}
	}

	IEnumerator RandomSoundLoop() 
	{
		while (true)
		{   
			// For example, a timerTrigger of 120 gives a wait of 90 to 150 seconds.
			yield return new WaitForSeconds(Random.Range(timerTrigger - 30f, timerTrigger + 30f));

			if (allSounds.Count > 0) 
			{
				selectedSound = Random.Range (0, allSounds.Count);

				playedSounds.Add (allSounds [selectedSound]);

				allSounds.RemoveAt (selectedSound);

				transform.position = new Vector3 (Camera.main.transform.position.x - Random.Range (-10, 10), Camera.main.transform.position.y, Camera.main.transform.position.z);

				// With playedSounds empty at the start, intSound equals the index of the clip just
				// added.
				transform.GetComponent<AudioSource> ().PlayOneShot (playedSounds [intSound]);

				intSound += 1;
			}

			if (allSounds.Count == 0) 
			{
				intSound = 0;

				allSounds = new List<AudioClip> (playedSounds);

				playedSounds.Clear ();
			}
		}
	}
}
