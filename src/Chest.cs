/*
 * Drives a chest's sounds and scare effects through public methods that other code triggers; most
 * of them play a one-shot clip at the chest's position and shake the main camera. Scare methods
 * may also fade the screen, set the static heart-shock flag, or damage the Health found above the
 * main camera. The public flags hold chest state that this class does not read; mimicOption picks
 * which mimic branch runs on unlock and open.
 */
using UnityEngine;

public class Chest : MonoBehaviour 
{
	public bool open;										//If true, chest is open
	public bool unlocked;									//If true, chest is unlocked
	public bool mimic;										//If true, chest is a mimic
	public int mimicOption;									//Which mimic will be played
	public bool playOnce;									//One time play
	public bool chestShocked;								//Chest is shocked
	public bool artifactChest;								//Is artifact chest?
	public AudioClip unlockChestSound;						//Set music file
	public AudioClip openChestSound;						//Set music file
	public AudioClip chestScareSound;						//Set music file
	public AudioClip chestScareSound2;						//Set music file
	public AudioClip chestScareSound3;						//Set music file
	public AudioClip chestScareSound4;						//Set music file
	public AudioClip chestScareSound5;						//Set music file
	public AudioClip chestScareSound6;						//Set music file
	public AudioClip chestSpawnSound;						//Set music file
	public float lockCounter;								//Lock counter, set to a random whole number from 1 up to but not including 3
	protected int hitDamage = 90;							//Hit damage
	
	void Awake () 
	{			
		// The int overload excludes its upper bound, so this stores 1f or 2f.
		lockCounter = Random.Range(1,3);
		// Both dial children must exist, or FindChild returns null and this line throws.
		transform.FindChild("Dial01").gameObject.SetActive(false);
		transform.FindChild("Dial02").gameObject.SetActive(false);		
	}
	
	public void ChestUnlocked()
	{
		AudioSource.PlayClipAtPoint(unlockChestSound, transform.position);

		// Only mimic option 2 has the knocking loop, so only it needs the knocking source and its
		// Echo child stopped on unlock.
		if (mimic && mimicOption == 2)
		{
			transform.FindChild("Knocking").GetComponent<AudioSource>().Stop();
			transform.FindChild("Knocking").transform.FindChild("Echo").GetComponent<AudioSource>().Stop();
		}
	}
	
	public void ChestOpen()
	{
		// Switching the collider off first means physics queries and collisions no longer hit the
		// opened chest.
		GetComponent<Collider>().enabled = false;

		AudioSource.PlayClipAtPoint(openChestSound, transform.position);

		// PlayerPrefs returns 0 for a missing "Level" key, so this scare plays only once a level
		// of 4 or more has been saved.
		if (mimic && mimicOption == 0 && PlayerPrefs.GetInt("Level") >= 4)
			AudioSource.PlayClipAtPoint(chestScareSound2, transform.position);

		if (mimic && mimicOption == 4)
			transform.FindChild("SpikeChest").gameObject.SetActive(false);

		// Looks up the artifact by scene name and lights its mesh's point light.
		if(artifactChest)
			GameObject.Find("Artifact Item").transform.FindChild("Mesh").FindChild("Point light").GetComponent<Light>().enabled = true;
	}
	
	public void ChestScareShock()
	{	
		AudioSource.PlayClipAtPoint(chestScareSound4, transform.position);
	}

	public void ChestScare()
	{	
		AudioSource.PlayClipAtPoint(chestScareSound, transform.position);
		// The same Shake fields are set in several methods: 0.04 and 0.2 for the lighter scares,
		// 0.08 and 0.5 for the harder hits.
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0f);
		HeartRate.heartShock = true;
		// An Animator speed of 1 plays the hidden girl's animation at its normal rate.
		transform.FindChild("Girl Scare").transform.FindChild("Girl").GetComponent<Animator>().speed = 1f;
	}

	public void ChestShock()
	{	
		AudioSource.PlayClipAtPoint(chestScareSound4, transform.position);
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0f);
		HeartRate.heartShock = true;
	}

	public void GirlHide()
	{
		AudioSource.PlayClipAtPoint(chestScareSound3, transform.position);
		// GetComponentInParent checks the camera's own object and then its ancestors for Health;
		// the damage is hitDamage, 90.
		Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
	}

	public void GirlShockHide()
	{
		AudioSource.PlayClipAtPoint(chestScareSound5, transform.position);
		Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
	}

	public void SpawnGhostChest()
	{
		AudioSource.PlayClipAtPoint(chestSpawnSound, transform.position);
		// Spawns a ghost and appends two lines to the Game Manager's found-notes list.
		GameObject.Find("Spawner").GetComponent<Spawner>().SpawnGhost();
		GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("WHAT HAVE I RELEASED?!");
		GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I NEED TO GET OUT OF HERE!");
	}

	public void ShockHideChest()
	{	
		CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0f);
		AudioSource.PlayClipAtPoint(chestScareSound5, transform.position);
		GetComponent<ParticleSystem>().Play();
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
		GetComponent<Collider>().enabled = false;

		// Only direct children are visited; every one except Dust is hidden, so the dust stays
		// visible while the chest vanishes.
		foreach(Transform child in transform)
		{
			if(child.name != "Dust")
				child.gameObject.SetActive(false);
		}
	}

	public void SpikeChest()
	{	
		AudioSource.PlayClipAtPoint(chestScareSound6, transform.position);
		// Spikes deal a fixed 10 damage rather than hitDamage.
		Camera.main.transform.GetComponentInParent<Health>().Attack(10);
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
		GetComponent<Animation>().Play("chest-spike");
	}
}
