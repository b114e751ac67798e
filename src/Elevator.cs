/*
 * Moves a lift car in and out of each floor, based on the saved "Level" preference. An entrance
 * car lerps into place once the scene starts, may stop halfway for one of five scare coroutines,
 * and then posts the floor's objective notes when it arrives. An exit car lerps away, records any
 * film and newspapers collected, advances "Level" and loads the next scene. A hotel car starts
 * when elevatorHotel is called and later switches to a scene preloaded by StartLoading. The
 * coroutines only set canMove, continueElevator and elevatorSpeed; FixedUpdate turns those flags
 * into movement, camera shake and sound on each physics step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// What the car does depends on which role flags are set. FixedUpdate tests each flag in its own
/// block, so a component with several flags set runs every matching block.
/// </summary>
public class Elevator : MonoBehaviour {

	/// <summary>
	/// Role flags set in the Inspector. An entrance car moves into the floor at Start. An exit car
	/// leaves after Exit starts it. A hotel car leaves after elevatorHotel is called.
	/// </summary>
	public bool elevatorEntrance;
	public bool elevatorExit;
	public bool elevatorHotelEntrance;

	public AudioClip doorOpen;
	public AudioClip doorClose;
	public AudioClip suddenStop;
	public AudioClip metalStress;
	public AudioClip drop;
	public AudioClip elevatorTwang;
	public AudioClip dropCrash;

	/// <summary>
	/// Set by the coroutines to start travel, and cleared on arrival or at the midway stop.
	/// FixedUpdate moves the car only while this is true.
	/// </summary>
	protected bool canMove;
	/// <summary>
	/// Grows by speedIncrease on every physics step while moving, and feeds the lerp factor
	/// speed*deltaTime, so the car eases in from rest. With a 0.02 s step the factor grows by 0.001
	/// per step and reaches 1 (the end point) after 1000 steps, or 20 s. The same value also drives
	/// the camera shake strength.
	/// </summary>
	protected float speed;
	protected float speedIncrease = 0.05f;

	/// <summary>
	/// Together with showTextTimer, this limits how often Exit posts a message. Exit posts only
	/// when the timer is at or below zero and showText is set, and then sets the timer to 10.
	/// FixedUpdate sets showText true whenever the timer has dropped below zero.
	/// </summary>
	public bool showText;
	protected float showTextTimer;

	/// <summary>
	/// The Level value read at Start. When an exit advances the level, it adds one to this value
	/// rather than to the live preference.
	/// </summary>
	protected int currentLevel;

	/// <summary>
	/// Rolled once in Start. When true, the entrance car travels in two legs and stops at height 4
	/// for a scare.
	/// </summary>
	protected bool randomElevatorScare;
	/// <summary>
	/// False during the first leg (8 to 4). A scare coroutine or elevatorContinueDown sets it to
	/// run the second leg (4 to 0.2).
	/// </summary>
	protected bool continueElevator;

	/// <summary>
	/// Extra multiplier on the scare-path lerp factor. The value 2 makes both legs twice as fast as
	/// a normal descent, and dropElevator raises it to 25 for the fall.
	/// </summary>
	protected int elevatorSpeed = 2;

	/// <summary>
	/// Handle returned by load. ActivateScene dereferences it, so StartLoading must have run first.
	/// </summary>
	protected AsyncOperation async;

	/// <summary>
	/// Index from 0 to 4, picked at the midway stop to choose which scare coroutine runs.
	/// </summary>
	protected int randomScareChoice;
	/// <summary>
	/// Checked before a scare is picked. The coroutines set it back to false when they restart the
	/// car.
	/// </summary>
	protected bool randomScareInProgress;
	/// <summary>
	/// Latched after an exit advances Level, so later physics steps in the same scene cannot
	/// advance it again.
	/// </summary>
	protected bool changeLevel;


	/// <summary>
	/// Begins loading build scene 2 in the background. Pair it with ActivateScene, which
	/// elevatorHotelDown reaches through its fade callback.
	/// </summary>
	public void StartLoading ()
	{
		StartCoroutine ("load");
	}
	IEnumerator load()
	{

		// With activation held back, the scene finishes loading but stays inactive, and this
		// coroutine keeps waiting until ActivateScene allows the switch.
		async = Application.LoadLevelAsync(2);

		async.allowSceneActivation = false;

		yield return async;


	}

	/// <summary>
	/// Lets the preloaded scene replace the current one. If StartLoading has not run, async is
	/// still null and this line throws.
	/// </summary>
	public void ActivateScene ()
	{

		async.allowSceneActivation = true;

	}


	void Start () {
		
		//Random Scares
		if (elevatorEntrance)
		{
			// A scare is rolled only while none of the five scare keys has been written. Each
			// scare path writes one of these keys when it finishes, so once any scare has played,
			// later floors never roll another.
			if (PlayerPrefs.GetInt ("ElevatorScare01") == 0 && PlayerPrefs.GetInt ("ElevatorScare02") == 0 && PlayerPrefs.GetInt ("ElevatorScare03") == 0 && PlayerPrefs.GetInt ("ElevatorScare04") == 0 && PlayerPrefs.GetInt ("ElevatorScare05") == 0)
			{
				if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7)
				{
					// Random.value lies in [0, 1], so about one entry in five gets a scare.
					randomElevatorScare = Random.value > 0.8f;
				}
			}
			// Travel begins on a later frame through elevatorDown, not here.
			StartCoroutine (elevatorDown());
		}

		currentLevel = PlayerPrefs.GetInt ("Level");


		if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5)
		{
			// GetComponentInParent checks this GameObject first, so these tests read this
			// component's own flags. Only entrance cars are moved to -8, which is the start of
			// their upward lerp in FixedUpdate.
			if (!transform.GetComponentInParent<Elevator>().elevatorExit && !transform.GetComponentInParent<Elevator>().elevatorHotelEntrance)
			{
				transform.position = new Vector3 (transform.position.x, -8f, transform.position.z);
			}
		}

		if (PlayerPrefs.GetInt ("Level") == 8)
		{
			if (Application.loadedLevelName == "End")
			{
				// Moves the object named ThePlayer02 down to y -12.64, just above the level-8
				// car's lerp start of -12.65.
				GameObject.Find ("ThePlayer02").transform.position = new Vector3 (GameObject.Find ("ThePlayer02").transform.position.x, -12.64f, GameObject.Find ("ThePlayer02").transform.position.z);
			}
		}

	}

	/// <summary>
	/// Runs down the Exit message timer, then, while canMove is set, moves the car for each set
	/// role flag and handles arrival and exit. Inside FixedUpdate, Time.deltaTime returns the fixed
	/// step, so every lerp factor grows at a steady rate.
	/// </summary>
	void FixedUpdate () {

		if (showTextTimer >= 0)
		{
			showTextTimer -= 1 * Time.deltaTime;
		}
		else
		{
			showText = true;
		}

		if (canMove)
		{
			speed += speedIncrease;
			if (elevatorEntrance)
			{
				if (!randomElevatorScare)
				{
					//Normal Elevator Speed
					if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7)
					{
						// The lerp always runs from the fixed start height, not the current one,
						// so the height depends only on speed. Mathf.Lerp clamps its factor at 1,
						// which leaves the car at 0.2 once speed*deltaTime reaches 1.
						transform.position = new Vector3(transform.position.x, Mathf.Lerp (8f, 0.2f, speed*Time.deltaTime), transform.position.z);
					}

					if (PlayerPrefs.GetInt ("Level") == 100 || PlayerPrefs.GetInt ("Level") == 9)
					{
						// A factor of 100 times the step is at least 1 for any step of 0.01 s or
						// more, so on these levels the car lands at 0.2 on its first moving step.
						transform.position = new Vector3(transform.position.x, Mathf.Lerp (8f, 0.2f, 100f*Time.deltaTime), transform.position.z);
					}


					//Hell Elevator
					if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5)
					{
						// On levels 4 and 5 the car starts below the floor (placed at -8 in Start)
						// and rises. While it moves, the fall trigger is switched off and the side
						// smoke is started if it is not already playing.
						transform.position = new Vector3(transform.position.x, Mathf.Lerp (-8f, 0.2f, speed*Time.deltaTime), transform.position.z);

						transform.parent.FindChild("Fall Trigger").GetComponent<Collider>().enabled = false;

						if (!transform.parent.FindChild ("Bottom").FindChild ("Sides Smoke").GetComponent<ParticleSystem>().isPlaying)
						{
							transform.parent.FindChild ("Bottom").FindChild ("Sides Smoke").GetComponent<ParticleSystem>().Play();
						}
					}

					//Castle Elevator
					if (PlayerPrefs.GetInt ("Level") == 8)
					{
						// Level 8 rises from -12.65 and also switches off the fall trigger while
						// moving.
						transform.position = new Vector3(transform.position.x, Mathf.Lerp (-12.65f, 0.2f, speed*Time.deltaTime), transform.position.z);
						transform.parent.FindChild("Fall Trigger").GetComponent<Collider>().enabled = false;
					}
				}
				else if (!continueElevator)
				{
					// First scare leg, 8 down to 4, using the extra elevatorSpeed multiplier. With
					// a 0.02 s step the factor is 0.05*n*2*0.02 = 0.002n after n steps, so the car
					// reaches 4 after 500 steps.
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (8f, 4f, speed*elevatorSpeed*Time.deltaTime), transform.position.z);
				}
				else
				{
					// Second leg, 4 to 0.2. Because speed was reset to 0 at the stop, this leg
					// also eases in from rest. After dropElevator sets the multiplier to 25, the
					// factor is 0.025n at a 0.02 s step, so the car lands in 40 steps (0.8 s).
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (4f, 0.2f, speed*elevatorSpeed*Time.deltaTime), transform.position.z);
				}
				// During travel the shake grows with speed. Arrival and the midway stop overwrite
				// it with a single stronger jolt.
				Camera.main.GetComponent<Shake>().shake = speed;
				Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
				MapCam.theMap = false;

				// Arrival block, which needs the height to equal the lerp's end value. Clearing
				// canMove at the end of this block stops later steps from adding the notes again.
				if (transform.position.y == 0.2f)
				{
					if (PlayerPrefs.GetInt ("Level") == 1)
					{
						// Each floor queues objective text on TextDisplay and two lines on
						// QueryDisplay, both components of the object named Game Manager.
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("EXPLORE THE BASEMENT FOR CLUES");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("What kind of basment is this?!");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I should look around for clues about this place...");
						PlayerPrefs.SetInt ("Level1Scare", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 2)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("FIND ANOTHER KEY AND EXIT");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Hmm...the walls have changed");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("...there has to be more keys");
					}
					if (PlayerPrefs.GetInt ("Level") == 3)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("FIND ANOTHER KEY AND EXIT");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("The dungeon grows stronger...");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("...it doesn't want me to leave");
					}
					if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("ESCAPE FLOOR " + PlayerPrefs.GetInt("Level") + " BEFORE IT BURNS");
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("OPTIONAL OBJECTIVE:\nSEARCH FOR CLUES BEFORE YOU LEAVE");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to hurry...");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("it doesn't look like this floor will survive long...");
						// Timer.startTimer is set only on arrival, so whatever it drives starts
						// after the ride is over.
						GameObject.Find("Game Manager").GetComponent <Timer>().startTimer = true;
					}
					if (PlayerPrefs.GetInt ("Level") == 6)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("GET OUT OF THE UNDERWORLD");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("This is no dungeon...");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Is this... hell?");
					}
					if (PlayerPrefs.GetInt ("Level") == 7)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("ESCAPE THIS NIGHTMARE");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to watch my step...");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I'm so close...");
					}
					if (PlayerPrefs.GetInt ("Level") == 8)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("FIND A WAY OUT");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Is this a Subway Station?");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Nothing makes any sense...");
					}
					if (PlayerPrefs.GetInt ("Level") == 9)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("COLLECT AS MANY SKULLS AS YOU CAN");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to stay alive...");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Sparking my lighter will help...");
						GameObject.Find("Game Manager").GetComponent <Timer>().startTimer = true;
						// Level 9 also sets the timer's hellmode flag.
						GameObject.Find("Game Manager").GetComponent <Timer>().hellmode = true;
					}

					
					// Ends the ride. The car's AudioSource stops, one hard shake and a burst of
					// dust mark the landing, and the door-open clip plays on every level except
					// 100.
					GetComponent<AudioSource>().Stop();
					Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
					Camera.main.GetComponent<Shake>().shake = 0.2f;
					Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
					if (PlayerPrefs.GetInt ("Level") != 100)
					{
						AudioSource.PlayClipAtPoint (doorOpen, transform.position);
					}
					canMove = false;
					// Hides every child of ShadowCorpseIdle, found under this object's parent,
					// when the car lands.
					foreach (Transform child in transform.parent.FindChild("ShadowCorpseIdle"))
					{
						child.gameObject.SetActive(false);
					}
				}

				// Midway stop on the scare path. speed is zeroed so the second leg starts from
				// rest, and canMove is cleared so this block and the scare pick run once. The
				// chosen coroutine later sets canMove and continueElevator to resume the ride,
				// except showMaryElevator, which leaves the car waiting for
				// elevatorContinueDownTrigger.
				if (transform.position.y == 4f && !continueElevator)
				{
					GetComponent<AudioSource>().Pause();
					Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
					Camera.main.GetComponent<Shake>().shake = 0.5f;
					Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
					AudioSource.PlayClipAtPoint (suddenStop, transform.position);
					canMove = false;
					speed = 0;

					if (!randomScareInProgress)
					{
						// Random.Range with integer bounds excludes the upper bound, giving 0 to
						// 4, one value per case below.
						randomScareChoice = Random.Range (0,5);
						switch(randomScareChoice)
						{
						case 0:
							StartCoroutine (showMaryElevator());
							break;
						case 1:
							StartCoroutine (suddenStopElevator());
							break;
						case 2:
							StartCoroutine (whisperElevator());
							break;
						case 3:
							StartCoroutine (maryCrawlElevator());
							break;
						case 4:
							StartCoroutine (dropElevator());
							break;
						}
					}
				}
			}

			// The exit car leaves upward to 8, or downward to -8 on levels 4 and 5, where the car
			// arrived from below.
			if (elevatorExit)
			{
				if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5)
				{
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (0.2f, -8f, speed*Time.deltaTime), transform.position.z);
				}
				else
				{
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (0.2f, 8f, speed*Time.deltaTime), transform.position.z);
				}
				Camera.main.GetComponent<Shake>().shake = speed;
				Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
				MapCam.theMap = false;

				// The scene change fires on whichever comes first: AudioListener.volume reaching 0
				// here, or the car reaching its end height in the block below. A dead player
				// blocks both, so nothing is saved.
				if (AudioListener.volume <= 0 && !Camera.main.transform.GetComponentInParent<Health>().dead)
				{

					// Film on levels 4 and 5 is counted once. The Level4Film or Level5Film key
					// must still be 0, and GameStats.TotalFilm runs only when that key is first
					// set.
					if (PlayerPrefs.GetInt ("Level") == 4 && Inventory.artifact == 1 && PlayerPrefs.GetInt("Level4Film") == 0)
					{
						PlayerPrefs.SetInt ("Level4Film", 1);
						GameStats.TotalFilm ();
					}
					if (PlayerPrefs.GetInt ("Level") == 5 && Inventory.artifact == 1 && PlayerPrefs.GetInt("Level5Film") == 0)
					{
						PlayerPrefs.SetInt ("Level5Film", 1);
						GameStats.TotalFilm ();
					}
					
					// Holding the newspaper when leaving any of levels 1 to 7 sets that level's
					// newspaper key.
					if (PlayerPrefs.GetInt ("Level") == 1 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level1Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 2 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level2Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 3 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level3Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 4 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level4Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 5 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level5Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 6 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level6Newspaper", 1);
					}
					if (PlayerPrefs.GetInt ("Level") == 7 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Level7Newspaper", 1);
					}

					// The set is marked complete only when all seven keys are set and this floor's
					// paper is still held. The marker value written here is the one the level-8
					// check below compares against.
					if (PlayerPrefs.GetInt ("Level1Newspaper") == 1 && PlayerPrefs.GetInt ("Level2Newspaper") == 1 && PlayerPrefs.GetInt ("Level3Newspaper") == 1 && PlayerPrefs.GetInt ("Level4Newspaper") == 1 && PlayerPrefs.GetInt ("Level5Newspaper") == 1 && PlayerPrefs.GetInt ("Level6Newspaper") == 1 && PlayerPrefs.GetInt ("Level7Newspaper") == 1 && Inventory.newspaper == 1)
					{
						PlayerPrefs.SetInt ("Newspaper Set Complete", 1234567);
					}


					// The inventory is cleared only after the checks above have read artifact and
					// newspaper.
					Inventory.Reset ();   

					// This branch can run on every step until the new scene loads, so changeLevel
					// stops it repeating. For example, leaving level 3 writes Level 4, computed
					// from currentLevel rather than from the stored value.
					if (!changeLevel)
					{
						if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7)
						{
							PlayerPrefs.SetInt ("Level", currentLevel+1);

							//For game stats
							if (Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestDungeonTime"))
							{
								// Time.timeSinceLevelLoad is the time spent in this scene,
								// compared against the stored longest and quickest values.
								PlayerPrefs.SetFloat ("longestDungeonTime", Time.timeSinceLevelLoad);
							}
							if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDungeonTime"))
							{
								PlayerPrefs.SetFloat ("quickestDungeonTime", Time.timeSinceLevelLoad);
							}

							changeLevel = true;
						}
					}

					if (!changeLevel)
					{
						// Level 100 wraps back to level 1.
						if (PlayerPrefs.GetInt ("Level") == 100)
						{
							PlayerPrefs.SetInt ("Level", 1);
							changeLevel = true;
						}
					}

					// Reads Level after it may have been advanced. Leaving level 7 writes 8, so
					// the game goes to scene 3 if the newspaper set and both films are complete,
					// or to scene 7 otherwise. A car on level 8 itself also takes this branch, and
					// every other value loads scene 1.
					if (PlayerPrefs.GetInt ("Level") == 8)
					{
						if (PlayerPrefs.GetInt ("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
						{
							Application.LoadLevel (3);
						}
						else
						{
							Application.LoadLevel (7);
						}
					}
					else
					{
						Application.LoadLevel (1);
					}

				}

				// Runs the same save and scene-change sequence as the volume branch above,
				// triggered when the car reaches -8 or 8.
				if (transform.position.y == -8f || transform.position.y == 8f)
				{
					if(!Camera.main.transform.GetComponentInParent<Health>().dead)
					{

						if (PlayerPrefs.GetInt ("Level") == 4 && Inventory.artifact == 1 && PlayerPrefs.GetInt("Level4Film") == 0)
						{
							PlayerPrefs.SetInt ("Level4Film", 1);
							GameStats.TotalFilm ();
						}
						if (PlayerPrefs.GetInt ("Level") == 5 && Inventory.artifact == 1 && PlayerPrefs.GetInt("Level5Film") == 0)
						{
							PlayerPrefs.SetInt ("Level5Film", 1);
							GameStats.TotalFilm ();
						}
						
						if (PlayerPrefs.GetInt ("Level") == 1 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level1Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 2 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level2Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 3 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level3Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 4 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level4Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 5 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level5Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 6 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level6Newspaper", 1);
						}
						if (PlayerPrefs.GetInt ("Level") == 7 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Level7Newspaper", 1);
						}
						
						if (PlayerPrefs.GetInt ("Level1Newspaper") == 1 && PlayerPrefs.GetInt ("Level2Newspaper") == 1 && PlayerPrefs.GetInt ("Level3Newspaper") == 1 && PlayerPrefs.GetInt ("Level4Newspaper") == 1 && PlayerPrefs.GetInt ("Level5Newspaper") == 1 && PlayerPrefs.GetInt ("Level6Newspaper") == 1 && PlayerPrefs.GetInt ("Level7Newspaper") == 1 && Inventory.newspaper == 1)
						{
							PlayerPrefs.SetInt ("Newspaper Set Complete", 1234567);
						}
						
						
						Inventory.Reset ();   
						
						if (!changeLevel)
						{
							if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7)
							{
								PlayerPrefs.SetInt ("Level", currentLevel+1);

								//For game stats
								if (Time.timeSinceLevelLoad >= PlayerPrefs.GetFloat("longestDungeonTime"))
								{
									PlayerPrefs.SetFloat ("longestDungeonTime", Time.timeSinceLevelLoad);
								}
								if (Time.timeSinceLevelLoad <= PlayerPrefs.GetFloat("quickestDungeonTime"))
								{
									PlayerPrefs.SetFloat ("quickestDungeonTime", Time.timeSinceLevelLoad);
								}

								changeLevel = true;
							}
						}

						if (!changeLevel)
						{
							if (PlayerPrefs.GetInt ("Level") == 100)
							{
								PlayerPrefs.SetInt ("Level", 1);
								changeLevel = true;
							}
						}
						
						if (PlayerPrefs.GetInt ("Level") == 8)
						{
							if (PlayerPrefs.GetInt ("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
							{
								Application.LoadLevel (3);
							}
							else
							{
								Application.LoadLevel (7);
							}
						}
						else
						{
							Application.LoadLevel (1);
						}
					}
				}
			}

			// Hotel car: on levels 1, 2, 3, 6 and 7 it goes down from 0.7 to -8, and on levels 4
			// and 5 it goes up to 8. There is no arrival handling here; the scene switch comes
			// from the fade in elevatorHotelDown.
			if (elevatorHotelEntrance)
			{
				if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7)
				{
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (0.7f, -8f, speed*Time.deltaTime), transform.position.z);
					Camera.main.GetComponent<Shake>().shake = speed;
					Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;
					if (!GetComponent<AudioSource>().isPlaying)
					{
						GetComponent<AudioSource>().Play();
					}
				}

				if (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5)
				{
					transform.position = new Vector3(transform.position.x, Mathf.Lerp (0.7f, 8f, speed*Time.deltaTime), transform.position.z);
					Camera.main.GetComponent<Shake>().shake = speed;
					Camera.main.GetComponent<Shake>().shakeAmount = 0.005f;
					if (!GetComponent<AudioSource>().isPlaying)
					{
						GetComponent<AudioSource>().Play();
					}
				}


			}
		}
	}

	/// <summary>
	/// Called to leave the floor. If the requirements hold it starts elevatorExitDown; otherwise it
	/// posts one explanatory message, at most once per 10-second window.
	/// </summary>
	public void Exit () {
		// Levels 1 to 3, 6 and 7 need the artifact. Levels 4, 5 and 100 do not. Every level needs
		// the wheel to be unlocked. Levels 8 and 9 never pass this check and always get a message
		// instead.
		if ((Inventory.artifact == 1 && (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 6 || PlayerPrefs.GetInt ("Level") == 7) || (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5 || PlayerPrefs.GetInt ("Level") == 100)) && transform.FindChild("Elevator Wheel Group").gameObject.GetComponentInChildren<ElevatorSwitch>().unlocked)
		{
			// elevatorExitDown does nothing if the car is already moving.
			StartCoroutine (elevatorExitDown());
		}
		else
		{
			// Posting a message sets the timer to 10, and FixedUpdate must count it back below
			// zero before another message can be posted.
			if (showTextTimer <= 0 && showText)
			{
				showTextTimer = 10;
				// Case where the artifact is missing on a floor that needs one and the exit bar is
				// open: levels 1 to 3, 6 and 7 each say what is still needed. Levels 8 and 9 also
				// enter this branch but match none of the cases, so nothing is posted for them.
				if (Inventory.artifact == 0 && PlayerPrefs.GetInt ("Level") != 100 && PlayerPrefs.GetInt ("Level") != 4 && PlayerPrefs.GetInt ("Level") != 5 && GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen)
				{
					if (PlayerPrefs.GetInt ("Level") == 1)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU CAN'T LEAVE YET");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to look around more for some clues");
					}
					if (PlayerPrefs.GetInt ("Level") == 2)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU CAN'T LEAVE WITHOUT ANOTHER KEY");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to find a key for another door");
					}
					if (PlayerPrefs.GetInt ("Level") == 3)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU CAN'T LEAVE WITHOUT ANOTHER KEY");
						GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to find a key for another door");
					}
					if (PlayerPrefs.GetInt ("Level") == 6)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU CAN'T LEAVE WITHOUT AN ARTIFACT");
					}
					if (PlayerPrefs.GetInt ("Level") == 7)
					{
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU CAN'T LEAVE WITHOUT AN ARTIFACT");
					}
				}
				else
				{

					// Reached when the artifact is held, the floor is 4, 5 or 100, or the exit bar
					// is closed. For example, with the artifact held, the wheel still locked and
					// the bar open, the message is TURN THE WHEEL TO EXIT.
					if (GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen)
					{
						if (Inventory.artifact == 0 && (PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5))
						{
							GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("YOU DID NOT FIND ANY OPTIONAL CLUES");
							GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("TURN THE WHEEL TO SKIP OPTIONAL OBJECTIVE");
							GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("Maybe I should look around more before I leave...");
						}
						else
						{
							GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("TURN THE WHEEL TO EXIT");
						}
					}
					else
					{
						// A closed exit bar means the elevator has no power, and level 9 gets its
						// own line.
						GameObject.Find("Game Manager").GetComponent <TextDisplay>().foundNotes.Add("THE ELEVATOR HAS NO POWER");
						if (PlayerPrefs.GetInt ("Level") == 9)
						{
							GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I have no way of escaping!");
						}
						else
						{
							GameObject.Find("Game Manager").GetComponent <QueryDisplay>().foundNotes.Add("I need to find a switch to restore power");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Entry point for the hotel car. The ride starts three seconds later, in elevatorHotelDown.
	/// </summary>
	public void elevatorHotel () {
		StartCoroutine (elevatorHotelDown ());
	}

	/// <summary>
	/// Resumes a car held at the midway stop. The showMaryElevator scare depends on this call to
	/// continue.
	/// </summary>
	public void elevatorContinueDownTrigger () {
		StartCoroutine (elevatorContinueDown());
	}

	/// <summary>
	/// The canMove guard means a second Exit during the ride starts nothing. Disables the player's
	/// walker before travel, then after 3 s begins a fade to black, passing a callback that sets
	/// MusicControl.volDown.
	/// </summary>
	IEnumerator elevatorExitDown () {
		if (!canMove)
		{
			// A zero-second wait still yields, so everything after it runs on a later frame.
			yield return new WaitForSeconds (0f);
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			Camera.main.GetComponent<Shake>().shake = 0.2f;
			Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
			AudioSource.PlayClipAtPoint (doorClose, transform.position);
			canMove = true;
			yield return new WaitForSeconds (3f);
			CameraFade2.StartAlphaFade( Color.black, false, 10, 0, () => { MusicControl.volDown = true;} );
		}
	}

	/// <summary>
	/// Starts the entrance ride after one yield, with a shake and a burst of dust.
	/// </summary>
	IEnumerator elevatorDown () {
		yield return new WaitForSeconds (0f);	
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		canMove = true;
	}

	/// <summary>
	/// Scare 0: plays metal stress after 8 s and shows the body bags 10 s later. It neither
	/// restarts the car nor writes a scare key; both happen in elevatorContinueDown.
	/// </summary>
	IEnumerator showMaryElevator () {
		yield return new WaitForSeconds (8f);
		AudioSource.PlayClipAtPoint (metalStress, transform.position);
		yield return new WaitForSeconds (10f);
		foreach (Transform child in transform.parent.FindChild("BodyBag01"))
		{
			child.gameObject.SetActive(true);
		}
		foreach (Transform child in transform.parent.FindChild("BodyBag02"))
		{
			child.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Waits 1.8 s in total, then starts the second leg and records ElevatorScare01.
	/// </summary>
	IEnumerator elevatorContinueDown () {
		yield return new WaitForSeconds (0.8f);
		yield return new WaitForSeconds (1f);
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint (doorClose, transform.position);
		canMove = true;
		continueElevator = true;
		randomScareInProgress = false;
		PlayerPrefs.SetInt ("ElevatorScare01", 1);
	}

	/// <summary>
	/// Scare 1 only plays sounds and waits, resuming the car 18 s after the stop.
	/// </summary>
	IEnumerator suddenStopElevator (){
		yield return new WaitForSeconds (8f);
		AudioSource.PlayClipAtPoint (metalStress, transform.position);
		yield return new WaitForSeconds (10f);
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint (doorClose, transform.position);
		canMove = true;
		continueElevator = true;
		randomScareInProgress = false;
		PlayerPrefs.SetInt ("ElevatorScare02", 1);
	}

	/// <summary>
	/// Scare 2 plays the AudioSource on Side05 at once and resumes the car 13 s after the stop.
	/// </summary>
	IEnumerator whisperElevator () {
		transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild ("Side05").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (8f);
		AudioSource.PlayClipAtPoint (metalStress, transform.position);
		yield return new WaitForSeconds (5f);
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint (doorClose, transform.position);
		canMove = true;
		continueElevator = true;
		randomScareInProgress = false;
		PlayerPrefs.SetInt ("ElevatorScare03", 1);
	}

	/// <summary>
	/// Scare 3 shows the MaryCrawl children and plays the MaryCrawlScare animation 18 s in. It
	/// resumes the car 5.8 s later, hides the children 5 s after that, and then records its key.
	/// </summary>
	IEnumerator maryCrawlElevator () {
		yield return new WaitForSeconds (8f);
		AudioSource.PlayClipAtPoint (metalStress, transform.position);
		yield return new WaitForSeconds (10f);
		foreach (Transform child in transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").FindChild ("MaryCrawl"))
		{
			child.gameObject.SetActive(true);
		}
		transform.parent.FindChild ("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").GetComponent<Animation>().Play();
		yield return new WaitForSeconds (5.8f);
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint (doorClose, transform.position);
		canMove = true;
		continueElevator = true;
		randomScareInProgress = false;
		yield return new WaitForSeconds (5f);
		foreach (Transform child in transform.parent.FindChild("Top").FindChild("Sides Tunnels").FindChild("MaryCrawlScare").FindChild ("MaryCrawl"))
		{
			child.gameObject.SetActive(false);
		}
		PlayerPrefs.SetInt ("ElevatorScare04", 1);
	}

	/// <summary>
	/// Scare 4 keeps the base trigger collider off while it waits, then restarts the car with
	/// elevatorSpeed 25. At a 0.02 s step the car lands in 0.8 s, before the crash effects that
	/// follow 1 s after the restart: the trigger returns along with 50 damage, a red flash and a
	/// heart shock.
	/// </summary>
	IEnumerator dropElevator (){
		transform.FindChild("Elevator Base Trigger").GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds (8f);
		AudioSource.PlayClipAtPoint (elevatorTwang, transform.position);
		yield return new WaitForSeconds (3.5f);
		AudioSource.PlayClipAtPoint (drop, transform.position);
		elevatorSpeed = 25;
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		canMove = true;
		continueElevator = true;
		randomScareInProgress = false;
		yield return new WaitForSeconds (1f);
		transform.FindChild("Elevator Base Trigger").GetComponent<Collider>().enabled = true;
		GetComponent<ParticleSystem>().Play ();
		Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
		Camera.main.GetComponent<Shake>().shake = 0.5f;
		AudioSource.PlayClipAtPoint (dropCrash, transform.position);
		Camera.main.transform.GetComponentInParent<Health>().Attack(50);
					CameraFade2.StartAlphaFade( Color.red, true, 0.5f, 0f );
					HeartRate.heartShock = true;
		PlayerPrefs.SetInt ("ElevatorScare05", 1);
	}

	/// <summary>
	/// Hotel ride, starting 3 s after elevatorHotel. It closes the door, disables the object named
	/// Elevator Base Trigger (found by global name, not under this car), re-enables the player's
	/// walker and starts moving. 5 s later it fades to black with ActivateScene as the callback, so
	/// StartLoading must already have run, and 3 s after that it lowers the music.
	/// </summary>
	IEnumerator elevatorHotelDown () {
		yield return new WaitForSeconds (3f);
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint (doorClose, transform.position);
		GameObject.Find ("Elevator Base Trigger").transform.GetComponent<Collider>().enabled = false;
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
		canMove = true;
		yield return new WaitForSeconds (5f);
		CameraFade2.StartAlphaFade( Color.black, false, 15, 0, () => { ActivateScene();} );
		yield return new WaitForSeconds (3f);
		MusicControl.volDown = true;
	}
}
