/*
 * Runs one timed scare for each lifetime of this component. Start records the main camera's clip
 * planes and a point in the HellsHallway. Update counts a 240–360 second timer down only while no
 * blocking condition holds, and once it reaches zero picks a scare coroutine from a set chosen by
 * the saved level. Most scares follow one pattern: set randomScareInProgress, push the two text
 * displays 2000 units down, blank the view or show a vision group, then restore the displays,
 * raise HeartRate.heartShock and clear the flag. muteSounds reads the main camera's far plane to
 * decide whether to mute, so it must run after that plane has been changed or restored.
 */
using UnityEngine;
using System.Collections;

public class RandomScare : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every RandomScare instance and any class can read it. It is true
    /// from the first line of a scare coroutine until its last, and for Teleport until TeleportBack
    /// finishes. While it is true, Update's start branch cannot fire.
    /// </summary>
    public static bool randomScareInProgress;

    /// <summary>
    /// Seconds left before a scare. It is public, but Start overwrites any Inspector value with
    /// 240–360, and each scare ends by storing a new 360–480.
    /// </summary>
    public float randomScareTimer;
    /// <summary>
    /// Every clip array is indexed with the integer Random.Range(0, Length), which excludes the
    /// upper bound, so any element can be picked. An empty array makes index 0 invalid and the
    /// access throws. This array holds the opening sting played by every scare coroutine except
    /// Flashes.
    /// </summary>
    public AudioClip[] randomScareSound;
    /// <summary>
    /// The rest are used as follows: whispers only by Whispers, burning by Burning, teleportGiggle
    /// by TeleportBack, maryScareSound by both Mary scares, hellSound by HellVision, TortureVision,
    /// TVVision and RockingChairVision, and praySound, babySound and trainSound by the Sacrifice,
    /// Baby and Train visions.
    /// </summary>
    public AudioClip[] whispers;
    public AudioClip[] burning;
    public AudioClip[] teleportGiggle;
    public AudioClip[] maryScareSound;
    public AudioClip[] hellSound;
    public AudioClip[] praySound;
    public AudioClip[] babySound;
    public AudioClip[] trainSound;
    /// <summary>
    /// The main camera's clip distances as they were in Start. The blanking scares set 0.01/0.02
    /// and then write these back, so any change to the camera's planes made after Start is undone
    /// by the next blanking scare.
    /// </summary>
    protected float nearClip;
    protected float farClip;
    /// <summary>
    /// Player position recorded by Teleport just before the move and read by TeleportBack to
    /// return. It is a single field, so only one pending teleport can be undone.
    /// </summary>
    protected Vector3 oldLocation;
    /// <summary>
    /// Hallway destination: HellsHallway's x and z with y fixed at 0.33. It is computed once in
    /// Start, so moving HellsHallway afterwards does not change it.
    /// </summary>
    protected Vector3 teleportLocation;
    /// <summary>
    /// Static request flag polled every Update. Update starts TeleportBack and clears the flag in
    /// the same frame, so setting it once yields one return. Nothing in this class sets it true.
    /// </summary>
    public static bool teleportBackTrigger;

    /// <summary>
    /// Index drawn for the current level's switch. It only matters in the frame it is drawn.
    /// </summary>
    protected int randomScareChoice;
    /// <summary>
    /// Becomes true right after the single draw in Update and blocks both Update branches from then
    /// on. Start does not touch it and nothing in this class resets it.
    /// </summary>
    protected bool randomScareComplete;

	// Use this for initialization
	void Start () {
        // Statics outlive a single instance, so Start resets them. Otherwise a value left over
        // from an earlier instance would block the start branch or fire a stray TeleportBack.
        randomScareInProgress = false;
        teleportBackTrigger = false;
        // First delay in seconds. The float overload of Random.Range can return any value from 240
        // to 360.
        randomScareTimer = Random.Range(240f, 360f);
        // Captured once here so that every blanking scare restores the same values.
        nearClip = Camera.main.nearClipPlane;
        farClip = Camera.main.farClipPlane;
        teleportLocation = GameObject.Find("HellsHallway").transform.position;
        // Replaces y with 0.33 and keeps the hallway's x and z. For example, a hallway at (12, 5,
        // -40) gives a target of (12, 0.33, -40).
        teleportLocation = new Vector3(teleportLocation.x, 0.33f, teleportLocation.z);
        // The hallway spotlight starts off. Teleport turns it on and TeleportBack turns it off
        // again.
        GameObject.Find("HellsHallway").transform.FindChild("Spotlight").GetComponent<Light>().enabled = false;
	}

    void Update()
    {
        // Countdown branch. The timer runs only while all of these hold: no object named Mary or
        // Ghost is active (GameObject.Find skips inactive objects), the Interactions component on
        // the camera's parent reports neither deadSkeletonAwake nor onElevator, the map, newspaper
        // and note views are closed, the saved level is not 100, and no scare has been drawn yet.
        // Any one of these failing pauses the countdown without resetting it.
        if (randomScareTimer > 0 &&
            GameObject.Find("Mary") == null && GameObject.Find("Ghost") == null && !Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake && 
            !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote && !Camera.main.transform.parent.GetComponent<Interactions>().onElevator &&
            PlayerPrefs.GetInt("Level") != 100 && !randomScareComplete)
        {
            // Subtracts frame time, so the timer counts seconds whatever the frame rate. It can
            // drop below zero by up to one frame's delta, which the start branch accepts as
            // expired.
            randomScareTimer -= 1 * Time.deltaTime;
        }
        else if (!randomScareInProgress &&
            GameObject.Find("Mary") == null && GameObject.Find("Ghost") == null && !Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake &&
            !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote && !Camera.main.transform.parent.GetComponent<Interactions>().onElevator &&
            PlayerPrefs.GetInt("Level") != 100 && !randomScareComplete)
        {
            // Its conditions repeat the countdown branch's conditions except the timer check, so
            // this branch runs only when the timer is at or below zero and no scare is running.
            // Each level block reads PlayerPrefs again. At most one block matches, since the
            // levels are distinct integers.
            if (PlayerPrefs.GetInt("Level") == 1)
            {
                // Integer Random.Range excludes the maximum, so (0, 5) yields 0–4, one value per
                // case, each with equal chance.
                randomScareChoice = Random.Range(0,5);
                switch(randomScareChoice)
                {
                    case 0: StartCoroutine(BlackOut());
                        break;
                    case 1: StartCoroutine(Whispers());
                            break;
                    case 2: StartCoroutine(Flashes());
                            break;
                    case 3: StartCoroutine(TVVision());
                            break;
                    case 4: StartCoroutine(RockingChairVision());
                            break;
                }
                
            }
            // Each level has its own pool, and a scare missing from a level's pool never runs on
            // that level. For example, Teleport can start only on levels 3, 6 and 7, and
            // BabyVision only on level 5.
            if (PlayerPrefs.GetInt("Level") == 2)
            {
                randomScareChoice = Random.Range(0,5);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(MaryScare());
                            break;
                    case 1: StartCoroutine(HellVision());
                            break;
                    case 2: StartCoroutine(TVVision());
                            break;
                    case 3: StartCoroutine(RockingChairVision());
                            break;
                    case 4: StartCoroutine(YoungMaryScare());
                            break;
                }
            }
            if (PlayerPrefs.GetInt("Level") == 3)
            {
                // Only three scares here: (0, 3) gives 0–2.
                randomScareChoice = Random.Range(0,3);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(Burning());
                            break;
                    case 1: StartCoroutine(Teleport());
                            break;
                    case 2: StartCoroutine(TortureVision());
                            break;
                }
            }
            if (PlayerPrefs.GetInt("Level") == 4)
            {
                // (0, 6) gives 0–5, one per case. Levels 4 and 5 differ only in case 4,
                // SacrificeVision versus BabyVision.
                randomScareChoice = Random.Range(0,6);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(Burning());
                            break;
                    case 1: StartCoroutine(Flashes());
                            break;
                    case 2: StartCoroutine(MaryScare());
                            break;
                    case 3: StartCoroutine(HellVision());
                            break;
                    case 4: StartCoroutine(SacrificeVision());
                            break;
                    case 5: StartCoroutine(YoungMaryScare());
                            break;
                }
            }
            if (PlayerPrefs.GetInt("Level") == 5)
            {
                randomScareChoice = Random.Range(0, 6);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(Burning());
                            break;
                    case 1: StartCoroutine(Flashes());
                            break;
                    case 2: StartCoroutine(MaryScare());
                            break;
                    case 3: StartCoroutine(HellVision());
                            break;
                    case 4: StartCoroutine(BabyVision());
                            break;
                    case 5: StartCoroutine(YoungMaryScare());
                            break;
                }
            }
            if (PlayerPrefs.GetInt("Level") == 6)
            {
                // Random.Range(0, 12) gives 0 to 11, each with a case, as on level 7.
                randomScareChoice = Random.Range(0, 12);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(BlackOut());
                            break;
                    case 1: StartCoroutine(Whispers());
                            break;
                    case 2: StartCoroutine(Burning());
                            break;
                    case 3: StartCoroutine(Teleport());
                            break;
                    case 4: StartCoroutine(Flashes());
                            break;
                    case 5: StartCoroutine(MaryScare());
                            break;
                    case 6: StartCoroutine(HellVision());
                            break;
                    case 7: StartCoroutine(TortureVision());
                            break;
                    case 8: StartCoroutine(TrainVision());
                            break;
                    case 9: StartCoroutine(TVVision());
                            break;
                    case 10: StartCoroutine(RockingChairVision());
                            break;
                    case 11: StartCoroutine(YoungMaryScare());
                            break;
                }
            }
            if (PlayerPrefs.GetInt("Level") == 7)
            {
                randomScareChoice = Random.Range(0, 12);
                switch (randomScareChoice)
                {
                    case 0: StartCoroutine(BlackOut());
                            break;
                    case 1: StartCoroutine(Whispers());
                            break;
                    case 2: StartCoroutine(Burning());
                            break;
                    case 3: StartCoroutine(Teleport());
                            break;
                    case 4: StartCoroutine(Flashes());
                            break;
                    case 5: StartCoroutine(MaryScare());
                            break;
                    case 6: StartCoroutine(HellVision());
                            break;
                    case 7: StartCoroutine(TortureVision());
                            break;
                    case 8: StartCoroutine(TrainVision());
                            break;
                    case 9: StartCoroutine(TVVision());
                            break;
                    case 10: StartCoroutine(RockingChairVision());
                            break;
                    case 11: StartCoroutine(YoungMaryScare());
                            break;
                }
            }
            // Set whatever level was read, so a level outside 1–7 uses up the single draw without
            // starting anything. That includes 0, which GetInt returns when the key is missing.
            // Coroutines already started carry on by themselves; this flag only stops new draws.
            randomScareComplete = true;
        }

        // Checked after the scare branches and without their conditions, so a Mary, Ghost, map or
        // elevator state never holds back a return from the hallway.
        if(teleportBackTrigger)
        {
            StartCoroutine(TeleportBack());
            // Cleared right after starting, so the next frame does not start a second
            // TeleportBack.
            teleportBackTrigger = false;
        }
    }


    /// <summary>
    /// Takes the mute state from the main camera's far plane rather than from a stored flag. A far
    /// plane of 0.02, the value the blanking scares set, mutes the player's own source, its Music
    /// and Heartbeat children and the camera's Candle child. Any other value unmutes all four.
    /// Callers must therefore change the far plane first and call this afterwards.
    /// </summary>
    void muteSounds()
    {
        // The exact float comparison matches because the scares assign the same 0.02f literal.
        // Changing the blank value in the scares without changing it here would leave sounds
        // playing during a blank.
        if (Camera.main.farClipPlane == 0.02f)
        {
            Camera.main.transform.parent.GetComponent<AudioSource>().mute = true;
            Camera.main.transform.parent.FindChild("Music").GetComponent<AudioSource>().mute = true;
            Camera.main.transform.parent.FindChild("Heartbeat").GetComponent<AudioSource>().mute = true;
            Camera.main.transform.FindChild("Candle").GetComponent<AudioSource>().mute = true;
        }
        else
        {
            Camera.main.transform.parent.GetComponent<AudioSource>().mute = false;
            Camera.main.transform.parent.FindChild("Music").GetComponent<AudioSource>().mute = false;
            Camera.main.transform.parent.FindChild("Heartbeat").GetComponent<AudioSource>().mute = false;
            Camera.main.transform.FindChild("Candle").GetComponent<AudioSource>().mute = false;
        }
    }

    /// <summary>
    /// Plays a sting, then 0.1 s later shrinks the main camera's range to 0.01–0.02 so almost
    /// nothing renders. It also moves the displays away, disables the walker component and mutes
    /// player audio for 5 s, then restores each of these. The second muteSounds call unmutes
    /// because the far plane no longer equals 0.02. Total time is about 5.1 s.
    /// </summary>
    IEnumerator BlackOut()
    {
        randomScareInProgress = true;

        // PlayClipAtPoint plays through a temporary one-shot source at this object's position, so
        // the sting comes from where RandomScare sits, not from the player.
        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);
        // The 0.1 s wait places the sting one step before the screen goes blank rather than in the
        // same frame.
        yield return new WaitForSeconds(.1f);

        // muteSounds below reads the far value set here, so these two assignments must come before
        // that call.
        Camera.main.nearClipPlane = 0.01f;
        Camera.main.farClipPlane = 0.02f;
        // Moves the display 2000 units down from wherever it is. The restore step later writes an
        // absolute y of 0.65 (0.35 for Query Display), so y 0.65 becomes -1999.35 and then 0.65
        // again. A display that started at another height ends at those fixed heights anyway. Each
        // GameObject.Find here is a separate search of the scene by name.
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        // GetComponentInParent checks the camera and then its ancestors. The first
        // FPSWalkerEnhanced it finds is disabled for the blank and re-enabled at the end.
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
        muteSounds();

        // All the restore steps run together in one frame after this wait.
        yield return new WaitForSeconds(5);

        // Raises a static flag on HeartRate. This class never clears it.
        HeartRate.heartShock = true;
        Camera.main.nearClipPlane = nearClip;
        Camera.main.farClipPlane = farClip;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
        muteSounds();

        // A fresh 360–480 s delay is stored. With randomScareComplete already true, the countdown
        // branch does not run it down.
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same blank as BlackOut, with a whisper clip one second in and the view restored four
    /// seconds after that, about 5.1 s in all.
    /// </summary>
    IEnumerator Whispers()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);
        yield return new WaitForSeconds(.1f);

        Camera.main.nearClipPlane = 0.01f;
        Camera.main.farClipPlane = 0.02f;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
        muteSounds();

        yield return new WaitForSeconds(1);

        // Heard while player audio is muted, because PlayClipAtPoint uses its own new source,
        // which muteSounds does not touch.
        AudioSource.PlayClipAtPoint(whispers[Random.Range(0, whispers.Length)], transform.position);

        yield return new WaitForSeconds(4);

        HeartRate.heartShock = true;
        Camera.main.nearClipPlane = nearClip;
        Camera.main.farClipPlane = farClip;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
        muteSounds();

        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// A vision scare that leaves the camera and movement alone. It starts a red fade and a burning
    /// clip, shows every child of Burning Group for 4.4 s, then hides them and starts a black fade.
    /// The far plane is not changed here, so these muteSounds calls unmute unless it already equals
    /// 0.02.
    /// </summary>
    IEnumerator Burning()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);
       
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        AudioSource.PlayClipAtPoint(burning[Random.Range(0, burning.Length)], transform.position);
        // Iterating a Transform visits only its direct children. Deeper objects follow their
        // parent's active state.
        foreach (Transform child in GameObject.Find("Burning Group").transform)
        {
            child.gameObject.SetActive(true);
        }
        
        // 4.4 s of burning, after which hiding, fading and restoring all happen in one frame.
        yield return new WaitForSeconds(4.4f);

        muteSounds();
        foreach (Transform child in GameObject.Find("Burning Group").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// Moves the player into the hallway but does not finish the scare. randomScareInProgress stays
    /// true and the timer is not reset until TeleportBack runs. The sting, display move and white
    /// fade happen in the same frame as the move.
    /// </summary>
    IEnumerator Teleport()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.white, true, 1, 0);

        // Hides every direct child of the Arrow object for the hallway stay. TeleportBack
        // activates them again.
        foreach (Transform child in GameObject.Find("Arrow").transform)
        {
            child.gameObject.SetActive(false);
        }
        GameObject.Find("HellsHallway").transform.FindChild("Spotlight").GetComponent<Light>().enabled = true;

        // Recorded before the move, so TeleportBack returns the player to exactly this point.
        oldLocation = GameObject.Find("ThePlayer").transform.position;
        // Uses teleportLocation from Start, so the player lands at y 0.33 whatever height the
        // hallway object has.
        GameObject.Find("ThePlayer").transform.position = teleportLocation;
        GameObject.Find("HellsHallway Sound").GetComponent<AudioSource>().mute = false;
        GameObject.Find("HellsHallway Singing").GetComponent<AudioSource>().mute = false;
        GameObject.Find("HellsHallway").transform.FindChild("Beachball Bouncing").GetComponent<Animation>().Play("beachball-bounce");

        // The zero-second wait only gives the iterator something to yield. All the work above runs
        // in the frame the coroutine starts.
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Undoes Teleport: it mutes the hallway audio, stops the ball animation, returns the player to
    /// oldLocation, shows the Arrow children again and switches the spotlight off. It then closes
    /// the scare as the visions do, with a black fade, a giggle clip, the heart shock, the displays
    /// put back, a new timer and the flag cleared. Only Update starts it, when teleportBackTrigger
    /// is true.
    /// </summary>
    IEnumerator TeleportBack()
    {
        GameObject.Find("HellsHallway Sound").GetComponent<AudioSource>().mute = true;
        GameObject.Find("HellsHallway Singing").GetComponent<AudioSource>().mute = true;
        GameObject.Find("HellsHallway").transform.FindChild("Beachball Bouncing").GetComponent<Animation>().Stop();
        GameObject.Find("ThePlayer").transform.position = oldLocation;

        foreach (Transform child in GameObject.Find("Arrow").transform)
        {
            child.gameObject.SetActive(true);
        }
        GameObject.Find("HellsHallway").transform.FindChild("Spotlight").GetComponent<Light>().enabled = false;

        muteSounds();
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        AudioSource.PlayClipAtPoint(teleportGiggle[Random.Range(0, teleportGiggle.Length)], transform.position);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        // The timer and the flag are set here rather than in Teleport, so the teleport scare
        // counts as running from the jump until this return.
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Hands off to CameraFlash on the camera's Flash child and holds randomScareInProgress for 3
    /// s. It plays no sting, leaves the displays in place and does not set HeartRate.heartShock.
    /// </summary>
    IEnumerator Flashes()
    {
        randomScareInProgress = true;
        // FindChild searches only the camera's direct children for "Flash".
        Camera.main.transform.FindChild("Flash").GetComponent<CameraFlash>().startRandomFlashes();

        yield return new WaitForSeconds(3);

        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// A blank followed by a reveal. While the main view is blank, the MaryScare children are
    /// activated with the group's own camera at a far plane of 0.02. After 1 s the main view comes
    /// back, and the group camera's far plane opens to 10 together with a Mary clip. Half a second
    /// later Health.Attack(50) runs with a red fade and the group camera is disabled. The children
    /// are switched off 3 s after that, about 4.6 s in all.
    /// </summary>
    IEnumerator MaryScare()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);
        yield return new WaitForSeconds(.1f);

        Camera.main.nearClipPlane = 0.01f;
        Camera.main.farClipPlane = 0.02f;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
        muteSounds();

        foreach (Transform child in GameObject.Find("MaryScare").transform)
        {
            child.gameObject.SetActive(true);
        }
        // At a far plane of 0.02 the group camera shows almost nothing until the plane opens to 10
        // below.
        GameObject.Find("MaryScare").transform.FindChild("Camera").GetComponent<Camera>().farClipPlane = 0.02f;
        
        yield return new WaitForSeconds(1);

        HeartRate.heartShock = true;
        Camera.main.nearClipPlane = nearClip;
        Camera.main.farClipPlane = farClip;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
        muteSounds();
        
        AudioSource.PlayClipAtPoint(maryScareSound[Random.Range(0, maryScareSound.Length)], transform.position);
        // Opening the plane and playing the clip in the same frame makes the picture and the sound
        // arrive together. The group camera now renders up to 10 units away.
        GameObject.Find("MaryScare").transform.FindChild("Camera").GetComponent<Camera>().farClipPlane = 10;

        yield return new WaitForSeconds(.5f);
        // Attack(50) goes to the Health component on the camera or its nearest ancestor that has
        // one. The amount is fixed on every level.
        Camera.main.transform.GetComponentInParent<Health>().Attack(50);
        CameraFade.StartAlphaFade(Color.red, true, 3, 0);
        GameObject.Find("MaryScare").transform.FindChild("Camera").GetComponent<Camera>().enabled = false;
        
        yield return new WaitForSeconds(3);

        foreach (Transform child in GameObject.Find("MaryScare").transform)
        {
            child.gameObject.SetActive(false);
        }
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same sequence as MaryScare, applied to the YoungMaryScare group. It shares
    /// maryScareSound and the 50-point Attack.
    /// </summary>
    IEnumerator YoungMaryScare()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);
        yield return new WaitForSeconds(.1f);

        Camera.main.nearClipPlane = 0.01f;
        Camera.main.farClipPlane = 0.02f;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
        muteSounds();

        foreach (Transform child in GameObject.Find("YoungMaryScare").transform)
        {
            child.gameObject.SetActive(true);
        }
        GameObject.Find("YoungMaryScare").transform.FindChild("Camera").GetComponent<Camera>().farClipPlane = 0.02f;

        yield return new WaitForSeconds(1);

        HeartRate.heartShock = true;
        Camera.main.nearClipPlane = nearClip;
        Camera.main.farClipPlane = farClip;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = true;
        muteSounds();

        AudioSource.PlayClipAtPoint(maryScareSound[Random.Range(0, maryScareSound.Length)], transform.position);
        GameObject.Find("YoungMaryScare").transform.FindChild("Camera").GetComponent<Camera>().farClipPlane = 10;

        yield return new WaitForSeconds(.5f);
        Camera.main.transform.GetComponentInParent<Health>().Attack(50);
        CameraFade.StartAlphaFade(Color.red, true, 3, 0);
        GameObject.Find("YoungMaryScare").transform.FindChild("Camera").GetComponent<Camera>().enabled = false;

        yield return new WaitForSeconds(3);

        foreach (Transform child in GameObject.Find("YoungMaryScare").transform)
        {
            child.gameObject.SetActive(false);
        }
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// A short vision: sting, displays moved away, red fade, a hellSound clip and the HellVision
    /// children shown for only 0.5 s, then hidden with a black fade, the heart shock and everything
    /// restored. TortureVision, TVVision and RockingChairVision repeat these steps on their own
    /// groups, also using hellSound.
    /// </summary>
    IEnumerator HellVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z); 
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        AudioSource.PlayClipAtPoint(hellSound[Random.Range(0, hellSound.Length)], transform.position);
        foreach (Transform child in GameObject.Find("HellVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        // Only half a second of vision. Hiding, fading and restoring then all happen in one frame.
        yield return new WaitForSeconds(.5f);

        muteSounds();
        foreach (Transform child in GameObject.Find("HellVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same steps as HellVision, toggling the TortureVision group.
    /// </summary>
    IEnumerator TortureVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        AudioSource.PlayClipAtPoint(hellSound[Random.Range(0, hellSound.Length)], transform.position);
        foreach (Transform child in GameObject.Find("TortureVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.5f);

        muteSounds();
        foreach (Transform child in GameObject.Find("TortureVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same steps as HellVision, toggling the TVVision group.
    /// </summary>
    IEnumerator TVVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        AudioSource.PlayClipAtPoint(hellSound[Random.Range(0, hellSound.Length)], transform.position);
        foreach (Transform child in GameObject.Find("TVVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.5f);

        muteSounds();
        foreach (Transform child in GameObject.Find("TVVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same steps as HellVision, toggling the RockingChairVision group.
    /// </summary>
    IEnumerator RockingChairVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        AudioSource.PlayClipAtPoint(hellSound[Random.Range(0, hellSound.Length)], transform.position);
        foreach (Transform child in GameObject.Find("RockingChairVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.5f);

        muteSounds();
        foreach (Transform child in GameObject.Find("RockingChairVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.black, true, 5, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }


    /// <summary>
    /// A longer vision. The SacrificeVision children show at once, a pray clip starts 0.2 s later,
    /// and after 5 more seconds the group is hidden with a second red fade instead of the black
    /// fade the short visions use. About 5.2 s in all.
    /// </summary>
    IEnumerator SacrificeVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        foreach (Transform child in GameObject.Find("SacrificeVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        // The 0.2 s wait separates the pray clip from the opening sting.
        yield return new WaitForSeconds(.2f);

        AudioSource.PlayClipAtPoint(praySound[Random.Range(0, praySound.Length)], transform.position);

        yield return new WaitForSeconds(5);

        muteSounds();
        foreach (Transform child in GameObject.Find("SacrificeVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same timing as SacrificeVision, toggling the BabyVision group and playing a babySound
    /// clip.
    /// </summary>
    IEnumerator BabyVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        foreach (Transform child in GameObject.Find("BabyVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.2f);

        AudioSource.PlayClipAtPoint(babySound[Random.Range(0, babySound.Length)], transform.position);

        yield return new WaitForSeconds(5);

        muteSounds();
        foreach (Transform child in GameObject.Find("BabyVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

    /// <summary>
    /// The same timing as SacrificeVision on the TrainVision group. It also starts the animation on
    /// the Tunnels/Train child together with a train clip.
    /// </summary>
    IEnumerator TrainVision()
    {
        randomScareInProgress = true;

        AudioSource.PlayClipAtPoint(randomScareSound[Random.Range(0, randomScareSound.Length)], transform.position);

        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, GameObject.Find("Text Display").transform.position.y - 2000, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, GameObject.Find("Query Display").transform.position.y - 2000, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        foreach (Transform child in GameObject.Find("TrainVision").transform)
        {
            child.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.2f);

        AudioSource.PlayClipAtPoint(trainSound[Random.Range(0, trainSound.Length)], transform.position);
        // Tunnels is looked up as a direct child of TrainVision, so the loop above has just
        // activated it. Play() with no name plays the Animation component's default clip.
        GameObject.Find("TrainVision").transform.FindChild("Tunnels").FindChild("Train").GetComponent<Animation>().Play();

        yield return new WaitForSeconds(5);

        muteSounds();
        foreach (Transform child in GameObject.Find("TrainVision").transform)
        {
            child.gameObject.SetActive(false);
        }
        CameraFade.StartAlphaFade(Color.red, true, 1, 0);
        HeartRate.heartShock = true;
        GameObject.Find("Text Display").transform.position = new Vector3(GameObject.Find("Text Display").transform.position.x, 0.65f, GameObject.Find("Text Display").transform.position.z);
        GameObject.Find("Query Display").transform.position = new Vector3(GameObject.Find("Query Display").transform.position.x, 0.35f, GameObject.Find("Query Display").transform.position.z);
        muteSounds();
        // As in every scare here, the new delay is stored and randomScareInProgress is cleared
        // last. Anything reading that static therefore sees the scare as running through every
        // restore step.
        randomScareTimer = Random.Range(360f, 480f);
        randomScareInProgress = false;
    }

   
}
