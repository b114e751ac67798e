/*
 * Tracks the player's hit points, regenerates them and turns a fatal hit into a death sequence: it
 * stops audio, freezes movement and mouse look, resets the inventory, records death-time stats in
 * PlayerPrefs and finally sets dead. Other scripts call Attack or one of the trap-specific kill
 * methods. Each applies damage unless godMode is on and, on first reaching zero, runs its own
 * variant of that sequence. Update watches dead and, once AudioListener.volume is at or below
 * zero, picks the next scene from the current scene name and the saved "Level" value. OnGUI draws
 * a full-screen blood overlay that becomes more opaque as health falls.
 */
using UnityEngine;

public class Health : MonoBehaviour 
{
	public int health = 100;
	public bool godMode;
	/// <summary>
	/// Seconds left before regeneration resumes; a surviving hit in Attack sets it to 10 and Update
	/// counts it down.
	/// </summary>
	public float healthTimer;
	public int damage;
	public AudioClip[] painSounds;
	public AudioClip deathSound;
	public AudioClip[] deathShockSound;
	public AudioClip deathFallSound;
	public AudioClip deathBladeSound;
	public AudioClip deathPendulumSound;
	/// <summary>
	/// Hit cooldown: Attack only acts while this is below zero, and a surviving hit sets it to 1,
	/// so further Attack calls within about a second are ignored.
	/// </summary>
	protected float timer;
	public bool dead;
	public Texture blood;
	public GameObject heartRate;
	/// <summary>
	/// PingPong value between 0 and 1 that OnGUI uses as the overlay's red channel, so the tint
	/// pulses with a two-second period.
	/// </summary>
	protected float heartBeat;
	public GUIStyle healthStyle;
	protected int randomDoor;
	/// <summary>
	/// When true, a death in "Dungeon" skips the continue scene and falls through to the final
	/// branch in Update, which clears it again.
	/// </summary>
	public bool timerDeath;

	void Start()
	{
		// Looked up by name on every Start, replacing any Inspector value; the kill methods stop
		// this object's AudioSource.
		heartRate = GameObject.Find("Heartbeat");
		// Cleared on every Start, so god mode set in the Inspector does not carry into play.
		godMode = false;
	}

	void Update() 
	{
		heartBeat = Mathf.PingPong (Time.time, 1.0f); //for red blood coloring of screen 
		timer -= Time.deltaTime; //countdown of the sound of getting hit

		if (healthTimer > 0) 
		{
			healthTimer -= Time.deltaTime; //regeneration process
		}
		// Adds 1 point per frame, not per second, so at 60 fps health climbs from 50 back to 100
		// in under a second once healthTimer runs out; the health < 100 test is what caps it.
		if (health < 100 && !dead && healthTimer <= 0) 
		{
			health = health + 1; //regeneration process
		}
		// Reapplied on every frame while dead, so movement and look stay off even if something
		// re-enables them, and the blur effect stays on.
		if (dead) 
		{
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false; //deathstate (no movement, sounds and no head movement)
			Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
		}
		//minimizing all the sounds for a consistent volume when going to new levels/room
		if (dead && AudioListener.volume <= 0)
		{
			// Branch order matters. For example, a death in "Dungeon" with Level 3 and timerDeath
			// false sets "Continue Level" to 1 and loads build index 6. A "Dungeon" death with
			// Level 100 or 9 skips this branch and reaches the matching Level branch further down.
			if ((Application.loadedLevelName == "Dungeon" && PlayerPrefs.GetInt("Level") != 100
				&& PlayerPrefs.GetInt("Level") != 1 && PlayerPrefs.GetInt("Level") != 9 && !timerDeath) ||
				(Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 7))
			{
				PlayerPrefs.SetInt("Continue Level", 1);
				Application.LoadLevel(6); //directed to continue the game
			}
			else if (Application.loadedLevelName == "Continue") //process of randomized continue escape room
			{
				// The integer overload excludes its upper bound, so this is 0 or 1 with equal
				// chance.
				randomDoor = Random.Range(0, 2);

				if (randomDoor == 0)
				{
					PlayerPrefs.SetInt("Continue Level", 0);
					GameStats.TotalContinues();
					Application.LoadLevel(1); //continue to Level 1
				}
				else
				{
					PlayerPrefs.SetInt("inProgress", 0);
					PlayerPrefs.SetInt("EndGameStats", 1);
					Application.LoadLevel(0); //end game and show user stats
				}
			}
			else if (Application.loadedLevelName == "Limbo")
			{
				Application.LoadLevel(4); //load back into the game
			}
			else if (PlayerPrefs.GetInt("Level") == 100) //process if player dies in the final level
            {
                PlayerPrefs.SetInt("inProgress", 0);
                Application.LoadLevel(0);
            }
			else if (PlayerPrefs.GetInt("Level") == 9)
			{
				Application.LoadLevel(0); //load user stats screen
			}
			else
			{
				// Reached, for example, by a timed death in "Dungeon" or a death in any other
				// scene, and always returns to build index 1.
				PlayerPrefs.SetInt("Continue Level", 0); //reset normally
				if (timerDeath){timerDeath = false;}
				Application.LoadLevel(1);
			}
		}
	}
	
	/// <summary>
	/// The parameter hides the damage field, so the field is neither read nor changed here.
	/// </summary>
	public void Attack(int damage) 
	{
		if (timer < 0) //if timer is less than 0
		{	
			if (!godMode)
			{
				health -= damage;  //take damage
			}
			// With godMode on, health stays above zero, so the hurt flash, pain sound, shake and
			// timer resets still play on every hit.
			if (health > 0)
			{
				CameraFade2.StartAlphaFade(Color.red, true, 1.5f, 0);
				AudioSource.PlayClipAtPoint(painSounds[Random.Range(0,painSounds.Length)], transform.position);
				Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
				Camera.main.GetComponent<Shake>().shake = 0.5f;
				timer = 1.0f; //reset timer
				healthTimer = 10.0f; //reset health regeneration
			}
			// Fatal hits split on Interactions.onElevator. This branch plays the "player-death"
			// animation and uses longer fade values in "Limbo". Both branches set
			// MusicControl.volDown from the fade's completion callback.
			if (health <= 0 && !dead && !Camera.main.transform.GetComponentInParent<Interactions>().onElevator) 
			{
				if (Application.loadedLevelName != "Limbo")
				{
					CameraFade2.StartAlphaFade(Color.black, false, 5.0f, 2.0f, ()=>{MusicControl.volDown = true;});
				}
				else
				{
					CameraFade2.StartAlphaFade(Color.black, false, 10.0f, 5.0f, ()=>{MusicControl.volDown = true;});
				}
				MapCam.theMap = false;
				health = 0;
				AudioSource.PlayClipAtPoint(deathSound, transform.position); //death sound
				heartRate.GetComponent<AudioSource>().Stop();
				Camera.main.GetComponent<AudioSource>().Stop();
				Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
				Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
				Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
				Camera.main.transform.parent.GetComponent<Animation>().Play("player-death"); //player falls/arm grabs/neck twist animation
				Inventory.Reset();
				GameStats.TotalDeaths();
				// Stores a new record only when this death came at or before the stored time. The
				// "Continue" and "Limbo" scenes and Level 9 never count.
				if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
				    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
				{
					PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad); //changes quickest death time if player dies faster
				}
				// On Level 9 the stat tracks the longest survival instead, so a later death
				// replaces the stored time.
				if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
				{
					PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad); //changes longest time if player survives after
				}
				// Set last; the !dead checks then stop any further call from replaying the
				// sequence, and this also keeps the elevator branch below from running in the same
				// call.
				dead = true; //player death
			}

			// Elevator variant: a short 0.5 fade and no death animation, but otherwise the same
			// shutdown and stat updates.
			if (health <= 0 && !dead && Camera.main.transform.GetComponentInParent<Interactions>().onElevator) 
			{
				CameraFade2.StartAlphaFade(Color.black, false, 0.5f, 0, ()=>{MusicControl.volDown = true;});
				MapCam.theMap = false;
				health = 0;
				AudioSource.PlayClipAtPoint(deathSound, transform.position);
				heartRate.GetComponent<AudioSource>().Stop();
				Camera.main.GetComponent<AudioSource>().Stop();
				Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
				Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
				Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
				Inventory.Reset();
				GameStats.TotalDeaths();
				if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
				    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
				{
					PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad);
				}
				if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
				{
					PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad);
				}
				dead = true;
			}
		}
	}
	
	//Specific death types (fall off a ledge/blades of a pendulum trap/pendulum ball)
	public void FallDamage(int damage) 
	{
		if (!godMode)
		{
			health -= damage;
		}
		
		if (health <= 0 && !dead) 
		{
			CameraFade2.StartAlphaFade(Color.black, false, 0.0f, 1);
			MusicControl.volDown = true;
			MapCam.theMap = false;
			health = 0;
			Camera.main.transform.parent.FindChild("Fall Scream").GetComponent<AudioSource>().Stop();//stop the scream sound
			AudioSource.PlayClipAtPoint(deathFallSound, transform.position); //play the sound
			heartRate.GetComponent<AudioSource>().Stop();
			Camera.main.GetComponent<AudioSource>().Stop();
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
			Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
			Inventory.Reset();
			GameStats.TotalDeaths();
			if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
			    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
			{
				PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad);
			}
			if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
			{
				PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad);
			}
			dead = true;
		}
	}
	
	/// <summary>
	/// The death sequence plays the fall and blade clips together and uses the
	/// "player-death-sudden" animation. The black fade starts only after dead is set, and its
	/// callback lowers the music.
	/// </summary>
	public void BladeKill(int damage) 
	{
		if (!godMode)
		{
			health -= damage;
		}
		
		if (health <= 0 && !dead) 
		{	
			AudioSource.PlayClipAtPoint(deathFallSound, transform.position);//play the sound
			AudioSource.PlayClipAtPoint(deathBladeSound, transform.position);//play the sound
			MapCam.theMap = false;
			health = 0;
			heartRate.GetComponent<AudioSource>().Stop();
			Camera.main.GetComponent<AudioSource>().Stop();
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
			Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
			Camera.main.transform.parent.GetComponent<Animation>().Play("player-death-sudden");//play animation
			Inventory.Reset();
			GameStats.TotalDeaths();
			if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
			    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
			{
				PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad);
			}
			if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
			{
				PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad);
			}
			dead = true;
			CameraFade2.StartAlphaFade(Color.black, false, 1f, 1, ()=>{MusicControl.volDown = true;});
		}
	}

	/// <summary>
	/// Same sequence as BladeKill, with the pendulum clip in place of the blade clip.
	/// </summary>
	public void PendulumKill(int damage) 
	{
		if (!godMode)
		{
			health -= damage;
		}
		
		if (health <= 0 && !dead) 
		{	
			AudioSource.PlayClipAtPoint(deathFallSound, transform.position);//play the sound
			AudioSource.PlayClipAtPoint(deathPendulumSound, transform.position);//play the sound
			MapCam.theMap = false;
			health = 0;
			heartRate.GetComponent<AudioSource>().Stop();
			Camera.main.GetComponent<AudioSource>().Stop();
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
			Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
			Camera.main.transform.parent.GetComponent<Animation>().Play("player-death-sudden");//play the animation
			Inventory.Reset();
			GameStats.TotalDeaths();
			if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
			    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
			{
				PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad);
			}
			if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
			{
				PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad);
			}
			dead = true;
			CameraFade2.StartAlphaFade(Color.black, false, 1f, 1, ()=>{MusicControl.volDown = true;});
		}
	}

	/// <summary>
	/// Same sequence as BladeKill, but plays only the fall clip.
	/// </summary>
	public void FanKill(int damage) 
	{
		if (!godMode)
		{
			health -= damage;
		}
		
		if (health <= 0 && !dead) 
		{	
			AudioSource.PlayClipAtPoint(deathFallSound, transform.position);//play the sound 
			MapCam.theMap = false;
			health = 0;
			heartRate.GetComponent<AudioSource>().Stop();
			Camera.main.GetComponent<AudioSource>().Stop();
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
			Camera.main.transform.parent.GetComponent<AudioSource>().Stop();
			Camera.main.transform.parent.GetComponent<Animation>().Play("player-death-sudden");//play animation
			Inventory.Reset();
			GameStats.TotalDeaths();
			if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDeathTime") && Application.loadedLevelName != "Continue" 
			    && Application.loadedLevelName != "Limbo" && PlayerPrefs.GetInt("Level") != 9)
			{
				PlayerPrefs.SetFloat("quickestDeathTime", Time.timeSinceLevelLoad);
			}
			if (PlayerPrefs.GetInt("Level") == 9 && Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestHellmodeTime"))
			{
				PlayerPrefs.SetFloat("longestHellmodeTime", Time.timeSinceLevelLoad);
			}
			dead = true;
			CameraFade2.StartAlphaFade(Color.black, false, 1f, 1, ()=>{MusicControl.volDown = true;});
		}
	}

	/// <summary>
	/// Acts only when a "Mary" object exists and its MaryAI reports maryDeath. It plays a random
	/// shock clip, activates every child of "MaryDeathCamera" and deactivates every child of
	/// "Mary".
	/// </summary>
	void maryDeathShow()
	{
		if (GameObject.Find ("Mary") != null) 
		{
			if(GameObject.Find ("Mary").GetComponent<MaryAI>().maryDeath)
			{
				AudioSource.PlayClipAtPoint(deathShockSound[Random.Range(0,deathShockSound.Length)], transform.position);//play the sound

				foreach(Transform child in GameObject.Find ("MaryDeathCamera").transform)
				{
					child.gameObject.SetActive (true);
				}

				foreach (Transform ch in GameObject.Find ("Mary").transform)
				{
					ch.gameObject.SetActive(false);
				}
			}
		}
	}

	void maryDeathHide()
	{
		if (GameObject.Find ("Mary") != null) 
		{
			if(GameObject.Find ("Mary").GetComponent<MaryAI>().maryDeath)
			{

			}
		}
	}

	void OnGUI()
	{
		if (godMode) 
		{
			// Draws a "GOD MODE" label, 100 by 100 pixels, centred horizontally 100 pixels above
			// the bottom edge.
			GUI.Button (new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "GOD MODE", healthStyle);
		}
		// Alpha is 1 - health/100, so at 100 health the overlay is invisible and at 25 it is 0.75
		// opaque; the division by 100.0f keeps this from becoming integer division.
		GUI.color = new Color (heartBeat, 1, 1, 1 - (health / 100.0f));
        // Lower GUI.depth values draw on top, so this overlay covers OnGUI output from scripts
        // with higher depth.
        GUI.depth = -900;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blood);
	}
}
