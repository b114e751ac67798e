/*
 * On levels 6 and 7 only, an endless coroutine waits 60 to 180 seconds, then plays one clip drawn
 * at random from allSounds and fires the particles. Drawn clips move to playedSounds, and once
 * allSounds is empty the lists swap back, so each clip plays once per cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodDrips : MonoBehaviour {

	public List <AudioClip> allSounds;
	public List <AudioClip> playedSounds;
	protected int selectedSound;
	protected int intSound;


	void Start () {
		if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
		{
			StartCoroutine(BloodFall());
		}
	}

	IEnumerator BloodFall () {

		while (true)
		{
			yield return new WaitForSeconds(Random.Range(60f,180f));

			if(allSounds.Count > 0)
			{
				selectedSound = Random.Range(0,allSounds.Count);
				playedSounds.Add(allSounds[selectedSound]);
				allSounds.RemoveAt(selectedSound);
				AudioSource.PlayClipAtPoint(playedSounds[intSound], transform.position);
				intSound ++;
				transform.GetComponent<ParticleSystem>().Play();
			}
						
			if (allSounds.Count == 0)
			{
				intSound = 0;
				allSounds = new List<AudioClip>(playedSounds);
				playedSounds.Clear();
			}
		}
	}
}
