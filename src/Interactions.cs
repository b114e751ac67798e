/*
 * Handles the player's first-person interactions and the per-level scene setup. Start reads the
 * saved "Level" and scare flags from PlayerPrefs and, depending on the scene name, toggles rooms,
 * lights and sounds and queues messages on the Game Manager's TextDisplay and QueryDisplay lists.
 * Each Update casts a ray from the main camera to choose which crosshair OnGUI draws, then uses
 * the same ray to unlock, open or inspect whatever it hits while the mouse or Fire1 is held or
 * released. Holding the button on a locked door, chest or elevator wheel builds up the shared
 * lockCounterTimer; resetDoor zeroes it and stops the unlock effects on every tagged object that
 * LateUpdate collected once. Collision and trigger callbacks apply hazard damage, water state,
 * one-off scares and the fall restart, which passes a flag to the next Dungeon Start through the
 * static forceRestart.
 */
using UnityEngine;
using Pathfinding;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Behaviour depends on the name of the GameObject this sits on. "ThePlayer" gets the dungeon
/// crosshair and the lock, brick and chest interactions, while "ThePlayer02" gets the room and
/// station interactions. Start and the timers branch on Application.loadedLevelName instead.
/// </summary>
public class Interactions : MonoBehaviour {
                
	/// <summary>
	/// Re-read from Camera.main on every Update before the ray is built, so the ray follows
	/// whichever camera is currently main.
	/// </summary>
	protected Transform cam;
	
	/// <summary>
	/// Starts at the camera and points along its forward axis; every raycast in Update reuses this
	/// one ray with a range of either 1.0 or 1.2 units.
	/// </summary>
	protected Ray ray;
	
	/// <summary>
	/// Filled by each Physics.Raycast in Update; every cast overwrites it, so each block reads only
	/// the hit of the cast it is nested in.
	/// </summary>
	protected RaycastHit hit;
	
	/// <summary>
	/// Limits every interaction raycast to the selected layers; objects on other layers are never
	/// highlighted or clickable.
	/// </summary>
	public LayerMask myLayerMask;
	
	/// <summary>
	/// Seconds the use button has been held on the current lockable. One value serves doors, chests
	/// and elevator wheels; it grows by Time.deltaTime per held frame and goes back to 0 only in
	/// resetDoor. It is compared with each object's lockCounter, so a lockCounter of 3 needs about
	/// three seconds of continuous holding.
	/// </summary>
	public float lockCounterTimer;
	
	/// <summary>
	/// Filled once by LateUpdate with every object tagged Door, Chest or Elevator Wheel; resetDoor
	/// walks these three arrays to pause and hide the unlock effects.
	/// </summary>
	protected GameObject[] doorList;
	
	protected GameObject[] chestList;
	
	protected GameObject[] elevatorList;
	
	protected bool mouseButtonDown;
	
	protected bool chestShocked;
	
	public bool onElevator;
	
	public bool onFenceSteam;
	
	public bool onTrain;
	
	public bool onGrass;
	
	/// <summary>
	/// Set after LateUpdate's single collection pass. Until then resetDoor skips its loops, so in
	/// the very first frame it only zeroes the timer.
	/// </summary>
	protected bool listComplete;
	
	/// <summary>
	/// Seconds until a mimic door may scare again. Update counts it down to exactly 0 in the
	/// Dungeon scene, the unlock code only scares when it equals 0, and a scare reloads it with 480
	/// to 600.
	/// </summary>
	public float doorScareTimer;
	
	/// <summary>
	/// Seeded in Start with 180 to 240 seconds and counted down in the Dungeon scene; nothing else
	/// in this component reads it.
	/// </summary>
	public float doorBladeTimer;
	
	public bool bladeInprogress;
	
	/// <summary>
	/// fenceSteamTimer, sparkTimer, maryFlashTimer and skeletonFallTimer follow the same pattern:
	/// seeded in Start and counted down to 0 in Update while in the Dungeon scene.
	/// </summary>
	public float fenceSteamTimer;
	
	public float sparkTimer;
	
	public float maryFlashTimer;
	
	/// <summary>
	/// Read when the button is released on a dummy skeleton: while it is above 0 the skeleton only
	/// shows its query text, and at 0 the skeleton is sent action 6.
	/// </summary>
	public float skeletonFallTimer;
	
	public float deadSkeletonTimer;
	
	public bool deadSkeletonAwake;
	
	/// <summary>
	/// Gates the door-banging trigger in OnTriggerStay, which fires only when this is exactly 0 and
	/// then reloads it with 360 to 480 seconds.
	/// </summary>
	public float doorBangTimer;
	
	/// <summary>
	/// Base damage for spikes, the fire blocker, coal, the firewall and lava; the Spikes02 floor
	/// deals twice this, 100, as fall damage.
	/// </summary>
	protected int spikeDamage = 50;
	
	//----------------------     LOAD TEXTURES    ----------------------------
	
	public Texture crosshair1;
	
	/// <summary>
	/// crosshair1 is drawn while crosshairHit1 is set (something to use), crosshair2 while
	/// crosshairHit2 is set (something to inspect), and crosshair3 when neither flag is set.
	/// </summary>
	public Texture crosshair2; 
	
	public Texture crosshair3; 
	
	protected bool crosshairHit1;
	
	protected bool crosshairHit2;
	
	
	//----------------------     DE clare SOUND  ----------------------------
	
	public string timeDate;
	
	public AudioClip frightenedBreathingSound;
	
	/// <summary>
	/// Cached in Start. The mouse-up handlers push query text through this reference, while most
	/// other code looks the Game Manager up again by name.
	/// </summary>
	protected GameObject GameManager;
	
	protected Vector3 mousePos;
	
	/// <summary>
	/// Holds the newspaper most recently picked up; its renderer and collider are switched off at
	/// pickup.
	/// </summary>
	protected GameObject selectedNewspaper;
	
	public AudioClip exitSwitchSound;
	
	public int lampCount;
	
	/// <summary>
	/// Running child index used for the level 5 crying-painting pick. It starts at 0 on each new
	/// instance and goes up by one per hallway picture.
	/// </summary>
	protected int cryingPicture;
	
	public AudioClip introMusicBox;
	
	public AudioClip introShock;
	
	/// <summary>
	/// Static, so it survives the scene load started by the fall reset. OnTriggerEnter sets it, the
	/// dungeon crosshair code is skipped while it is set, and the next Dungeon Start shows two
	/// notes and clears it.
	/// </summary>
	protected static bool forceRestart;
	
	
	//-------------------  DECLARE SOUND  -----------------------
	
	protected bool chimeOnce;
	
	/// <summary>
	/// chimeOnce makes the hourly chime fire once during second 0 of the hour and re-arms it at
	/// second 1.
	/// </summary>
	public AudioClip chimeSound;
	
	public bool globalAgro;
	
	
	/// <summary>
	/// Shared outcome for a level whose scare flag is already 1. It queues one of six random note
	/// pairs, hides the six numbered rooms and the hallway set pieces, and switches the normal
	/// lights on.
	/// </summary>
	void roomsClosed()
	{
	// The int overload excludes the upper bound, so the value 0 to 5 selects one of the six cases;
	// for example, 3 queues the nightmare pair.
	switch(Random.Range(0, 6))
		{
		case 0:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I'm..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Still Alive...");
			
			break;
		
		case 1:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What just happened...");
			
			break;
		case 2:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Why won't this end..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Please let it end...");
			
			break;
		case 3:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I've been having the same nightmare..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...but it always feels real");
			
			break;
		case 4:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What a terrible dream..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...I should get out of my room");
			
			break;
		case 5:
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Oh my god..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...I'm still ok");
			
			break;
		}
		
		// GameObject.Find returns null when no active object has that name, so each guard skips
		// anything already hidden or absent instead of throwing.
		if(GameObject.Find("Room 313") != null)
		{		
		GameObject.Find("Room 313").gameObject.SetActive(false);
		}
		if(GameObject.Find("Room 304") != null)
		{	
		GameObject.Find("Room 304").gameObject.SetActive(false);
		}
		if(GameObject.Find("Room 311") != null)
		{	
		GameObject.Find("Room 311").gameObject.SetActive(false);
		}
		if(GameObject.Find("Room 302") != null)
		{	
		GameObject.Find("Room 302").gameObject.SetActive(false);
		}
		if(GameObject.Find("Room 306") != null)
		{
		GameObject.Find("Room 306").gameObject.SetActive(false);
		}
		if(GameObject.Find("Room 308") != null)
		{	
		GameObject.Find("Room 308").gameObject.SetActive(false);
		}
		
		if(GameObject.Find("Hallway Fire") != null)
		{	
		GameObject.Find("Hallway Fire").gameObject.SetActive(false);
		}
		// Lights is the only object here that is switched on; Lights Off is switched off so the
		// two sets are not shown together.
		if(GameObject.Find("Lights") != null)
		{	
		GameObject.Find("Lights").gameObject.SetActive(true);
		}
		if(GameObject.Find("Lights Off") != null)
		{	
		GameObject.Find("Lights Off").gameObject.SetActive(false);
		}
		if(GameObject.Find("Hallway Pictures") != null)
		{	
		GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
		}
		if(GameObject.Find("Hallway Ball") != null)
		{	
		GameObject.Find("Hallway Ball").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs once per scene load and branches on Application.loadedLevelName. The Main, Dungeon,
	/// End, Continue and Limbo blocks are independent, and the scare timers at the end are seeded
	/// in every scene.
	/// </summary>
	void Start()
	{
		GameManager = GameObject.Find("Game Manager");
		
		// In Main the player is frozen and the alarm plays; all level-specific setup waits for the
		// fade's callback.
		if(Application.loadedLevelName == "Main")
		{
		// Both controls stay off until the callback passed to CameraFade below turns them back on.
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
		
		Camera.main.GetComponent<SmoothMouseLook>().enabled = false;
		
		//-------------------  TURN LEVEL LOOP --------------------------
        if(PlayerPrefs.GetInt("Level") == 0)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save is moved to level
            // 100, the value the Dungeon branch treats as the intro.
            PlayerPrefs.SetInt("Level",100);
        }
		//-------------------  EMPTY BACKPACK  --------------------------
		Inventory.Reset();
		
		// Format is day, full month name, a line break, then hour, minutes and AM or PM; the
		// result is queued as a note once the fade callback runs.
		timeDate = System.DateTime.Now.ToString("d MMMM\nh:mmtt");
		
		
        // Plays only when the alarm is not already playing, so it is not restarted from the
        // beginning.
        if (GameObject.Find("Alarm").GetComponent<AudioSource>().isPlaying == false)
            {
        GameObject.Find("Alarm").GetComponent<AudioSource>().Play(); 
			}
		
        // Everything in this lambda runs in order: controls back on, breathing sound, music and
        // room sounds unmuted, alarm stopped, then the per-level blocks.
        CameraFade.StartAlphaFade( Color.black, true, 0.1f, 7,
			               () => {
								
				Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
				
				Camera.main.GetComponent<SmoothMouseLook>().enabled = true;
					
				AudioSource.PlayClipAtPoint(frightenedBreathingSound,transform.position);
				
			    GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
            	GameObject.Find("Alarm").GetComponent<AudioSource>().Stop();
			    // Reaches the Tulle audio through a fixed chain of child names under Room 307;
			    // renaming any object on this path breaks the lookup.
			    GameObject.Find("Room 307").transform.FindChild("Curtains").FindChild("___DUMMY_Curtains").FindChild("Tulle").GetComponent<AudioSource>().mute = false;
			    GameObject.Find("RockingChair").GetComponent<AudioSource>().mute = false;
				
				GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add(timeDate);
				
				// Each level N block checks "LevelNScare": 0 builds that level's first-visit
				// layout, and 1 falls through to roomsClosed. The level blocks are separate ifs,
				// but their conditions are mutually exclusive on the Level value.
				if(PlayerPrefs.GetInt("Level") == 1 && PlayerPrefs.GetInt("Level1Scare") == 0)
				{
				
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What a strange dream..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("...what does it mean?");
				
					// Unlike roomsClosed, these six lookups have no null guards, so each room must
					// be active in the scene when this runs.
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(false);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					
					if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
				}
				
				else if(PlayerPrefs.GetInt("Level") == 1 && PlayerPrefs.GetInt("Level1Scare") == 1)
				{
					// roomsClosed serves every level from 1 to 7 once that level's scare flag is
					// 1.
					roomsClosed();
				}
				
				//-------------------------------------  LEVEL 2  ---------------------------------------
				
				
				if(PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("Level2Scare") == 0)
				{
					// Level 2 first visit: Room 313 and Room 306 stay active, the 306 Trigger
					// child is disabled and 306 Audio is played directly.
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU HAVE THE KEY TO ROOM 313");  
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Why am I still here?"); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I have a key in my hands...");
				
					GameObject.Find("Room 313").gameObject.SetActive(true);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					
					GameObject.Find("Room 306").transform.FindChild("306 Trigger").gameObject.SetActive(false);
					GameObject.Find("306 Audio").GetComponent<AudioSource>().Play();
					
				if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
				}
				
				else if(PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("Level2Scare") == 1)
				{
					roomsClosed();
				}
				
				//-------------------------------------  LEVEL 3  ---------------------------------------
				
				
				if(PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 0)
				{
					// Level 3 first visit: Room 304 and Room 306 stay active, the light rays in
					// 306 are hidden, and the scratching audio is unmuted if present.
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU HAVE THE KEY TO ROOM 304");  
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I have another key..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should check out that room...");
				
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(true);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					GameObject.Find("Room 306").transform.FindChild("light-rays").gameObject.SetActive(false);
				
				if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
					if(GameObject.Find("Scratching") != null)
					{	
					GameObject.Find("Scratching").GetComponent<AudioSource>().mute = false;
					}
					
				}
				
				else if(PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 1)
				{
					roomsClosed();
				}
				
				//-------------------------------------  LEVEL 4  ---------------------------------------
				
				
				if(PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 0)
				{
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU HAVE THE KEY TO ROOM 311");  
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What does this all mean..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to find a way out");
				
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(true);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					GameObject.Find("Room 306").transform.FindChild("light-rays").gameObject.SetActive(false);
				
				if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					// Level 4 is the only first-visit layout that leaves Lights Off active
					// alongside Lights.
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(true);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
					
					// Unmutes the shower scene in Room 311 and marks Room 307's shower query done,
					// so that shower shows neither the inspect crosshair nor its query text when
					// clicked.
					GameObject.Find("Room 311").transform.FindChild("Mary Shower Idle").GetComponent<AudioSource>().mute = false;
					GameObject.Find("Room 311").transform.FindChild("Shower Particle System").GetComponent<AudioSource>().mute = false;
					
					GameObject.Find("Room 307").transform.FindChild("Shower").GetComponent<Query>().queryComplete = true;
					
				}
				
				else if(PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 1)
				{
					roomsClosed();
				}
				
				//-------------------------------------  LEVEL 5  ---------------------------------------
				
				
				if(PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level5Scare") == 0)
				{
					// The level 5 text depends on whether Level4Film was saved as 1; the hallway
					// ball is shown only when the film was found.
					if(PlayerPrefs.GetInt("Level4Film") == 1)
					{
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("FIND A WAY TO VIEW THE FILM");   
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What is on this film..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to see it");
						
						if(GameObject.Find("Hallway Ball") != null)
							{
							GameObject.Find("Hallway Ball").gameObject.SetActive(true);
							}
					}
					else
					{
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU DID NOT FIND ANY FILM ON FLOOR 4");
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I feel like I missed something...");
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Nevermind... I have to move on");
						
						if(GameObject.Find("Hallway Ball") != null)
							{
							GameObject.Find("Hallway Ball").gameObject.SetActive(false);
							}
					}
					
					// Level 5 keeps Room 302 and Room 306 active and shows the hallway pictures,
					// one of which is picked below to cry.
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(true);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					GameObject.Find("Room 306").transform.FindChild("light-rays").gameObject.SetActive(false);
				
				if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(true);
					}
					
					// Random.Range with ints excludes the upper bound, so this yields
					// 1..childCount, one frame to cry.
					int randomPicture = Random.Range(1, GameObject.Find("Hallway Pictures").transform.childCount+1); 
					
					// RANDOM CRYING FRAMES
					      foreach (Transform child in GameObject.Find("Hallway Pictures").transform)
							{
					
					        // Example: with four pictures and randomPicture 3, the third child
					        // visited by this loop gets the crying texture, plays its frame audio
					        // and is renamed Crying Painting; the other pictures are untouched.
					        cryingPicture += 1;
							if(cryingPicture == randomPicture)
							{
							child.FindChild("Mesh").FindChild("Frame").GetComponentInChildren<AudioSource>().Play();
						    child.FindChild("Mesh").FindChild("Frame").FindChild("Painting01").GetComponent<Renderer>().material.mainTexture = child.GetComponent<RandomPainting>().cryingPainting;			
							child.name = "Crying Painting";
							}
					        }
					
				}
				
				else if(PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level5Scare") == 1)
				{
					roomsClosed();
				}
				
				//-------------------------------------  LEVEL 6  ---------------------------------------
				
				
				if(PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 0)
					{
					// Level 6 mirrors level 5 but reads Level5Film; Room 306 and Room 308 are the
					// rooms left active.
					if(PlayerPrefs.GetInt("Level5Film") == 1)
					{
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("VIEW THE SECOND FILM");   
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I found a film...");  
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should go back to Room 306");
					}
					else
					{
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU DID NOT FIND ANY FILM ON FLOOR 5");
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I feel like I missed something...");
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Nevermind... I have to move on");
					}	
					
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(true);
					GameObject.Find("Room 306").transform.FindChild("light-rays").gameObject.SetActive(false);
					
				if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
					}
					
				else if(PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1)
					{
					roomsClosed();
					}
					
				//-------------------------------------  LEVEL 7  ---------------------------------------
					
					
				if(PlayerPrefs.GetInt("Level") == 7 && PlayerPrefs.GetInt("Level7Scare") == 0)
				{
					// Level 7 first visit switches to the fire variant: Hallway Fire active and
					// audible, pillar fires unmuted, normal lights off, the TV toggled and the
					// bear in the rocking chair looping.
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("GO BACK DOWN TO HELL"); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to go back down..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("It's the only choice I have");
				
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(true);
					GameObject.Find("Room 308").gameObject.SetActive(true);
					GameObject.Find("Room 306").transform.FindChild("light-rays").gameObject.SetActive(false);
					
						if(GameObject.Find("Hallway Fire") != null)
						{	
						GameObject.Find("Hallway Fire").gameObject.SetActive(true);
						}
						if(GameObject.Find("Hallway Fire") != null)
						{
						GameObject.Find("Hallway Fire").GetComponent<AudioSource>().mute = false;
						}
						if(GameObject.Find("Hallway Fire") != null)
						{
						GameObject.Find("Pillar Fire 01").GetComponent<AudioSource>().mute = false;
						}
						if(GameObject.Find("Hallway Fire") != null)
						{
						GameObject.Find("Pillar Fire 02").GetComponent<AudioSource>().mute = false;
						}
						if(GameObject.Find("Hallway Fire") != null)
						{
						GameObject.Find("Pillar Fire 03").GetComponent<AudioSource>().mute = false;
						}
						if(GameObject.Find("Hallway Fire") != null)
						{
						GameObject.Find("Hallway Fire").GetComponent<AudioSource>().Play();
						}
						if(GameObject.Find("Lights") != null)
						{	
						GameObject.Find("Lights").gameObject.SetActive(false);
						}
						if(GameObject.Find("Lights Off") != null)
						{	
						GameObject.Find("Lights Off").gameObject.SetActive(false);
						}
						if(GameObject.Find("Hallway Pictures") != null)
						{	
						GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
						}
						if(GameObject.Find("Hallway Ball") != null)
						{	
						GameObject.Find("Hallway Ball").gameObject.SetActive(false);
						}
						
						GameObject.Find("TV").GetComponent<TV>().tvSwitch();
						
						GameObject.Find("RockingChair").transform.FindChild("bear").GetComponent<AudioSource>().loop = true;
						// A negative pitch plays the clip backwards, and with loop on it keeps
						// repeating in reverse.
						GameObject.Find("RockingChair").transform.FindChild("bear").GetComponent<AudioSource>().pitch = -0.5f;
						GameObject.Find("RockingChair").transform.FindChild("bear").GetComponent<AudioSource>().Play();
				}
				else if(PlayerPrefs.GetInt("Level") == 7 && PlayerPrefs.GetInt("Level7Scare") == 1)
				{
					roomsClosed();
				}
				
				
				//-------------------------------------  LEVEL 8  ---------------------------------------
					
					
				if(PlayerPrefs.GetInt("Level") >= 8)
				{
					// Any level of 8 or more closes every room and turns the normal lights on; the
					// intro value 100 also passes this test.
					GameObject.Find("Room 313").gameObject.SetActive(false);
					GameObject.Find("Room 304").gameObject.SetActive(false);
					GameObject.Find("Room 311").gameObject.SetActive(false);
					GameObject.Find("Room 302").gameObject.SetActive(false);
					GameObject.Find("Room 306").gameObject.SetActive(false);
					GameObject.Find("Room 308").gameObject.SetActive(false);
					
					if(GameObject.Find("Hallway Fire") != null)
					{	
					GameObject.Find("Hallway Fire").gameObject.SetActive(false);
					}
					if(GameObject.Find("Lights") != null)
					{	
					GameObject.Find("Lights").gameObject.SetActive(true);
					}
					if(GameObject.Find("Lights Off") != null)
					{	
					GameObject.Find("Lights Off").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Pictures") != null)
					{	
					GameObject.Find("Hallway Pictures").gameObject.SetActive(false);
					}
					if(GameObject.Find("Hallway Ball") != null)
					{	
					GameObject.Find("Hallway Ball").gameObject.SetActive(false);
					}
				}
			
			});
		
		Debug.Log("LEVEL " + PlayerPrefs.GetInt("Level"));
		
		}
		
		// Fog is hidden in Main at every level, and the ember particles play only at level 7,
		// matching its fire layout.
		if(Application.loadedLevelName == "Main")
		{
		transform.FindChild("Fog").gameObject.SetActive(false);
		
			if(PlayerPrefs.GetInt("Level") == 7)
			{
			transform.FindChild("Ember").GetComponent<ParticleSystem>().Play();
			}
		}
		if(Application.loadedLevelName == "Dungeon")
		{
		
			// Set by the Fall Reset Trigger before the reload; clearing it here limits the notes
			// to one pair per fall.
			if(forceRestart)
			{
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What happened?"); 	
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Why are you keeping me here!");
			forceRestart = false;
			}
	
			// Levels 1 to 7 get a plain fade-in with no callback; level 100 gets the scripted
			// intro below, and level 9 has its own fade.
			if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || 
			PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || 
			PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || 
			PlayerPrefs.GetInt("Level") == 7)
			{
			CameraFade.StartAlphaFade( Color.black, true, 5, 0);	
			}
			
			// Intro run: the player is frozen, the music is pushed down and the music box plays.
			// The lambda undoes all three and queues the intro messages.
			if(PlayerPrefs.GetInt("Level") == 100)
			{
			//-------------------  FREEZE PLAYER  --------------------------
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			
			
			//-------------------  TURN TRAIN OFF -------------------------
		
			MusicControl.musicUp = false;
			MusicControl.musicDown = true;
			
			//-------------------  DECLARE SOUND ------------------------------
			AudioSource.PlayClipAtPoint(introMusicBox, transform.position);
			
			CameraFade4.StartAlphaFade( Color.black, true, 0.1f, 22, () => {
					
					//-------------------  DECLARE SOUND --------------------
					AudioSource.PlayClipAtPoint(introShock, transform.position);
					
					//-------------------  UNFREEZE PLAYER  --------------------------
					Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
					
					//-------------------  PULSE HEART  --------------------------
					HeartRate.heartShock = true;
					
					//-------------------  TURN TRAIN ON -------------------------
					MusicControl.musicUp = true;
					MusicControl.musicDown = false;
					
					//-------------------  DECLARE STRING  --------------------------
					GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("FIND ANOTHER ELEVATOR TO EXIT");  
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("It's so dark in here..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should look for some unused candles...");
					
						// tutorial1 is saved as 1 right after the hint, so the C key hint shows
						// once per save, not once per intro.
						if(PlayerPrefs.GetInt("tutorial1") == 0)
						{
						GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("Press C to Spark a Light"); 
						PlayerPrefs.SetInt("tutorial1",1);
						}
						
					});
			}
			
			
			// From level 4 to level 7 the dungeon fog is hidden and embers play; level 9 does the
			// same in its own block.
			if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
			{
			transform.FindChild("Fog").gameObject.SetActive(false);
	
			transform.FindChild("Ember").GetComponent<ParticleSystem>().Play();
			}
			
			// Level 9 fades in and forces the music up.
			if(PlayerPrefs.GetInt("Level") == 9)
			{
			CameraFade.StartAlphaFade( Color.black, true, 5, 0);
			
			MusicControl.musicUp = true;
			MusicControl.musicDown = false;
			
			transform.FindChild("Fog").gameObject.SetActive(false);
	
			transform.FindChild("Ember").GetComponent<ParticleSystem>().Play();
			}
		}
		
		
		// End scene: fade in, and unmute the music only when the saved level is 8.
		if(Application.loadedLevelName == "End")
		{
		CameraFade.StartAlphaFade( Color.black, true, 5, 0);
		
		if(PlayerPrefs.GetInt("Level") == 8)
			{
			GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
			}
		}
		
		// Continue scene: movement stays frozen until the callback, which unfreezes it and queues
		// four choice messages in order. Music and the grayscale image effect start immediately,
		// not after the fade.
		if(Application.loadedLevelName == "Continue")
		{
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
		
	   CameraFade.StartAlphaFade( Color.black, true, 15, 5,
			               () => {
								
		Camera.main.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
			   
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("CHOOSE YOUR PATH");  
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("ONE DOOR WILL LET YOU CONTINUE..."); 
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("THE OTHERS... WILL END IT HERE");
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("NOW CHOOSE");
		
			});
		
		GameObject.Find("Music").GetComponent<AudioSource>().mute = false; 
		
		Camera.main.GetComponent<Grayscale>().enabled = true;
		}	
		
		//-------------------  LIMBO  --------------------------
		
		if(Application.loadedLevelName == "Limbo")
		{
		
		//-------------------  FREEZE PLAYER  --------------------------
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
		
		// Limbo repeats the Main alarm pattern but re-enables only movement, since mouse look is
		// not turned off here.
		if(GameObject.Find("Alarm").GetComponent<AudioSource>().isPlaying == false)
            {
        GameObject.Find("Alarm").GetComponent<AudioSource>().Play(); 
			}
		
        CameraFade.StartAlphaFade( Color.black, true, 0.1f, 7,
			               () => {
								
		Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
				
		AudioSource.PlayClipAtPoint(frightenedBreathingSound,transform.position);
				
		GameObject.Find("Music").GetComponent<AudioSource>().mute = false;
        GameObject.Find("Alarm").GetComponent<AudioSource>().Stop();
		// Unmutes the blood pool and the chain sounds under Chains01 to Chains03, each reached
		// through a child named Chains.
		GameObject.Find("Blood Pool").GetComponent<AudioSource>().mute = false;
			
		GameObject.Find("Chains01").transform.FindChild("Chains").GetComponent<AudioSource>().mute = false;
		GameObject.Find("Chains02").transform.FindChild("Chains").GetComponent<AudioSource>().mute = false;
		GameObject.Find("Chains03").transform.FindChild("Chains").GetComponent<AudioSource>().mute = false;
		
			//-------------------  DECLARE STRING --------------------------
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU DID NOT FIND ALL THE ANSWERS YOU SEEK");  
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("YOU WILL REMAIN HERE WITH ME..."); 
		GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("...IN ROOM 308");
		
		});
		}
		//-------------------  END LIMBO  --------------------------
		
		
		//-------------------  RANDOMIZE SCARES  --------------------------
		
		doorScareTimer = Random.Range(240f, 360f);
		// Runs in every scene, but Update counts these down only in the Dungeon scene. The float
		// Random.Range includes both ends, so fenceSteamTimer, for example, lands between 60 and
		// 120 seconds.
		doorBladeTimer = Random.Range(180f, 240f);
		fenceSteamTimer = Random.Range(60f, 120f);
		maryFlashTimer = Random.Range(60f, 120f);
		skeletonFallTimer = Random.Range(60f, 120f);
		
		// Level 9 gets a shorter first wait, and in Update its countdown is never paused.
		if(PlayerPrefs.GetInt("Level") != 9)
		{
		deadSkeletonTimer = Random.Range(300f, 420f);
		}
		else
		{
		deadSkeletonTimer = Random.Range(60f, 120f);
		}
		
		sparkTimer = Random.Range(120f, 240f);
		doorBangTimer = Random.Range(240f, 360f);
		}
		
	/// <summary>
	/// Collects the tagged doors, chests and elevator wheels on the first LateUpdate; objects
	/// created later are not added.
	/// </summary>
	void LateUpdate()
	{
		// Each array is filled only while it is null, and listComplete stops the whole block after
		// one pass. A scene with no tagged objects yields empty arrays, which resetDoor loops over
		// without doing anything.
		if(!listComplete)
		{
		if(doorList == null)
		{
			doorList = GameObject.FindGameObjectsWithTag("Door");
		}
		if(chestList == null)
		{
			chestList = GameObject.FindGameObjectsWithTag("Chest");
		}
		if(elevatorList == null)
		{
			elevatorList = GameObject.FindGameObjectsWithTag("Elevator Wheel");
		}
		listComplete = true; // Flag that we did it once. (never do this again.)
		}
		
	}
		
	/// <summary>
	/// Per frame: in the Dungeon scene, count down the timers and run the hourly chime. Then cast
	/// the camera ray to set the crosshair flags, handle the held button (closing views, unlocking,
	/// opening, bricks), and finally handle the button release (inspect, pick up, toggle).
	/// </summary>
	void Update()
	{
		if(Application.loadedLevelName == "Dungeon")
		{
		//-------------------  DOOR  --------------------------
		if(doorScareTimer > 0.0f)
		{
			// Each countdown subtracts the frame time and may dip slightly below 0; the next
			// frame's else clamps it to exactly 0, which the == 0.0f checks elsewhere rely on.
			// Example: 0.01 minus a 0.016 frame gives -0.006, and the following frame sets 0.
			doorScareTimer -= 1 * Time.deltaTime;
		}
		else
		{
			doorScareTimer = 0.0f;
		}
		
		if(doorBladeTimer > 0.0f)
		{
			doorBladeTimer -= 1 * Time.deltaTime;
		}
		else
		{
			doorBladeTimer = 0.0f;
		}
		
		//-------------------  FENCE STEAM  --------------------------
		if(fenceSteamTimer > 0.0f)
		{
			fenceSteamTimer -= 1 * Time.deltaTime;
		}
		else
		{
			fenceSteamTimer = 0.0f;
		}
		
		//-------------------  MARY FLASH  --------------------------
		if(maryFlashTimer > 0.0f)
		{
			maryFlashTimer -= 1 * Time.deltaTime;
		}
		else
		{
			maryFlashTimer = 0.0f;
		}
		
		//-------------------  SKELETON FALL  --------------------------
		if(skeletonFallTimer > 0.0f)
		{
			skeletonFallTimer -= 1 * Time.deltaTime;
		}
		else
		{
			skeletonFallTimer = 0.0f;
		}
		
		//-------------------  ALTERNATE DEAD BODIES  --------------------------
		if(PlayerPrefs.GetInt("Level") != 9)
		{
			// While Mary or the Ghost exists, or the skeleton is already awake, the timer is
			// paused; it counts down otherwise and clamps at 0.
			if((deadSkeletonTimer > 0.0f) 
			&& GameObject.Find("Mary") == null
			&& GameObject.Find("Ghost") == null
			&& deadSkeletonAwake == false)
			{
				deadSkeletonTimer -= 1 * Time.deltaTime;
			}
			else if(deadSkeletonTimer <= 0.0f)
			{
				// While paused with time left, neither branch runs and the value is kept.
				deadSkeletonTimer = 0.0f;
			}
		}
		else
		{
			if(deadSkeletonTimer > 0.0f)
			{
				deadSkeletonTimer -= 1 * Time.deltaTime;
			}
			else
			{
				deadSkeletonTimer = 0.0f;
			}
		}
		//<----------------------------------------------------------
		if(sparkTimer > 0.0f)
		{
			sparkTimer -= 1 * Time.deltaTime;
		}
		else
		{
			sparkTimer = 0.0f;
		}
		
		//<------------------ DOOR BANGING ---------------------------
		

		if(doorBangTimer > 0.0f)
		{
			doorBangTimer -= 1 * Time.deltaTime;
		}
		else
		{
			doorBangTimer = 0.0f;
		}

		
		//<---------------- CLOCK ----------------------
		if(System.DateTime.Now.Minute == 0)
		{
		// Uses the system clock, not game time. At minute 0, the first frame in second 0 queues
		// the time as a note and chimes, and chimeOnce blocks the other frames of that second.
		if(System.DateTime.Now.Second == 0 && chimeOnce == false)
			{
			chimeOnce = true;
			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add(System.DateTime.Now.ToString("h:mmtt"));
			AudioSource.PlayClipAtPoint(chimeSound,transform.position);
			}
		}
		
		
		if(System.DateTime.Now.Minute == 0)
		{
		// Re-arms the chime during second 1 so the next hour can chime; if no frame lands in that
		// second, the flag stays set.
		if(System.DateTime.Now.Second == 1 && chimeOnce == true)
			{
			chimeOnce = false;
			}
		}
		}
		
		//<-------------  END CLOCK ------------------->
		
		
		cam = Camera.main.transform;
		// Built outside the Dungeon check, so crosshairs and clicks work in every scene.
		ray = new Ray(cam.position, cam.forward);

	//---------------------------- CROSSHAIR ------------------------------
		
		if(this.gameObject.name == "ThePlayer")
		{
		// The dungeon player's crosshair is not updated while a fall restart is pending.
		if(forceRestart == false)
		{
		// The first pass at 1.0 units sets crosshairHit2 for inspectable objects; the ifs further
		// down this block can also set crosshairHit1 for usable ones.
		if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask))
		{
		
		// Because && binds tighter than ||, the artifact and level test applies only to the
		// Elevator Wheel term just before it, and every other name matches on its own. Example: a
		// wheel with Inventory.artifact 0 at level 2 matches through that term, and a non-exit
		// wheel at level 4 matches through the parenthesized term. The next line reads a Query
		// component from the hit collider.
		if(hit.collider.transform.parent.gameObject.name == "Skeleton"
		|| hit.collider.gameObject.name == "Picture01" 
		|| hit.collider.gameObject.name == "Picture02" 
		|| hit.collider.gameObject.name == "Picture03" 
		|| hit.collider.gameObject.name == "Picture04" 
		|| hit.collider.gameObject.name == "Picture05" 
		|| hit.collider.gameObject.name == "Picture06" 
		|| hit.collider.gameObject.name == "Picture07" 
		|| hit.collider.gameObject.name == "Painting01" 
		|| hit.collider.gameObject.name == "Painting02" 
		|| hit.collider.gameObject.name == "Painting03" 
		|| hit.collider.gameObject.name == "Painting04" 
		|| hit.collider.gameObject.name == "Painting05" 
		|| hit.collider.gameObject.name == "Elevator Wheel"  
		&& Inventory.artifact == 0
		&& (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
		|| (hit.collider.gameObject.name == "Elevator Wheel" && !(hit.collider.transform.parent.GetComponentInParent<Elevator>().elevatorExit) && (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 100)) 
		|| hit.collider.gameObject.name == "Exit Bar Blocker"
		|| hit.collider.transform.parent.gameObject.name == "LootChalice(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootGold(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootVase(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootBowl(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootPlate(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootBag(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootScrap(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootSpanner(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootSkull(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootBook01(Clone)" 
		|| hit.collider.transform.parent.gameObject.name == "LootBook02(Clone)" 
		|| hit.collider.transform.parent.gameObject.name == "LootBook03(Clone)"
		|| hit.collider.transform.parent.gameObject.name == "LootBook04(Clone)"
		|| hit.collider.gameObject.name == "Artifact Item"
		)
		
    	{
		//---------------------------- CROSSHAIR ------------------------------
		if(hit.collider.GetComponent<Query>().queryComplete == false)
		{
		// An object not yet inspected switches to the inspect crosshair; once its query is
		// complete, neither flag is changed here.
		crosshairHit1 = false;
		crosshairHit2 = true;
		}
		}
		else
		{
		// Any other hit first clears both flags, and the checks below may set crosshairHit1 again.
		crosshairHit1 = false;
		crosshairHit2 = false;
		}
		//---------------------------- CROSSHAIR ------------------------------
		if(hit.collider.gameObject.name == "Door" 
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-open"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-close"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-bangs"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-talking"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-rattle"))
		&& !(((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-spikes")) || ((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-spikes02")))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-scream"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("metal-door-bash")))
			{
			// A metal door shows the use crosshair only when none of the listed door animations is
			// playing, so doors that are opening, closing or mid-scare show no prompt.
			crosshairHit1 = true;
		}
		
		// Bricks show the prompt only until their wall's fallOnce is set.
		if(hit.collider.gameObject.name == "Brick" && !hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce)
		{
		crosshairHit1 = true;
		}
		
		// A chest prompts while it is closed and neither opening nor shocking; an unlocked but
		// closed chest still prompts.
		if(hit.collider.gameObject.name == "Chest" 
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("chest-open"))
		&& !((hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("chest-shock"))
		&& !((hit.collider.gameObject.transform).GetComponent<Chest>().open))
		{
		crosshairHit1 = true;
		}
		
		if(hit.collider.gameObject.name == "Elevator Wheel" 
		&& hit.collider.transform.parent.GetComponentInParent<Elevator>().elevatorExit)
		{
		// The exit wheel can be used with the artifact, or without it on levels 4, 5 and the intro
		// level 100.
		if(Inventory.artifact == 1 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 100)
		{
		crosshairHit1 = true;
		}
		}
		
		// Pickups prompt only while no newspaper, map or note view is open.
		if(hit.collider.gameObject.name == "Newspaper Item" 
		&& !NewspaperCam.theNewspaper 
		&& !MapCam.theMap 
		&& !NoteCam.theNote)
		{
		crosshairHit1 = true;
		}
		
		if(hit.collider.gameObject.name == "Candle Item" 
		&& !NewspaperCam.theNewspaper 
		&& !MapCam.theMap 
		&& !NoteCam.theNote)
		{
		crosshairHit1 = true;
		}
		
		if(hit.collider.gameObject.name == "Note Item" 
		&& !NewspaperCam.theNewspaper 
		&& !MapCam.theMap 
		&& !NoteCam.theNote)
		{
		crosshairHit1 = true;
		}
		//------------- EXIT SWITCH ------------------------
		
		if(hit.collider.gameObject.name == "ExitSwitch"
		&& GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen == false)
		{
		// The exit switch prompts until the Exit Bar Blocker reports exitOpen; the blocker is
		// found by name every frame.
		crosshairHit1 = true;
		}
		
		if(hit.collider.gameObject.name == "Wood Door Fake"
		&& !hit.collider.GetComponent<Query>().queryComplete)
		{
		crosshairHit1 = true;
		}
		
		// Lamps and drawers always prompt, with no state check.
		if(hit.collider.gameObject.name == "Lamp" 
		|| hit.collider.gameObject.name == "Draw1" 
		|| hit.collider.gameObject.name == "Draw2" 
		|| hit.collider.gameObject.name == "Draw3")
		{
		crosshairHit1 = true;
		}
		
		}
		else
		{
		// When nothing lies within 1.0 units, both flags are cleared.
		crosshairHit1 = false;
		crosshairHit2 = false;
		} 
		
		
		// This is the same ray extended to 1.2 units, so any hit in the first cast also hits here,
		// and the else clears the flags only when both casts miss. A standing brick between 1.0
		// and 1.2 units away still gets the use crosshair.
		if(Physics.Raycast(ray, out hit, 1.2f, myLayerMask))
		{
		if(hit.collider.gameObject.name == "Brick" && !hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce)
		{
		crosshairHit1 = true;
		}
		}
		else
		{
		crosshairHit1 = false;
		crosshairHit2 = false;
		}
		}
		}
		
		// For the room and station player, a single 1.0 unit cast sets crosshairHit2 for
		// inspectable props, then crosshairHit1 for usable ones.
		if(this.gameObject.name == "ThePlayer02") // non dungeon
		{
		if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask))
		{ 
		
		// && binds tighter than ||, so each name is paired with its own check; the Mirror uses
		// MirrorHands.startSlide instead of a Query.
		if(hit.collider.gameObject.name == "Station Map" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "ToyTrain" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Tulle" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Mirror" && !hit.collider.gameObject.GetComponent<MirrorHands>().startSlide
		|| hit.collider.gameObject.name == "Bear" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "RockingChair" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Blocked Bars Door" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Painting01" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Painting02" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "Painting03" && !hit.collider.GetComponent<Query>().queryComplete
		)
    	{
		crosshairHit2 = true;
		}
		else
		{
		// Any other hit clears both flags before the use check below.
		crosshairHit1 = false;
		crosshairHit2 = false;
		} 
		
		// A main wood door prompts when its locked number is hidden or it is room 316, and it is
		// not animating. An elevator door prompts when it is not animating and not forceClose. The
		// fixtures after that prompt whenever hit, while Shower, PowerSwitch and Exit Station
		// Blocker prompt only until their state flips.
		if(hit.collider.gameObject.name == "Wood Door Main" 
		&& ((!hit.collider.gameObject.transform.GetComponent<Door>().showLockedNumber) 
		|| hit.collider.gameObject.transform.GetComponent<Door>().roomNumber == 316)
		&& !(hit.collider.gameObject.transform.parent.GetComponent<Animation>().IsPlaying("wood-door-open"))
		&& !(hit.collider.gameObject.transform.parent.GetComponent<Animation>().IsPlaying("wood-door-close"))
		|| hit.collider.gameObject.name == "Elevator Door"
		&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("elevator-door-open"))
		&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("elevator-door-close"))
			&& !(hit.collider.gameObject.transform.GetComponent<Door>().forceClose)
		|| hit.collider.gameObject.name == "TV"
		|| hit.collider.gameObject.name == "Radio"
		|| hit.collider.gameObject.name == "Lamp"
		|| hit.collider.gameObject.name == "Draw1"
		|| hit.collider.gameObject.name == "Draw2"
		|| hit.collider.gameObject.name == "Draw3"
		|| hit.collider.gameObject.name == "Sink"
		|| hit.collider.gameObject.name == "Toilet"
		|| hit.collider.gameObject.name == "Shower" && !hit.collider.GetComponent<Query>().queryComplete
		|| hit.collider.gameObject.name == "PowerSwitch" && !GameObject.Find("PowerSwitch").GetComponent<StaffPower>().powerOn
		|| hit.collider.gameObject.name == "Projector"
		|| hit.collider.gameObject.name == "Exit Station Blocker" && !hit.collider.GetComponent<Query>().queryComplete)
			{
			crosshairHit1 = true;
			}
		else
		{
		}
		}
		else
		{
		// Missing everything clears both flags.
		crosshairHit1 = false;
		crosshairHit2 = false;
		}
		}
		
		//-------------------------------------------------------------
		//------------------- Close Newspaper -------------------------
		//--------------------------------------------------------------
		if(Input.GetMouseButton(0) || Input.GetButton("Fire1"))
		{
        // Any held frame closes an open newspaper once NewspaperCam.newsTimeout allows it, and
        // reports the find. Because theNewspaper goes false, this is reported only once per
        // newspaper.
        if(NewspaperCam.theNewspaper && NewspaperCam.newsTimeout == true)
			{
  			NewspaperCam.theNewspaper = false;
			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("OPTIONAL NEWSPAPER FOUND");  
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("This looks really important..."); 
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should keep hold of it");
			}
		}
		
		if(Input.GetMouseButton(0) || Input.GetButton("Fire1"))
		{
        // Notes close the same way, gated by NoteCam.timeout, with no message.
        if(NoteCam.theNote && NoteCam.timeout == true)
			{
  			NoteCam.theNote = false;
			}
		}
		//-------------------------------------------------------------
		//------------------- Close Newspaper -------------------------
		//-------------------------------------------------------------
		
		//<---------------------------- CLICK INTERACTION (NON DUNGEON) ------------------------------>		
		if(Input.GetMouseButton(0) || Input.GetButton("Fire1"))
		{
		// Held button on a room object: wood and elevator doors toggle, locked doors report, and
		// the power switch fires once.
		if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask) && this.gameObject.name == "ThePlayer02")
		{
			if(hit.collider.gameObject.name == "Wood Door Main" 
			&& !(hit.collider.gameObject.transform.parent.GetComponent<Animation>().IsPlaying("wood-door-open"))
			&& !(hit.collider.gameObject.transform.parent.GetComponent<Animation>().IsPlaying("wood-door-close"))
			&& !(hit.collider.gameObject.transform.GetComponent<Door>().locked))
			{
			
		  // open is flipped first and the animation follows the new value; the IsPlaying guards
		  // above stop a held button from flipping it again while the clip runs.
		  hit.collider.gameObject.transform.GetComponent<Door>().open = !hit.collider.gameObject.transform.GetComponent<Door>().open;
		  
		  if(hit.collider.gameObject.transform.GetComponent<Door>().open)
		  {
			  	// Room 304 plays a whispering variant of the open.
			  	if(hit.collider.gameObject.transform.GetComponent<Door>().roomNumber == 304)
				{
		  		hit.collider.gameObject.transform.parent.GetComponent<Animation>().Play("wood-door-open-whisper");
		  		hit.collider.gameObject.transform.GetComponent<Door>().WoodDoorOpenWhisper();
				}
				else
				{
		  		hit.collider.gameObject.transform.parent.GetComponent<Animation>().Play("wood-door-open");
		  		hit.collider.gameObject.transform.GetComponent<Door>().WoodDoorOpen();
				}
		  }
			
		  if(!hit.collider.gameObject.transform.GetComponent<Door>().open)
		  {
		  hit.collider.gameObject.transform.parent.GetComponent<Animation>().Play("wood-door-close");
		  
		  hit.collider.gameObject.transform.GetComponent<Door>().WoodDoorClose();
		  }
			}
			
			// A locked door whose number is hidden calls WoodDoorLocked on every frame the button
			// is held on it.
			if(hit.collider.gameObject.name == "Wood Door Main" 
			&& hit.collider.gameObject.transform.GetComponent<Door>().locked
			&& !hit.collider.gameObject.transform.GetComponent<Door>().showLockedNumber)
			{
			hit.collider.gameObject.transform.GetComponent<Door>().WoodDoorLocked();
			}
			
			
			if(hit.collider.gameObject.name == "Elevator Door" 
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("elevator-door-open"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("elevator-door-close"))
			&& !(hit.collider.gameObject.transform.GetComponent<Door>().forceClose))
			{
			
		  hit.collider.gameObject.transform.GetComponent<Door>().open = !hit.collider.gameObject.transform.GetComponent<Door>().open;
		  
		  if(hit.collider.gameObject.transform.GetComponent<Door>().open)
		  {
		  hit.collider.gameObject.transform.GetComponent<Animation>().Play("elevator-door-open");
		  hit.collider.gameObject.transform.GetComponent<Door>().ElevatorDoorOpen();
					
					// Opening an elevator door on level 5 drops the hallway ball if one exists. On
					// levels 5 and 6 it also saves the scare flag when the previous floor's film
					// was not found, so the next Main setup at that level goes to roomsClosed.
					if(PlayerPrefs.GetInt("Level") == 5  && GameObject.Find("Hallway Ball"))
					{
					GameObject.Find("Hallway Ball").transform.FindChild("Beachball Drop").GetComponent<Animation>().Play("beachball-drop");
					}
					if(PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level4Film") == 0)
					{
					PlayerPrefs.SetInt("Level5Scare",1);
					}
					if(PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level5Film") == 0)
					{
					PlayerPrefs.SetInt("Level6Scare",1);
					}
					
		  }
			
		  if(!hit.collider.gameObject.transform.GetComponent<Door>().open)
		  {
			
		  hit.collider.gameObject.transform.GetComponent<Animation>().Play("elevator-door-close");
					
		  hit.collider.gameObject.transform.GetComponent<Door>().ElevatorDoorClose();
		  }
			}
			
			
			// The power switch fires once: powerOn is set at once, so the next held frame skips
			// this block.
			if(hit.collider.gameObject.name == "PowerSwitch" 
			&& !hit.collider.gameObject.GetComponent<StaffPower>().powerOn)
			{
			hit.collider.gameObject.GetComponent<Animation>().Play("exit-elevator-switch");
			AudioSource.PlayClipAtPoint(exitSwitchSound,hit.transform.position);
			AudioSource.PlayClipAtPoint(hit.collider.GetComponent<StaffPower>().lightsOut,transform.position);
			hit.collider.GetComponent<StaffPower>().powerOn = true;
			Camera.main.GetComponent<Shake>().shakeAmount = 0.08f; 
			Camera.main.GetComponent<Shake>().shake = 0.2f; 
			HeartRate.heartShock = true;
			
			    // After the white flash, the elevator door's collider is enabled and Level4Scare
			    // is saved, so later level 4 Main setups use roomsClosed.
			    CameraFade2.StartAlphaFade( Color.white, true, 0.5f, 0,
			             		() => {
					     
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Hmm..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("The lights are all blown..."); 
					GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Maybe the Elevator now works though... I should check");
					
					GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
					
					PlayerPrefs.SetInt("Level4Scare",1);
					
				});
			}
			}
			//-------------------------------------------------------------------------------------------------
			//-------------------------------------------------------------------------------------------------
			//=============================  INTERACTION (DUNGEON) ===========================================
			//-------------------------------------------------------------------------------------------------
			//-------------------------------------------------------------------------------------------------
			if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask) && this.gameObject.name == "ThePlayer")
			{
			//------------- Door ------------------------
			if(hit.collider.name == "Door" 
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-bangs"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-talking"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-rattle"))
			&& !((hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-spikes")) || (hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-spikes02")))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-scream"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-bash")))
			{ 
			// Locked metal door: the first frame of holding starts the sound, dials and unlock
			// animation, and every held frame adds time and advances the dials until
			// lockCounterTimer reaches the door's lockCounter.
			if(!hit.collider.gameObject.transform.GetComponent<Door>().unlocked)
			{
			// The door's audio acts as the "unlock in progress" marker; resetDoor pauses it, so
			// releasing and pressing again repeats this setup.
			if(!hit.collider.gameObject.transform.GetComponent<Door>().GetComponent<AudioSource>().isPlaying)
			{
			hit.collider.gameObject.transform.FindChild("Dial01").gameObject.SetActive(true);
			hit.collider.gameObject.transform.FindChild("Dial02").gameObject.SetActive(true);
			
			hit.collider.gameObject.transform.GetComponent<Door>().GetComponent<AudioSource>().Play();
			
			hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-unlocking");
		
           		// door scare when unlocking
				if(hit.collider.gameObject.transform.GetComponent<Door>().mimic 
					&& !hit.collider.gameObject.transform.GetComponent<Door>().doorScare
					&& doorScareTimer == 0.0f)
            	{
					// The mimic scare runs only on the frame the unlocking starts, and needs
					// doorScare still false and doorScareTimer at exactly 0. mimicOption 0 bangs,
					// 1 shows spikes (the spikes02 clip on levels 4 and 5), and 2 screams; any
					// other value scares nothing but still reloads the timer.
					if(hit.collider.gameObject.transform.GetComponent<Door>().mimicOption == 0)
					{
					hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-bangs"); 
					hit.collider.gameObject.transform.GetComponent<Door>().doorScare = true;
					}
					if(hit.collider.gameObject.transform.GetComponent<Door>().mimicOption == 1)
					{
						if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
						{
						hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-spikes02"); 
						}
						else
						{
						hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-spikes"); 
						}
					hit.collider.gameObject.transform.GetComponent<Door>().doorScare = true;
					}
					if(hit.collider.gameObject.transform.GetComponent<Door>().mimicOption == 2)
					{
					hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-scream");
					hit.collider.gameObject.transform.GetComponent<Door>().doorScare = true;
					}
				doorScareTimer = Random.Range(480f, 600f);
				}
			}
			// Checked before the timer is increased, so unlocking happens on the frame after the
			// timer first reaches lockCounter. GameStats counts the door once, because unlocked
			// keeps later frames out of this branch.
			if(lockCounterTimer >= hit.collider.gameObject.transform.GetComponent<Door>().lockCounter)
			{
			hit.collider.gameObject.transform.GetComponent<Door>().unlocked = true;
				
			hit.collider.gameObject.transform.FindChild("Dial01").gameObject.SetActive(false);
			hit.collider.gameObject.transform.FindChild("Dial02").gameObject.SetActive(false);
				
			GameStats.TotalDoors();
			}
				
			lockCounterTimer += 1 * Time.deltaTime;
				
			if(HeartRate.heartFast)
			{
			Camera.main.GetComponent<Shake>().shake = 0.5f; 
			// With a fast heartbeat the shake grows with progress: lockCounter 4 and timer 2 give
			// 2 / 4 / 100 = 0.005.
			Camera.main.GetComponent<Shake>().shakeAmount =  (lockCounterTimer/hit.collider.gameObject.transform.GetComponent<Door>().lockCounter)/100;
			}
				
			// InverseLerp clamps to 0..1, so _Cutoff tracks progress: timer 1 with lockCounter 4
			// writes 0.25, and anything past lockCounter writes 1.
			hit.collider.gameObject.transform.FindChild("Dial01").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<Door>().lockCounter, lockCounterTimer));
			hit.collider.gameObject.transform.FindChild("Dial02").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<Door>().lockCounter, lockCounterTimer));
			
			}
			
			else if(hit.collider.gameObject.transform.GetComponent<Door>().unlocked == true)
			{
			// An unlocked door toggles open on each held frame that passes the animation guards;
			// the unlock sound is stopped first.
			hit.collider.gameObject.transform.GetComponent<Door>().open = !hit.collider.gameObject.transform.GetComponent<Door>().open;
			
			hit.collider.gameObject.transform.GetComponent<Door>().GetComponent<AudioSource>().Stop();
				
			if(hit.collider.gameObject.transform.GetComponent<Door>().open)
			{
			hit.collider.gameObject.transform.GetComponent<Door>().DoorOpen();
			}
				
			if(!hit.collider.gameObject.transform.GetComponent<Door>().open)
			{
			hit.collider.gameObject.transform.GetComponent<Door>().DoorClose();
		    }
			}
			}
			
			//------------- Brick ------------------------
			if(hit.collider.gameObject.name == "Brick" 
			&& !hit.collider.transform.GetComponentInParent<BrickWall>().bricksFall
			)
			{
			// A standing brick is handed to physics and pushed along the player's forward axis
			// with a force of 40; brickTrigger notifies its wall.
			hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			hit.collider.gameObject.GetComponent<Rigidbody>().useGravity = true;  
			hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 40); 
			hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickTrigger();
			var brickVelocity = hit.collider.gameObject.GetComponent<Rigidbody>().velocity;
			// The scrape plays once per wall, because playingSound stays true after the first
			// clip. The clip is picked at random from brickScrapeSound with an index in
			// 0..Length-1.
			if(brickVelocity.sqrMagnitude > 0.2f && !hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().playingSound)
				{
				hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().playingSound = true;
				AudioSource.PlayClipAtPoint(hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickScrapeSound[Random.Range(0,hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickScrapeSound.Length)], hit.collider.gameObject.transform.position);
				}
			}
			
			//------------- BrickAction ------------------------
			if(hit.collider.gameObject.name == "Brick" 
			&& hit.collider.transform.GetComponentInParent<BrickWall>().bricksFall
			&& !(hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce) )
			{
			// Once the wall's bricksFall is set, the next held frame on any of its bricks frees
			// every sibling brick and blasts them away from the camera position. fallOnce and the
			// disabled parent collider make this a single event per wall, counted in GameStats.
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			foreach (Transform child in hit.collider.transform.parent.transform)
			{
			child.GetComponent<Rigidbody>().isKinematic = false;
			child.GetComponent<Rigidbody>().useGravity = true;   
			child.GetComponent<Rigidbody>().AddExplosionForce (50.0f, Camera.main.transform.position, 50.0f); 
			}
			
			Camera.main.GetComponent<Shake>().shake = 0.8f; 
			Camera.main.GetComponent<Shake>().shakeAmount = 0.04f; 
			
			hit.collider.transform.parent.GetComponent<AudioSource>().Play();
			hit.collider.transform.parent.GetComponent<ParticleSystem>().Play();
			
			hit.collider.transform.parent.GetComponent<Collider>().enabled = false;	
			hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce = true;
				
			GameStats.TotalSecretWalls();
			}
      
			//------------- Chest ------------------------
			if(hit.collider.gameObject.name == "Chest" 
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("chest-open"))
			&& !(hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("chest-shock")))
			{ 
			
			// Chests follow the door's hold-to-unlock pattern, with the mimic behaviour applied on
			// each held frame while the chest is still locked.
			if(!hit.collider.gameObject.transform.GetComponent<Chest>().unlocked)
			{
			if(!hit.collider.gameObject.transform.GetComponent<Chest>().GetComponent<AudioSource>().isPlaying)
			{
			hit.collider.gameObject.transform.FindChild("Dial01").gameObject.SetActive(true);
			hit.collider.gameObject.transform.FindChild("Dial02").gameObject.SetActive(true);
			
			hit.collider.gameObject.transform.GetComponent<Chest>().GetComponent<AudioSource>().Play();
			
			hit.collider.gameObject.transform.GetComponent<Animation>().Play("chest-unlocking");
			
			}
			
			if(hit.collider.gameObject.transform.GetComponent<Chest>().mimic)
				{
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 0)
				{
					// mimicOption 0 at level 4 or above: each frame draws a random threshold
					// between 0 and lockCounter, and once the timer meets it the timer jumps to
					// lockCounter, so the chest unlocks below in the same frame.
					if(lockCounterTimer >= Random.Range(0, hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter)
						&& PlayerPrefs.GetInt("Level") >= 4 )
					{
					lockCounterTimer = hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter;
					}
				}
				
				// Options 1 and 4 each fire once per chest, guarded by the chest's own
				// chestShocked, at a random point during the hold.
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 1
					&& !hit.collider.gameObject.transform.GetComponent<Chest>().chestShocked
					&& lockCounterTimer >= Random.Range(0, hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter))
				{
				hit.collider.gameObject.transform.GetComponent<Chest>().chestShocked = true;
				hit.collider.gameObject.transform.GetComponent<Animation>().Play("chest-shock");
				}
				
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 2)
				{
				// Option 2 makes the knocking echo louder as the hold goes on, with volume = timer
				// / lockCounter (1.5 of 3 gives 0.5), and adds shake and a heart shock every
				// frame; resetDoor silences it.
				hit.collider.gameObject.transform.GetComponent<Chest>().transform.FindChild("Knocking").transform.FindChild("Echo").GetComponent<AudioSource>().volume = (lockCounterTimer/hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter);
				
				Camera.main.GetComponent<Shake>().shake = 0.5f; 
				Camera.main.GetComponent<Shake>().shakeAmount =  (lockCounterTimer/hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter)/100;
				HeartRate.heartShock = true; 
				}
				
				// Option 3 hides the chest with a shock once the timer passes a random point in
				// the second half of lockCounter; artifact chests are exempt.
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 3
					&& lockCounterTimer >= Random.Range(hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter/2,hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter)
				  	&& !hit.collider.gameObject.transform.GetComponent<Chest>().artifactChest)
				{
				hit.collider.gameObject.transform.GetComponent<Chest>().ShockHideChest();
				}
						
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 4
					&& !hit.collider.gameObject.transform.GetComponent<Chest>().chestShocked
					&& lockCounterTimer >= Random.Range(0, hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter))
				{
				hit.collider.gameObject.transform.GetComponent<Chest>().chestShocked = true;
				hit.collider.gameObject.transform.GetComponent<Chest>().SpikeChest();
				}
				}
				// Reached on every locked-chest frame, including the frame where option 0 has just
				// set the timer to lockCounter. ChestUnlocked runs before unlocked is set.
				if(lockCounterTimer >= hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter)
				{	
			
				hit.collider.gameObject.transform.GetComponent<Chest>().ChestUnlocked();
				hit.collider.gameObject.transform.GetComponent<Chest>().unlocked = true;
				
				hit.collider.gameObject.transform.FindChild("Dial01").gameObject.SetActive(false);
				hit.collider.gameObject.transform.FindChild("Dial02").gameObject.SetActive(false);
				
				GameStats.TotalChests();
				}
				
			lockCounterTimer += 1 *  Time.deltaTime ;
		   
			if(HeartRate.heartFast)
			{
			Camera.main.GetComponent<Shake>().shake = 0.5f; 
			Camera.main.GetComponent<Shake>().shakeAmount =  (lockCounterTimer/hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter)/100;
			}	
					
			hit.collider.gameObject.transform.FindChild("Dial01").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter, lockCounterTimer));
			hit.collider.gameObject.transform.FindChild("Dial02").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<Chest>().lockCounter, lockCounterTimer));

			}
			
			
			else if(hit.collider.gameObject.transform.GetComponent<Chest>().unlocked == true)
			{
			// Each held frame on an unlocked chest flips open, but the animation, particles and
			// ChestOpen run only the first time it becomes open, guarded by playOnce.
			hit.collider.gameObject.transform.GetComponent<Chest>().open = !hit.collider.gameObject.transform.GetComponent<Chest>().open;
			hit.collider.gameObject.transform.GetComponent<Chest>().GetComponent<AudioSource>().Stop();
			
			if(hit.collider.gameObject.transform.GetComponent<Chest>().open && !hit.collider.gameObject.transform.GetComponent<Chest>().playOnce)
			{
			hit.collider.gameObject.transform.GetComponent<Chest>().playOnce = true;
				// Option 0 mimics reveal themselves with chest-scare when opened at level 4 or
				// above; every other chest plays chest-open.
				if(hit.collider.gameObject.transform.GetComponent<Chest>().mimic
					&& hit.collider.gameObject.transform.GetComponent<Chest>().mimicOption == 0
					&& PlayerPrefs.GetInt("Level") >= 4)
				{
				hit.collider.gameObject.transform.GetComponent<Animation>().Play("chest-scare");
				}
				else
				{
				hit.collider.gameObject.transform.GetComponent<Animation>().Play("chest-open");
				}
			hit.collider.gameObject.transform.GetComponent<ParticleSystem>().Play();
			hit.collider.gameObject.transform.GetComponent<Chest>().ChestOpen();
			}
			
			}
			
			}
			
			//------------- ElevatorSwitch ------------------------
			if(hit.collider.gameObject.name == "Elevator Wheel" 
			&& hit.collider.transform.parent.GetComponentInParent<Elevator>().elevatorExit)
			{
			
			// Same access rule as the crosshair; in addition, the Exit Bar Blocker must already be
			// open before the wheel can be unlocked.
			if(Inventory.artifact == 1 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 100)
		{
			
	 		if(GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen == true)
			{
			if(!hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().unlocked)
			{
			if(!hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().GetComponent<AudioSource>().isPlaying)
			{
			hit.collider.gameObject.transform.parent.FindChild("Dial01").gameObject.SetActive(true);
			hit.collider.gameObject.transform.parent.FindChild("Dial02").gameObject.SetActive(true);
			
			hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().GetComponent<AudioSource>().Play();
			
			hit.collider.gameObject.transform.GetComponent<Animation>().Play("elevator-wheel-unlock");
			}
			
			// The dials sit on the wheel's parent, unlike doors and chests, where they are
			// children of the hit object.
			if(lockCounterTimer >= hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().lockCounter)
			{
			hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().unlocked = true;
				
			hit.collider.gameObject.transform.parent.FindChild("Dial01").gameObject.SetActive(false);
			hit.collider.gameObject.transform.parent.FindChild("Dial02").gameObject.SetActive(false);
			}
				
			lockCounterTimer += 1 *  Time.deltaTime;
				
			if(HeartRate.heartFast)
			{
			Camera.main.GetComponent<Shake>().shake = 0.5f; 
			Camera.main.GetComponent<Shake>().shakeAmount =  (lockCounterTimer/hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().lockCounter)/100;
			}
					
			hit.collider.gameObject.transform.parent.FindChild("Dial01").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().lockCounter, lockCounterTimer));
			hit.collider.gameObject.transform.parent.FindChild("Dial02").GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp (0.0f, hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().lockCounter, lockCounterTimer));
			
			}
			
			else if(hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().unlocked == true)
			{
			// Only a change to open starts the elevator; a later held frame flips open back to
			// false with no further effect.
			hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().open = !hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().open;
				
			hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().GetComponent<AudioSource>().Stop();
				
			if(hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().open)
			{
			hit.collider.gameObject.transform.GetComponent<ElevatorSwitch>().ElevatorStart();
				}
			}
			}
			}
			}
			
			//------------- ExitSwitch ------------------------
			if(hit.collider.gameObject.name == "ExitSwitch" 
			&& GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().exitOpen == false)
			{
			// Guarded by exitOpen, so the switch stays usable until the Exit Bar Blocker reports
			// open; it also turns the music down.
			hit.collider.gameObject.GetComponent<Animation>().Play("exit-elevator-switch");
			AudioSource.PlayClipAtPoint(exitSwitchSound,hit.transform.position);
			GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().Open();
			MusicControl.musicUp = false;
			MusicControl.musicDown = true;
			}
			}
			else
			{
			// No dungeon hit within 1.0 units, or being the room player, abandons any unlock in
			// progress.
			resetDoor();
			}
		 
		 
			//=====  CLOSE - INTERACTION (DUNGEON) ===============================
			if(Physics.Raycast(ray, out hit, 1.2f, myLayerMask) && this.gameObject.name == "ThePlayer")
			{
			//------------- Brick ------------------------
			if(hit.collider.gameObject.name == "Brick" 
			&& !hit.collider.transform.GetComponentInParent<BrickWall>().bricksFall
				&& hit.collider.transform.parent.parent.name == "RoomFloorInside")
			{
			// At close range (1.2 units), bricks of a wall under RoomFloorInside are released and
			// pushed along the negative up axis with force 40, instead of forward.
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			hit.collider.gameObject.GetComponent<Rigidbody>().useGravity = true;   
			hit.collider.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * -40);
			hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickTrigger();
				
			var brickVelocity = hit.collider.gameObject.GetComponent<Rigidbody>().velocity;
			if(brickVelocity.sqrMagnitude > 0.2f && !hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().playingSound)
				{
				hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().playingSound = true;
				AudioSource.PlayClipAtPoint(hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickScrapeSound[Random.Range(0,hit.collider.gameObject.transform.GetComponentInParent<BrickWall>().brickScrapeSound.Length)], hit.collider.gameObject.transform.position);
				}
			}
			
			//------------- BrickAction ------------------------
			if(hit.collider.gameObject.name == "Brick" 
			&& hit.collider.transform.GetComponentInParent<BrickWall>().bricksFall
			&& !(hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce)
				&& hit.collider.transform.parent.parent.name == "RoomFloorInside")
			{
			// Floor walls collapse the same way as in the 1.0 unit branch, but are not counted in
			// GameStats.
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			foreach (Transform child in hit.collider.transform.parent.transform)
			{
			child.GetComponent<Rigidbody>().isKinematic = false;
			child.GetComponent<Rigidbody>().useGravity = true;   
			child.GetComponent<Rigidbody>().AddExplosionForce (50.0f, Camera.main.transform.position, 50.0f); 
			}
			
			Camera.main.GetComponent<Shake>().shake = 0.8f; 
			Camera.main.GetComponent<Shake>().shakeAmount = 0.04f; 
			
			hit.collider.transform.parent.GetComponent<AudioSource>().Play();
			hit.collider.transform.parent.GetComponent<ParticleSystem>().Play();
			
			hit.collider.transform.parent.GetComponent<Collider>().enabled = false;	
			hit.collider.transform.GetComponentInParent<BrickWall>().fallOnce = true;
			}
			}
			else
			{
			// A miss at 1.2 units also resets the unlock.
			resetDoor();
			}
			}
			else
			{
			// With the button up, every frame resets the unlock timer and effects, so holding must
			// be continuous.
			resetDoor();
			}
			//===========================================================================
			//
			//
			//-------------------------------------------------------------------------------------------------
			//-------------------------------------------------------------------------------------------------
			//<-----------------  MOUSE UP CLICK INTERACTION ------------------------>
			//-------------------------------------------------------------------------------------------------
			//-------------------------------------------------------------------------------------------------
			if(Input.GetMouseButtonUp(0) || Input.GetButtonUp("Fire1"))
		 	{
            // Releasing the button clears both crosshairs; the next Update sets them again from
            // the ray.
            crosshairHit1 = false;
			crosshairHit2 = false;
			
			
			// Release actions for the dungeon player: inspect text, dummy skeletons, pickups,
			// drawers and lamps.
			if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask) && this.gameObject.name == "ThePlayer")
			{
			
			//------------- Skeleton ------------------------
			if(hit.collider.transform.parent.gameObject.name == "Skeleton" 
			&& hit.collider.transform.GetComponentInParent<SkeletonAI>().dummySkeleton == false
			|| hit.collider.gameObject.name == "Picture01" 
			|| hit.collider.gameObject.name == "Picture02" 
			|| hit.collider.gameObject.name == "Picture03" 
			|| hit.collider.gameObject.name == "Picture04" 
			|| hit.collider.gameObject.name == "Picture05" 
			|| hit.collider.gameObject.name == "Picture06" 
			|| hit.collider.gameObject.name == "Picture07" 
			|| hit.collider.gameObject.name == "Painting01" 
			|| hit.collider.gameObject.name == "Painting02" 
			|| hit.collider.gameObject.name == "Painting03" 
			|| hit.collider.gameObject.name == "Painting04" 
			|| hit.collider.gameObject.name == "Painting05" 
			|| hit.collider.gameObject.name == "Elevator Wheel" 
			&& Inventory.artifact == 0
			&& (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
			|| (hit.collider.gameObject.name == "Elevator Wheel" && !(hit.collider.transform.parent.GetComponentInParent<Elevator>().elevatorExit) && (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 100)) 
			|| hit.collider.gameObject.name == "Exit Bar Blocker"
			|| hit.collider.transform.parent.gameObject.name == "LootChalice(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootGold(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootVase(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootBowl(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootPlate(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootBag(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootScrap(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootSpanner(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootSkull(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootBook01(Clone)" 
			|| hit.collider.transform.parent.gameObject.name == "LootBook02(Clone)" 
			|| hit.collider.transform.parent.gameObject.name == "LootBook03(Clone)"
			|| hit.collider.transform.parent.gameObject.name == "LootBook04(Clone)"
			|| hit.collider.gameObject.name == "Artifact Item"
			|| hit.collider.gameObject.name == "Wood Door Fake")
			{
			// Each inspectable shows one random line from its queryText once; queryComplete stops
			// repeats and removes the inspect crosshair. Here a skeleton counts only when it is
			// not a dummy, and the fake wood door also plays its sound on that first look.
			if(hit.collider.GetComponent<Query>().queryComplete == false)
			{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			
				if(hit.collider.gameObject.name == "Wood Door Fake")
					{
					hit.collider.GetComponent<AudioSource>().Play();
					}
			} 
			}
			
			// A dummy skeleton answers with text while the skeletonFallTimer on the main camera
			// parent's Interactions is above 0; after that, a release sets its skeletonAction to
			// 6.
			if(hit.collider.transform.parent.gameObject.name == "Skeleton" 
			&& hit.collider.transform.GetComponentInParent<SkeletonAI>().dummySkeleton == true)
			{
			if(Camera.main.transform.parent.GetComponent<Interactions>().skeletonFallTimer > 0.0f)
				{
				if(hit.collider.GetComponent<Query>().queryComplete == false)
				{
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
				hit.collider.GetComponent<Query>().queryComplete = true;
				}
			}
			else
				{
				hit.collider.transform.GetComponentInParent<SkeletonAI>().skeletonAction = 6;
				}
			}
			
			//------------- Newspaper ------------------------
			if(hit.collider.gameObject.name == "Newspaper Item" 
			&& !Camera.main.transform.GetComponentInParent<Health>().dead
			&& !Camera.main.transform.GetComponentInParent<Interactions>().onElevator
			&& !MapCam.theMap
			&& !NewspaperCam.theNewspaper 
			&& !NoteCam.theNote)
			{
			
			// Picking up a newspaper hides it and disables its collider so it cannot be hit again;
			// the view is closed by the held-button code above.
			selectedNewspaper = hit.collider.gameObject;
			hit.collider.GetComponent<Renderer>().enabled = false; 
			selectedNewspaper.GetComponent<Collider>().enabled = false;
			
			NewspaperCam.theNewspaper = true;
			
			GameStats.TotalNewspaper();
			}
			
			//------------- Candle ------------------------
			if(hit.collider.gameObject.name == "Candle Item" 
			&& !Camera.main.transform.GetComponentInParent<Health>().dead
			&& !Camera.main.transform.GetComponentInParent<Interactions>().onElevator
			&& !MapCam.theMap
			&& !NewspaperCam.theNewspaper 
			&& !NoteCam.theNote
			&& !hit.transform.GetComponent<ItemPickup>().pickupTrigger)
			{
			// Candles are capped at six through Inventory.candles; setting pickupTrigger hands the
			// pickup over to ItemPickup and blocks a second one.
			if(Inventory.candles < 6)
			{
			hit.transform.GetComponent<ItemPickup>().pickupTrigger = true;
			}
			else
			{
				// The "full" message shows only when QueryDisplay's showTextTimer is at or below 0
				// and showText is true. Setting the timer to 10 makes this test fail until that
				// timer is back to 0 or below.
				if(GameManager.GetComponent<QueryDisplay>().showTextTimer <= 0.0f && GameManager.GetComponent<QueryDisplay>().showText == true)
				{
				GameManager.GetComponent<QueryDisplay>().showTextTimer = 10.0f;
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add("I can only carry 6 candles");
				} 
			}
			}
			
			//------------- Note ------------------------
			if(hit.collider.gameObject.name == "Note Item" 
			&& !Camera.main.transform.GetComponentInParent<Health>().dead
			&& !Camera.main.transform.GetComponentInParent<Interactions>().onElevator
			&& !MapCam.theMap
			&& !NewspaperCam.theNewspaper 
			&& !NoteCam.theNote
			&& !hit.transform.GetComponent<ItemPickup>().pickupTrigger)
			{
			// A note opens the note view at once, increments Inventory.notes, counts it in
			// GameStats and asks NoteDisplay to generate its text.
			hit.transform.GetComponent<ItemPickup>().pickupTrigger = true;
				
			NoteCam.theNote = true;	
				
			Inventory.notes += 1; 	
			GameStats.TotalNotes();
			GameManager.transform.GetComponent<NoteDisplay>().GenerateNote();
			}
			
			//------------- Draw 1 ------------------------
			if(hit.collider.gameObject.name == "Draw1" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw1-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw1-close"))
			{
			// Drawers toggle only when neither their open clip nor their close clip is playing.
			hit.collider.gameObject.GetComponent<Draw>().draw1Toggle();
			}
			
			//------------- Draw 2 ------------------------
			if(hit.collider.gameObject.name == "Draw2" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw2-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw2-close"))
			{
			hit.collider.gameObject.GetComponent<Draw>().draw2Toggle();
			}
			
			//------------- Draw 3 ------------------------
			if(hit.collider.gameObject.name == "Draw3" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw3-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw3-close"))
			{
			hit.collider.gameObject.GetComponent<Draw>().draw3Toggle();
			}
			
			
			//------------- Lamp ------------------------
		 	if(hit.collider.gameObject.name == "Lamp")
		 	{
			hit.collider.gameObject.GetComponent<Lamp>().lampSwitch();
			}
			}
			// Release actions for the room player: fixtures toggle on every release, while props
			// with a query show their text only once.
			if(Physics.Raycast(ray, out hit, 1.0f, myLayerMask) && this.gameObject.name == "ThePlayer02")
			{
			if(hit.collider.gameObject.name == "Lamp")
		 	{
			hit.collider.gameObject.GetComponent<Lamp>().lampSwitch();
			}
			//------------- Radio ------------------------
			if(hit.collider.gameObject.name == "Radio")
		 	{
			hit.collider.gameObject.GetComponent<Radio>().radioSwitch();
			}
			//------------- TV ------------------------
			if(hit.collider.gameObject.name == "TV")
		 	{
			hit.collider.gameObject.GetComponent<TV>().tvSwitch();
			}
			//------------- Draw 1 ------------------------
			if(hit.collider.gameObject.name == "Draw1" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw1-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw1-close"))
			{
			hit.collider.gameObject.GetComponent<Draw>().draw1Toggle();
			}
			
			//------------- Draw 2 ------------------------
			if(hit.collider.gameObject.name == "Draw2" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw2-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw2-close"))
			{
			hit.collider.gameObject.GetComponent<Draw>().draw2Toggle();
			}
			
			//------------- Draw 3 ------------------------
			if(hit.collider.gameObject.name == "Draw3" 
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw3-open")
			&& !(hit.collider.gameObject.transform).GetComponent<Animation>().IsPlaying("draw3-close"))
			{
			hit.collider.gameObject.GetComponent<Draw>().draw3Toggle();
			}
			//------------- Sink ------------------------
			if(hit.collider.gameObject.name == "Sink")
		 	{
			hit.collider.gameObject.GetComponent<Sink>().sinkSwitch();
			}
			//------------- Toilet ------------------------
			if(hit.collider.gameObject.name == "Toilet")
		 	{
			hit.collider.gameObject.GetComponent<Toilet>().toiletSwitch();
			}
			//------------- Shower ------------------------
			if(hit.collider.gameObject.name == "Shower" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			// The mirror starts its hands effect once; startSlide also removes its inspect
			// crosshair.
			if(hit.collider.gameObject.name == "Mirror" && !hit.collider.gameObject.GetComponent<MirrorHands>().startSlide)
		 	{
			hit.collider.gameObject.GetComponent<MirrorHands>().startSlide = true;
			}
			//------------- Projector ------------------------
			if(hit.collider.gameObject.name == "Projector")
		 	{
			hit.collider.gameObject.GetComponent<FilmProjector>().projectorSwitch();
			}
			//------------- Rocking Chair ------------------------
			if(hit.collider.gameObject.name == "RockingChair" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			// The rocking chair also plays the sound on its bear child the first time it is
			// inspected.
			hit.transform.FindChild("bear").GetComponent<AudioSource>().Play();
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			if(hit.collider.gameObject.name == "Bear" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			if(hit.collider.gameObject.name == "ToyTrain" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
		
			if(hit.collider.gameObject.name == "Tulle" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			if(hit.collider.gameObject.name == "Blocked Bars Door" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			//------------- Painting 1 ------------------------
		 	if(hit.collider.gameObject.name == "Painting01" || hit.collider.gameObject.name == "Painting02" || hit.collider.gameObject.name == "Painting03")
		 	{
				if(hit.collider.GetComponent<Query>().queryComplete == false)
				{
				GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
				hit.collider.GetComponent<Query>().queryComplete = true;
				}	
			}
			
			//------------- ExitStationBlocker ------------------------
			if(hit.collider.gameObject.name == "Exit Station Blocker" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
			
			//------------- Map ------------------------
			if(hit.collider.gameObject.name == "Station Map" && !hit.collider.GetComponent<Query>().queryComplete)
		 	{
			GameManager.GetComponent<QueryDisplay>().foundNotes.Add(hit.collider.GetComponent<Query>().queryText[Random.Range(0,hit.collider.GetComponent<Query>().queryText.Length)]);
			hit.collider.GetComponent<Query>().queryComplete = true;
			}
		}
	 } 	
	}
	
	/// <summary>
	/// Abandons any unlock: zeroes the shared timer and, for every collected door, chest and
	/// elevator wheel whose unlock audio is playing, pauses that audio, stops the unlock clip and
	/// hides the dials. Update calls it on each frame the button is up or the ray misses.
	/// </summary>
	void resetDoor()
	{
	lockCounterTimer = 0;
		
		// Before LateUpdate has run, the arrays may still be null, so only the timer is reset.
		if(listComplete)
		{
		
	    foreach (GameObject go in doorList)
		{
		if(go.GetComponent<AudioSource>().isPlaying)
			{
			go.GetComponent<AudioSource>().Pause();	
			go.GetComponent<Animation>().Stop("metal-door-unlocking");
			go.transform.FindChild("Dial01").gameObject.SetActive(false);
			go.transform.FindChild("Dial02").gameObject.SetActive(false);
			}   
		}
		
		
		 foreach (GameObject go in chestList)
		{
		// Chests are also reset while the knocking echo is still audible, so an option 2 chest is
		// silenced even after its main audio stops.
		if(go.GetComponent<AudioSource>().isPlaying || go.transform.FindChild("Knocking").transform.FindChild("Echo").GetComponent<AudioSource>().volume > 0.0f)
			{
			go.GetComponent<AudioSource>().Pause();	
			go.transform.FindChild("Knocking").transform.FindChild("Echo").GetComponent<AudioSource>().volume = 0.0f;
			go.GetComponent<Animation>().Stop("chest-unlocking");
			go.transform.FindChild("Dial01").gameObject.SetActive(false);
			go.transform.FindChild("Dial02").gameObject.SetActive(false);
			
			// An option 2 chest that is still closed starts shaking after the hold is abandoned.
			if(go.transform.GetComponent<Chest>().mimicOption == 2 && go.transform.GetComponent<Chest>().open == false)
			{
			go.GetComponent<Animation>().Play("chest-shake");
			}
			}   
		}
		
		
		// Wheel dials live on the wheel's parent, as in Update.
		foreach (GameObject go in elevatorList)
		{
		if(go.GetComponent<AudioSource>().isPlaying)
			{
			go.GetComponent<AudioSource>().Pause();	
			go.GetComponent<Animation>().Stop("elevator-wheel-unlock");
			
			go.transform.parent.FindChild("Dial01").gameObject.SetActive(false);
			go.transform.parent.FindChild("Dial02").gameObject.SetActive(false);
			}   
		}
		}
	}
	
	
	/// <summary>
	/// CharacterController contact callback: in the Dungeon scene it pushes awake skeletons and
	/// drops floor brick walls; in any scene it applies hazard damage based on the collider's name.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit) {
		
		if(Application.loadedLevelName == "Dungeon")
		{
		// Walking forward into an awake skeleton slides it along the Arrow object's right axis by
		// a third of the frame time per call, with a grinding sound that is restarted only when it
		// has stopped.
		if(hit.transform.parent.name == "Skeleton" 
		&& hit.transform.parent.GetComponent<SkeletonAI>().awake == true && Input.GetAxis("Vertical") > 0)
			{
               hit.transform.parent.GetComponent<CharacterController>().transform.Translate(GameObject.Find("Arrow").transform.right * (Time.deltaTime/3),Space.World); 
				
				
				if(transform.FindChild("Grinding").GetComponent<AudioSource>().isPlaying == false)
				{
				transform.FindChild("Grinding").GetComponent<AudioSource>().Play();	
				}
			}
		
			// Touching a BrickWallFloor disables its collider, plays its sound and hands every
			// child brick to gravity; fallOnce makes this a one-time drop.
			if(hit.collider.name == "BrickWallFloor" && !hit.transform.GetComponent<BrickWall>().fallOnce)
			{
			hit.collider.enabled = false;
			hit.transform.GetComponent<AudioSource>().Play();
			foreach (Transform child in hit.transform)
			{
			child.GetComponent<Rigidbody>().isKinematic = false;
			child.GetComponent<Rigidbody>().useGravity = true;   
			}
			hit.transform.GetComponent<BrickWall>().fallOnce = true;
			}
			}
		
		
		//-------------------  SPIKE FLOOR  --------------------------
		
		if(hit.collider.name == "Spikes")
			{
			// Spikes deal spikeDamage (50) through Attack; Spikes02 deals 100 through FallDamage.
			Camera.main.transform.GetComponentInParent<Health>().Attack(spikeDamage);
			}
		
		if(hit.collider.name == "Spikes02")
			{
			Camera.main.transform.GetComponentInParent<Health>().FallDamage(spikeDamage*2);
			}
		//-------------------  PENDULUM KILL  --------------------------
		
		if(hit.collider.name == "pendulum-blade")
			{
			// The pendulum, fan and sawblade each pass 100 to their own kill method on Health.
			Camera.main.transform.GetComponentInParent<Health>().PendulumKill(100);
			}
			
		if(hit.collider.name == "FanTrigger" || hit.collider.name == "Sawblade")
			{
			Camera.main.transform.GetComponentInParent<Health>().FanKill(100);
			}
		if(hit.collider.name == "crusher-blade01" || hit.collider.name == "crusher-blade02") 
			{
			// Crusher blades deal 10, except when the great-grandparent is named HellsHallway,
			// where Attack receives 0.
			if(hit.collider.transform.parent.parent.parent.name != "HellsHallway") 
				{
				Camera.main.transform.GetComponentInParent<Health>().Attack(10);
				}
			}
		if(hit.collider.name == "crusher-blade01" || hit.collider.name == "crusher-blade02") 
			{
			if(hit.collider.transform.parent.parent.parent.name == "HellsHallway") 
				{
				Camera.main.transform.GetComponentInParent<Health>().Attack(0);
				}
			}
		
		//-------------------  BURNING  --------------------------
		if(hit.collider.name == "Fire Blocker" || hit.collider.name == "Coal")
			{
			Camera.main.transform.GetComponentInParent<Health>().Attack(spikeDamage);
			// The fire blocker and coal also start the Burning particles on this object.
			transform.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			}
		}
		
	/// <summary>
	/// Trigger entries: fall scream, water state, one-off scares, the station barrier and train,
	/// and the fall restart.
	/// </summary>
	void OnTriggerEnter(Collider hit) {
		if(hit.GetComponent<Collider>().name == "Fall Trigger" && !Camera.main.transform.parent.FindChild("Fall Scream").GetComponent<AudioSource>().isPlaying)
			{
			Camera.main.transform.parent.FindChild("Fall Scream").GetComponent<AudioSource>().Play();
			}
		//-------------------  WATER  --------------------------
		if(hit.GetComponent<Collider>().name == "Blood Pool" || hit.GetComponent<Collider>().name == "Lava")
			{
			// Entering blood or lava silences the player's own audio source and sets inWater;
			// OnTriggerExit restores the volume to 0.5 and clears the flag.
			Camera.main.transform.parent.GetComponent<AudioSource>().volume = 0.0f;
			Camera.main.GetComponentInParent<FPSWalkerEnhanced>().inWater = true;
			}
		//-------------------  DOOR BANGING  --------------------------
		if(hit.GetComponent<Collider>().name == "Door Knock Trigger" && !hit.transform.GetComponent<DoorBanging>().doorBanged && PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("DoorKnockScare01") == 0)
			{
			// The level 3 door knock happens once per save: DoorKnockScare01 is stored as 1, the
			// trigger's doorBanged is set, and the nearby scratching sound stops.
			hit.transform.parent.GetComponent<AudioSource>().Play();
			hit.transform.parent.transform.FindChild("Particle System").GetComponent<ParticleSystem>().Play();
			hit.transform.GetComponent<DoorBanging>().doorBanged = true;
			hit.transform.parent.FindChild("Scratching").GetComponent<AudioSource>().Stop(); 
			PlayerPrefs.SetInt("DoorKnockScare01",1);
			}
		//-------------------  RUNINING FOOTSTEPS  --------------------------
		if(hit.GetComponent<Collider>().name == "Running Footsteps Trigger")
			{
			// Running footsteps play at the player and the trigger disables itself, so each
			// trigger sounds once per scene load.
			AudioSource.PlayClipAtPoint(hit.GetComponent<RunningFootsteps>().runningFootstepsSound,transform.position);
			hit.GetComponent<Collider>().enabled = false;
			}
			
		// The barrier replays its animation on each entry unless the animation is already playing.
		if(hit.GetComponent<Collider>().name == "Barrier" 
		&& !hit.transform.FindChild("Middle Pole").GetComponent<Animation>().isPlaying)
			{
			hit.transform.FindChild("Middle Pole").GetComponent<Animation>().Play("door-barrier");
			hit.transform.FindChild("Middle Pole").GetComponent<AudioSource>().Play();
			}
			
			// The train arrives once: the trigger disables itself after starting the animation and
			// the train sound.
			if(hit.GetComponent<Collider>().name == "Train Trigger" 
			&& !GameObject.Find("Train Group").GetComponent<Animation>().isPlaying)
			{
			GameObject.Find("Train Group").GetComponent<Animation>().Play("train-arrive");
 
			GameObject.Find("Train Group").transform.FindChild("Train").GetComponent<AudioSource>().Play();
			hit.GetComponent<Collider>().enabled = false;
			}
		//-------------------  RESTART FALL  --------------------------
		if(hit.GetComponent<Collider>().name == "Fall Reset Trigger")
			{
			//-------- FORCE RESTART ----------
			forceRestart = true;
			//---------------------------------- 
			Camera.main.transform.parent.FindChild("Fall Scream").GetComponent<AudioSource>().Play();
			MusicControl.volDown = true;
			
			// The callback clears the artifact and candles, sets AudioListener.volume to 0 and
			// loads build index 2; the next scene's Start then reads forceRestart.
			CameraFade4.StartAlphaFade( Color.black, false, 10, 0,
							() => {
								// Cleanup artifact and candles
								Inventory.artifact = 0; 	
								Inventory.candles = 0;
								
								AudioListener.volume = 0f; 
								
								Application.LoadLevel(2);
								
								});
			
			}
		}
	/// <summary>
	/// Checks made while inside a trigger: door banging and continuous burn damage.
	/// </summary>
	void OnTriggerStay(Collider hit) {
		
		// The door bangs only when its audio is idle and doorBangTimer has reached 0; the timer
		// then reloads with 360 to 480 seconds.
		if(hit.GetComponent<Collider>().name == "Door Banging Trigger" 
		&& hit.GetComponent<AudioSource>().isPlaying == false && doorBangTimer == 0.0f)
		{
		hit.GetComponent<AudioSource>().Play();
		hit.transform.parent.FindChild("Pivot").GetComponent<Animation>().Play("door-banging");
		doorBangTimer = Random.Range(360f, 480f);
		} 
		
		
		//-------------------  BURNING  --------------------------
		if(hit.GetComponent<BoxCollider>().name == "Firewall")
			{
			// Damage applies on every stay callback: Firewall and Lava deal 50, Firewall Hotel 10
			// and LimboFirewall 35, and each also starts the Burning particles.
			Camera.main.transform.GetComponentInParent<Health>().Attack(spikeDamage);
			transform.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			}
			
		//-------------------  BURNING HOTEL LEVEL0  --------------------------
		if(hit.GetComponent<BoxCollider>().name == "Firewall Hotel")
			{
				Camera.main.transform.GetComponentInParent<Health>().Attack(10);
			transform.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			}
			
		//-------------------  BURNING  --------------------------
		if(hit.GetComponent<BoxCollider>().name == "LimboFirewall")
			{
			Camera.main.transform.GetComponentInParent<Health>().Attack(35);
			transform.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			}
			
		//-------------------  BURNING  --------------------------
		if(hit.GetComponent<BoxCollider>().name == "Lava")
			{
			Camera.main.transform.GetComponentInParent<Health>().Attack(spikeDamage);
			transform.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			}
		}
		
		//-------------------  WATER  --------------------------
		void OnTriggerExit(Collider hit) {
		if(hit.GetComponent<Collider>().name == "Blood Pool" || hit.GetComponent<Collider>().name == "Lava")
			{
			Camera.main.transform.parent.GetComponent<AudioSource>().volume = 0.5f;
			Camera.main.GetComponentInParent<FPSWalkerEnhanced>().inWater = false;
			}
		}
		
		
		//------------------- CONTROLS THE CROSSHAIRS ---------------------------
		void OnGUI() {
		
		// Crosshairs are hidden while a random scare runs, while the exit menu is open, or while a
		// map, newspaper or note view is open.
		if(!RandomScare.randomScareInProgress && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu
			&& !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote)
		{	
        // A depth of -900 draws this GUI above GUI elements that use higher depth values.
        GUI.depth = -900; 
			
		if(crosshairHit1)
		{
		// Centred 37 pixel square: on a 1920 pixel wide screen, x starts at 942 and ends at 979,
		// around the centre at 960.
		GUI.DrawTexture (new Rect (Screen.width / 2 - 18, Screen.height / 2 - 18, 37, 37 ), crosshair1);
		} 
		if(crosshairHit2)
		{
		GUI.DrawTexture (new Rect (Screen.width / 2 - 18, Screen.height / 2 - 18, 37, 37 ), crosshair2);
		}
		// Both flags can be set at once, in which case crosshair2 is drawn over crosshair1;
		// crosshair3 is drawn only when neither is set.
		if(!crosshairHit1 && !crosshairHit2)
		{
		GUI.DrawTexture (new Rect (Screen.width / 2 - 18, Screen.height / 2 - 18, 37, 37 ), crosshair3);
		}
		}
		}
		} 
