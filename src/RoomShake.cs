/*
 * Starts one looping ambient event at Start, chosen by scene name and saved Level: steps or an
 * earthquake in Dungeon, a faster earthquake in Main and a train in End. Each loop waits a random
 * time, plays a clip at this object's position and fires its ParticleSystem in timed bursts. Some
 * loops also set the shake value of the main camera's Shake component. Loops keep running while
 * the object stays active.
 */
using UnityEngine;
using System.Collections;

public class RoomShake : MonoBehaviour 
{
	public AudioClip giantSteps;
	public AudioClip fastSteps;
	/// <summary>
	/// The Level 4 loop picks one of these at random in each cycle.
	/// </summary>
	public AudioClip[] childSteps;
	public AudioClip earthquake;
	public AudioClip train;

	void Start()
	{
		// In Dungeon, Levels 1 and 2 share the giant steps loop, and a Level outside 1 to 5 starts
		// nothing.
		if(Application.loadedLevelName == "Dungeon")
		{
			if(PlayerPrefs.GetInt("Level") == 1)
			{
				StartCoroutine(startGiantSteps());
			}

			if(PlayerPrefs.GetInt("Level") == 2)
			{
				StartCoroutine(startGiantSteps());
			}
		
			if(PlayerPrefs.GetInt("Level") == 3)
			{
				StartCoroutine(startFastSteps());
			}

			if(PlayerPrefs.GetInt("Level") == 4)
			{
				StartCoroutine(startChildSteps());
			}

			if(PlayerPrefs.GetInt("Level") == 5)
			{
				StartCoroutine(startEarthquake());
			}
		}

		// Outside Dungeon, only Main at Level 7 and End at Level 8 start a loop.
		if(Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 7)
		{
			StartCoroutine(startEarthquakeInstant());
		}

		if(Application.loadedLevelName == "End" && PlayerPrefs.GetInt("Level") == 8)
		{
			StartCoroutine(startTrain());
		}
	}

	/// <summary>
	/// Each cycle waits 240 to 360 s, plays the clip, then fires three bursts with shake 0.2 at 0,
	/// 2.3 and 4.2 s. It then waits 520 to 580 s, so cycles start about 764 to 944 s apart.
	/// </summary>
	IEnumerator startGiantSteps() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(240f, 360f));

			// PlayClipAtPoint uses a temporary source, so the sound stays where this object was.
			AudioSource.PlayClipAtPoint(giantSteps, transform.position);

			transform.GetComponent<ParticleSystem>().Play();
			// This needs a camera tagged MainCamera that carries Shake; if either is missing, this
			// line throws and the coroutine stops.
			Camera.main.GetComponent<Shake>().shake = 0.2f; 

			yield return new WaitForSeconds(2.3f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f; 

			yield return new WaitForSeconds(1.9f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;
			
			yield return new WaitForSeconds(Random.Range(520f, 580f));
		}
	}

	/// <summary>
	/// Plays the clip, then 28 bursts over about 14.1 s, with gaps shrinking from 0.7 to 0.5 to
	/// 0.35 s. Shake begins at the 14th burst at 8.1 s, rises from 0.1 to 0.2, and falls back to
	/// 0.1, and the last two bursts have none.
	/// </summary>
	IEnumerator startFastSteps() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(240f, 360f));

			AudioSource.PlayClipAtPoint(fastSteps, transform.position);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.7f);

			transform.GetComponent<ParticleSystem>().Play();

			// The gaps tighten to 0.5 s after the ninth burst, which falls at 5.6 s.
			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();

			// Shake first appears here, at the lighter 0.1.
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.5f);

			transform.GetComponent<ParticleSystem>().Play();
			// Peak shake of 0.2 lasts six bursts, from 10.6 s to 12.35 s.
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			// Shake eases back to 0.1 for two bursts before the final two bursts, which have none.
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.1f;

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.35f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(0.35f);

			yield return new WaitForSeconds(Random.Range(520f, 580f));
		}
	}

	/// <summary>
	/// Plays a random childSteps clip with bursts at 0, 2 and 3 s and no shake. The trailing wait
	/// adds to the next cycle's own 240 to 360 s wait, so cycles start about 483 to 723 s apart.
	/// </summary>
	IEnumerator startChildSteps() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(240f, 360f));

			// childSteps needs at least one clip; if it is empty, the index 0 is out of range and
			// the loop ends.
			AudioSource.PlayClipAtPoint(childSteps[Random.Range(0, childSteps.Length)], transform.position);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(2f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();

			yield return new WaitForSeconds(Random.Range(240f, 360f));
		}
	}

	/// <summary>
	/// Waits 60 to 120 s, plays the clip, then fires nine bursts one second apart. The first eight
	/// set shake to 10.2 and the ninth drops it to 0.2.
	/// </summary>
	IEnumerator startEarthquake() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(60f, 120f));

			AudioSource.PlayClipAtPoint(earthquake, transform.position);

			// The bursts run from 2 s to 10 s after the clip starts.
			yield return new WaitForSeconds(2f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f; 
			
			yield return new WaitForSeconds(Random.Range(240f, 360f));
		}
	}

	/// <summary>
	/// Runs the same nine-burst sequence as startEarthquake, but cycles start about 40 to 55 s
	/// apart: 20 to 30 s of waiting, 10 s of sequence, then 10 to 15 s more.
	/// </summary>
	IEnumerator startEarthquakeInstant() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(20f, 30f));

			AudioSource.PlayClipAtPoint(earthquake, transform.position);

			yield return new WaitForSeconds(2f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 10.2f; 

			yield return new WaitForSeconds(1f);

			transform.GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shake = 0.2f; 
			
			yield return new WaitForSeconds(Random.Range(10f, 15f));
		}
	}

	/// <summary>
	/// Fires one burst 4 s after the train clip, with no shake, so trains come about 144 to 214 s
	/// apart.
	/// </summary>
	IEnumerator startTrain() 
	{
		while (true)
		{   
			yield return new WaitForSeconds(Random.Range(20f, 30f));

			AudioSource.PlayClipAtPoint(train, transform.position);

			yield return new WaitForSeconds(4f);

			transform.GetComponent<ParticleSystem>().Play();
			
			yield return new WaitForSeconds(Random.Range(120f, 180f));
		}
	}
}
