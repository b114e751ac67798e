/*
 * Drives one door's scripted behaviour in a horror game: sound, animation, lock messages, jump
 * scares and level-specific set-up. Awake finds the Game Manager, rolls the random values and
 * changes the lock or open state of certain rooms using the saved "Level" value and per-level
 * scare flags. The public methods each fire one effect. Most play a clip and set flags or triggers
 * on other named scene objects, such as GirlRun, GhostSkullTrigger, LightsOff, MaryAI and the
 * camera's Shake, Health and HeartRate. WoodDoorLocked posts one of several random lines to the
 * Game Manager's QueryDisplay.foundNotes list.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool open; // Whether open or shut.
    public bool unlocked; // Whether locked or unlocked.
    public bool locked; // Does it begin the game locked?

    public int roomNumber; // Room number?
    public bool mimic; // Is this a mimic door?
    public int mimicOption; // Chose this mimic door action.
    public bool doorScare;

    public bool forceClose;

    public bool showLockedNumber;

    public AudioClip[] openDoorSound;
    public AudioClip closeDoorSound;
    public AudioClip bangDoorSound;
    public AudioClip bashOpenDoorSound;
    public AudioClip talkDoorSound;
    public AudioClip screamDoorSound;
    public AudioClip rattleDoorSound;
    public AudioClip spikeDoorSound;
    public AudioClip elevatorOpenDoorSound;
    public AudioClip elevatorCloseDoorSound;
    public AudioClip lockedDoorSound;

    /// <summary>
    /// Found by name once in Awake; WoodDoorLocked reads its QueryDisplay component, so a scene
    /// without a "Game Manager" object leaves this null.
    /// </summary>
    protected GameObject GameManager;

    /// <summary>
    /// Each of these two holds only the latest roll and is read just by the switch right after it.
    /// </summary>
    protected int randomDoorLockedString;
    protected int randomDoorBlockedString;

    /// <summary>
    /// Makes the room 313 scare in WoodDoorOpen run once per door instance, even if the door is
    /// opened again.
    /// </summary>
    protected bool play313Once;

    public float lockCounter;

    void Awake()
    {
        GameManager = GameObject.Find("Game Manager");
        // The int overload of Random.Range excludes its upper bound, so this stores 1 or 2 as a
        // float.
        this.lockCounter = Random.Range(1,3);

        // Only these two door names keep their Dial01 and Dial02 children active; every other door
        // needs both children or FindChild returns null.
        if (transform.name != "Wood Door Main" && transform.name != "Elevator Door")
        {
            // Get rid of number lights if not main office door.
            transform.FindChild("Dial01").gameObject.SetActive(false);
            transform.FindChild("Dial02").gameObject.SetActive(false);
        }

        if (mimic)
        {
            // Integer roll excluding the upper bound, so a mimic door gets option 0, 1 or 2.
            mimicOption = Random.Range(0,3);
        }

        // These overrides run only in the "Main" scene and depend on the saved level and on
        // whether that level's scare flag is still 0.
        if (Application.loadedLevelName == "Main")
        {
            if(PlayerPrefs.GetInt("Level") == 2 && roomNumber == 313 && PlayerPrefs.GetInt("Level2Scare") == 0)
            {
                locked = false;
            }
            
            if(PlayerPrefs.GetInt("Level") == 3 && roomNumber == 304 && PlayerPrefs.GetInt("Level3Scare") == 0)
            {
                locked = false;
            }

			// Room 306 on level 3 only has its flags set to unlocked and open, with no animation
			// or collider change, unlike the level 4 to 7 case below.
			if(PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 0 && roomNumber == 306)
			{
				locked = false;
				open = true;
			}

			// Because && binds tighter than ||, this is true when any one of levels 4, 5, 6 or 7
			// is current with its own scare flag at 0.
			if(PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 0 ||
			(PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level5Scare") == 0 ||
			(PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 0 ||
			PlayerPrefs.GetInt("Level") == 7 && PlayerPrefs.GetInt("Level7Scare") == 0)))
			{
				if(roomNumber == 306)
				{
					locked = false;
					open = true;
					// Plays the open animation on the parent and turns off this door's collider,
					// so the door looks open and nothing blocks the way through.
					transform.parent.GetComponent<Animation>().Play("wood-door-open");
					transform.GetComponent<MeshCollider>().enabled = false;
				}
			}
			
			if(PlayerPrefs.GetInt("Level") == 4 && roomNumber == 311 && PlayerPrefs.GetInt("Level4Scare") == 0)
			{
				locked = false;
			}
			
			// Once the level 4 scare has happened, the whole "Room 311" object is deactivated
			// instead of being unlocked.
			if(PlayerPrefs.GetInt("Level") == 4 && roomNumber == 311 && PlayerPrefs.GetInt("Level4Scare") == 1)
			{
                GameObject.Find("Room 311").gameObject.SetActive(false);
			}
        }
    }

    public void DoorOpen()
    {
        // Random.Range(0, Length) with ints never reaches Length, so the index is always valid as
        // long as the array holds at least one clip.
        transform.GetComponent<AudioSource>().PlayOneShot(openDoorSound[Random.Range(0, openDoorSound.Length)]);
        transform.GetComponent<Animation>().Play("metal-door-open");
        transform.GetComponent<ParticleSystem>().Play();
    }

    public void DoorClose()
    {
        transform.GetComponent<AudioSource>().PlayOneShot(closeDoorSound);
        transform.GetComponent<Animation>().Play("metal-door-close");
    }

    public void WoodDoorOpen()
    {
        // Assigns the clip to the source and plays it, so a new open sound cuts off any clip that
        // source was still playing, unlike PlayOneShot.
        GetComponent<AudioSource>().clip = openDoorSound[Random.Range(0, openDoorSound.Length)];
        GetComponent<AudioSource>().Play();
		
		if(roomNumber == 313 && !play313Once)
		{
            play313Once = true;
			GameObject.Find("GirlRun Trigger").GetComponent<GirlRun>().girlRunTrigger = true;
			GameObject.Find("Room 313 Audio").GetComponent<AudioSource>().Play();
            GameObject.Find("Beachball").GetComponent<Animation>().Play("beachball");
		}
		
		// Unlike room 313, this has no once-only guard, so the ghost trigger flag is set again on
		// every open.
		if(roomNumber == 311)
		{
			GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger = true;
		}
    }

    public void WoodDoorOpenWhisper()
    {
        GameObject.Find("Room 304 Audio").GetComponent<AudioSource>().Play();
        // Turning off the collider keeps the door from being used again after the whisper scare.
        transform.GetComponent<Collider>().enabled = false;
        GameObject.Find("LightsOff Trigger").GetComponent<LightsOff>().lightsOffTrigger = true;
    }

    public void WoodDoorClose()
    {
        transform.GetComponent<AudioSource>().PlayOneShot(closeDoorSound);
    }

    public void WoodDoorLocked()
    {
        transform.GetComponent<AudioSource>().PlayOneShot(lockedDoorSound);

        // Set even for stuck doors with no room number.
        showLockedNumber = true;

        // Positive numbers get room-specific lines, and 316 gets Staff Room lines. Zero or
        // negative means the door is shown as blocked rather than locked.
        if(roomNumber > 0)
        {
			if(roomNumber != 316)
			{
				// Range 0 to 8 excludes 8, giving 0 to 7, so every roll matches one of the eight
				// cases. For example, a roll of 7 on room 305 adds "305 is not my room".
				randomDoorLockedString = Random.Range(0, 8);

	            switch (randomDoorLockedString)
	            {
	                case 0:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("You don't have the key to Room " + roomNumber);
	                    break;
	                case 1:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("Room " + roomNumber + " is locked...");
	                    break;
	                case 2:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can't enter right now");
	                    break;
	                case 3:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I need the key");
	                    break;
	                case 4:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("That's not my room");
	                    break;
	                case 5:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I shouldn't disturb them");
	                    break;
	                case 6:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I better not");
	                    break;
	                case 7:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add(roomNumber + " is not my room");
	                    break;
	            }
			}
			else
			{
				// Range 0 to 4 gives 0 to 3, one roll for each Staff Room line.
				randomDoorLockedString = Random.Range(0, 4);
			
				switch (randomDoorLockedString)
	            {
	                case 0:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("You don't have the key to the Staff Room");
	                    break;
	                case 1:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("The Staff Room is locked...");
	                    break;
	                case 2:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I wonder what's in the Staff Room?");
	                    break;
	                case 3:
						GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I need the Staff Room key");
	                    break;
	            }
			}
        }
        else
        {
            randomDoorBlockedString = Random.Range(0, 4);

            switch (randomDoorBlockedString)
            {
                case 0:
                    GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I think the door is stuck...");
                    break;
                case 1:
                    GameManager.GetComponent<QueryDisplay>().foundNotes.Add("Something is blocking the door on the other side...");
                    break;
                case 2:
                    GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can't move it...");
                    break;
                case 3:
                    GameManager.GetComponent<QueryDisplay>().foundNotes.Add("The door handle won't move...");
                    break;
            }
        }
    }

    public void ElevatorDoorOpen()
    {
        // PlayClipAtPoint plays the clip from a temporary source at the door's position, not
        // through this object's AudioSource.
        AudioSource.PlayClipAtPoint(elevatorOpenDoorSound, transform.position);
    }

    public void ElevatorDoorClose()
    {
        AudioSource.PlayClipAtPoint(elevatorCloseDoorSound, transform.position);
    }

    public void ElevatorForceDoorClose()
    {
        AudioSource.PlayClipAtPoint(elevatorCloseDoorSound, transform.position);
        // Only this variant sets forceClose. Nothing in this class clears it, so it stays true
        // afterwards.
        forceClose = true;
    }

    public void DoorSmoke()
    {
        transform.GetComponent<ParticleSystem>().Play();
    }

    public void DoorBang()
    {
        Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
        // Same dust and shake values as DoorBangClose; the two differ only in how the bang clip is
        // played.
        Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
        Camera.main.GetComponent<Shake>().shake = 0.2f;
        transform.GetComponent<AudioSource>().PlayOneShot(bangDoorSound);
    }

    public void DoorBangClose()
    {
        Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
        Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
        Camera.main.GetComponent<Shake>().shake = 0.2f;
        AudioSource.PlayClipAtPoint(bangDoorSound, transform.position);
    }

    public void DoorHeartbeat()
    {
        // Static flag, so it applies to the heart rate globally, whichever door sets it.
        HeartRate.heartShock = true;
    }

    public void DoorTalk()
    {
        AudioSource.PlayClipAtPoint(talkDoorSound, transform.position);
    }

    public void DoorRattle()
    {
        HeartRate.heartShock = true;
        AudioSource.PlayClipAtPoint(rattleDoorSound, transform.position);
    }
    
    public void DoorSpikes()
    {
        HeartRate.heartShock = true;
        AudioSource.PlayClipAtPoint(spikeDoorSound, transform.position);
        // Damages the Health found on the camera's parent chain by 10, with a stronger shake than
        // a bang (0.08 and 0.5 against 0.04 and 0.2).
        Camera.main.transform.GetComponentInParent<Health>().Attack(10);
        Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
        Camera.main.GetComponent<Shake>().shake = 0.5f;
    }

    public void DoorScream()
    {
        // Looks for "Dust" among the door's siblings under its parent, not under the camera as
        // DoorBang does.
        transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
        HeartRate.heartShock = true;
        AudioSource.PlayClipAtPoint(screamDoorSound, transform.position);
    }

    public void DoorBashOpen()
    {
        transform.GetComponent<AudioSource>().PlayOneShot(bashOpenDoorSound);
        // Sets both the open and the unlocked flags, whatever the door's earlier state.
        open = true;
        unlocked = true;

        // Mary may not exist in the scene, so her blocked flag is cleared only when she is found.
        if(GameObject.Find("Mary") != null)
        {
            GameObject.Find("Mary").GetComponent<MaryAI>().blocked = false;
        }
    }
}
