/*
 * Collapses a brick wall once by turning its child rigidbodies over to physics. In the Main scene
 * this happens when ThePlayer02 enters the trigger, and in the Dungeon scene when ThePlayer
 * collides with it, with fallOnce blocking any repeat.
 */
using UnityEngine;
using System.Collections;

public class BrickWall : MonoBehaviour {

	public AudioClip[] bricksFallSound;
	public AudioClip[] brickScrapeSound;
	public bool bricksFall;
	public bool fallOnce;
	public bool playingSound;
	protected float soundTimer;

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "Main")
		{
			GetComponent<AudioSource>().clip = bricksFallSound[0];
		}
		if (Application.loadedLevelName == "Dungeon")
		{
			// Integer Random.Range picks an index from 1 to Length minus 1, which leaves clip 0
			// for the Main scene.
			GetComponent<AudioSource>().clip = bricksFallSound[Random.Range(1,bricksFallSound.Length)];
		}
	}

	// Update is called once per frame
	void Update () {
		if (playingSound)
		{
			soundTimer += 0.1f * Time.deltaTime;
			// At 0.1 per second, the flag clears about one second after it is set.
			if (soundTimer >= 0.1f)
			{
				playingSound = false;
				soundTimer = 0;
			}
		}
	}

	public void brickTrigger ()
	{
		StartCoroutine(brickWallFallDown());
	}

	IEnumerator brickWallFallDown ()
	{
		// Integer arguments give a delay of 2 or 3 seconds.
		yield return new WaitForSeconds(Random.Range(2,4));
		bricksFall = true;
	}


	void OnTriggerEnter (Collider other)
	{	
		if (other.transform.name == "ThePlayer02" && Application.loadedLevelName == "Main" && !fallOnce)
		{
			GetComponent<AudioSource>().Play();

			foreach (Transform child in transform)
			{
				// Each child must have a Rigidbody, since dropping kinematic and enabling gravity
				// is what makes the bricks fall.
				child.GetComponent<Rigidbody>().isKinematic = false;
				child.GetComponent<Rigidbody>().useGravity = true;
			}
			fallOnce = true;
		}
	}
	void OnCollisionEnter(Collision other)
	{
		Debug.Log(other.transform.name);
		// The log above prints every collider's name, but only the player in the Dungeon scene
		// triggers the fall.
		if (other.transform.name == "ThePlayer" && Application.loadedLevelName == "Dungeon" && !fallOnce)
		{
			GetComponent<AudioSource>().Play();

			foreach (Transform child in transform)
			{
				child.GetComponent<Rigidbody>().isKinematic = false;
				child.GetComponent<Rigidbody>().useGravity = true;
			}
			fallOnce = true;
		}
	}
}
