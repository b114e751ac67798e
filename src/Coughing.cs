/*
 * Plays cough clips at random intervals, drawing each clip without repeats until every clip has
 * played and then refilling the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coughing : MonoBehaviour 
{
	public List<AudioClip> allSounds;
	public List<AudioClip> playedSounds;
	protected int selectedSound;
	protected int intSound;

	void Start () 
	{
		// && binds tighter than ||, so this means Main at level 7, or Dungeon at level 4 or 5.
		if(Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 7 || Application.loadedLevelName == "Dungeon" && 
		    (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5))
		{
			StartCoroutine(StartCoughing());
		}
	}

	IEnumerator StartCoughing()
	{
		while(!Camera.main.transform.GetComponentInParent<Health>().dead)
		{
			yield return new WaitForSeconds(Random.Range(20f,60f));
			
			if(allSounds.Count > 0)
			{
				selectedSound = Random.Range(0,allSounds.Count);
				playedSounds.Add(allSounds[selectedSound]);
				allSounds.RemoveAt(selectedSound);
				// intSound counts picks since the last refill, so it indexes the clip just added.
				AudioSource.PlayClipAtPoint(playedSounds[intSound], transform.position);
				intSound++;
			}
			
			// With an empty pool from the start this copies an empty list, and nothing ever plays.
			if(allSounds.Count == 0)
			{
				intSound = 0;
				allSounds = new List<AudioClip>(playedSounds);
				playedSounds.Clear();
			}		
		}	
	}
}
