/*
 * Drives a chasing enemy each frame. It measures distance to the player's body and picks walking,
 * standing or attacking. It watches for the player with a short forward ray plus the sweeping
 * MarySight camera, and then plays the matching animation through one switch on maryAction.
 * Sighting sets agro, which agroTimer keeps alive after sight is lost, and long sighting builds
 * runningTimer until the enemy starts running. Several conditions deactivate the object and refill
 * its countdowns so a later activation starts fresh, and doors and brick walls hit by a one-unit
 * ray are acted on directly.
 */
using UnityEngine;

public class MaryAI : MonoBehaviour {

    /// <summary>
    /// Chosen state read by the switch at the end of Update: 0 idle, 1 walk, 2 to 5 attacks, 6
    /// crawl, 7 door bash. Later steps in Update may overwrite an earlier choice in the same frame.
    /// </summary>
    public int maryAction;

    protected Animator anim;

    /// <summary>
    /// Limits both forward raycasts, the two-unit sight ray and the one-unit obstacle ray.
    /// </summary>
    public LayerMask myLayerMask;
    protected Ray ray;
    protected RaycastHit hit;
    protected RaycastHit sight;
    protected Transform maryCam;

    protected bool agro;
    /// <summary>
    /// Distance to the parent of the main camera, which the code treats as the player's body; it is
    /// recomputed each frame before any check uses it.
    /// </summary>
    protected float dist;
    /// <summary>
    /// Refilled to agroTimerValue on every frame the player is sighted and counted down otherwise;
    /// at zero or below, agro ends and idleTimer starts growing.
    /// </summary>
    protected float agroTimer;
    protected float agroTimerValue;
    public bool running;
    /// <summary>
    /// Seconds of sighting gathered while not running; once above runningAgro it is clamped to that
    /// value and running turns on.
    /// </summary>
    public float runningTimer;
    public float runningAgro;
    /// <summary>
    /// Grows only while agro is off; at 30 seconds it allows a despawn, and walking or sighting
    /// resets it to zero.
    /// </summary>
    public float idleTimer;
    protected bool playScareOnce;
    public bool maryDeath;

    /// <summary>
    /// timeout and searchTimer count down from their full values; either running out lets the enemy
    /// despawn once it is out of view and not agro.
    /// </summary>
    protected float timeout;
    protected float timeoutValue = 120.0f;

    public float searchTimer;
    protected float searchTimerValue;
    protected bool maryVisible;
    protected GameObject border;

    /// <summary>
    /// Full damage of a landed attack; level 9 raises it to 100.
    /// </summary>
    protected int hitDamage = 50;
    /// <summary>
    /// Set once a swing's full hit is applied, so that hit is not applied again until the Hit curve
    /// falls to 0.8 or below.
    /// </summary>
    protected bool attack;
    /// <summary>
    /// Set when a closed, unlocked door is bashed; while true, the walking branch in Update is
    /// skipped.
    /// </summary>
    public bool blocked;

    public AudioClip[] maryScreams;
    public AudioClip[] footsteps;

    /// <summary>
    /// Rerolled with even odds at start and at every despawn; this class sets it but does not read
    /// it.
    /// </summary>
    public bool awake;
    /// <summary>
    /// Makes the walking branch request one path search per spawn; it is cleared at each despawn.
    /// </summary>
    public bool searchOnce;
 
    void Start() {

        awake = (Random.value > 0.5f);

        // The Border child's renderer is the probe for visibility from the main camera in Update.
        border = transform.FindChild("Border").gameObject;

        anim = GetComponent<Animator>();
        maryCam = transform.FindChild("Camera");

        // Attacks turn this collider off, so it is switched on at start and again whenever the
        // enemy walks.
        GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;

        // Per-level tuning from the saved Level: runningAgro is the seconds of sighting before
        // running, searchTimerValue the lifetime before a despawn is allowed, and agroTimerValue
        // how long agro outlasts losing sight. A level not listed, such as 8, leaves all three at
        // zero.
        if (PlayerPrefs.GetInt("Level") == 1) {
            runningAgro = 20.0f;
            searchTimerValue = 90.0f;
            agroTimerValue = 10.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 2) {
            runningAgro = 20.0f;
            searchTimerValue = 90.0f;
            agroTimerValue = 10.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 3) {
            runningAgro = 20.0f;
            searchTimerValue = 95.0f;
            agroTimerValue = 15.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 4) {
            runningAgro = 15.0f;
            searchTimerValue = 100.0f;
            agroTimerValue = 20.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 5) {
            runningAgro = 15.0f;
            searchTimerValue = 110.0f;
            agroTimerValue = 25.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 6) {
            runningAgro = 10.0f;
            searchTimerValue = 115.0f;
            agroTimerValue = 30.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 7) {
            runningAgro = 10.0f;
            searchTimerValue = 120.0f;
            agroTimerValue = 35.0f;
        }
        if (PlayerPrefs.GetInt("Level") == 9) {
            runningAgro = 5.0f;
            searchTimerValue = 140.0f;
            agroTimerValue = 40.0f;
            hitDamage = 100;
        }

        // Both countdowns start full here and are refilled each time the enemy despawns.
        timeout = timeoutValue;
        searchTimer = searchTimerValue;

    }

    void Update() {

        // Each countdown stops once it dips just below zero, so it ends slightly negative rather
        // than drifting further.
        if (timeout >= 0.0f) {
            timeout -= 1.0f * Time.deltaTime;
        }

        if (searchTimer >= 0.0f) {
            searchTimer -= 1.0f * Time.deltaTime;
        }

        dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);

        // maryVisible blocks the despawn checks below while the Border renderer counts as visible
        // from the main camera.
        if (border.GetComponent<Renderer>().IsVisibleFrom(Camera.main)) {
            maryVisible = true;
        } else {
            maryVisible = false;
        }

        // While agro, the path is recomputed every frame and the heart-rate effect is held fast.
        if (agro) {
            GetComponent<AIPath>().SearchPath();
            HeartRate.heartFast = true;
        }

        // Within 1.2 units of a living player while agro, an attack is picked. Integer
        // Random.Range excludes its upper bound, so the value is 2, 3, 4 or 5, and a new one is
        // drawn on each such frame.
        if (dist <= 1.2f && agro && !Camera.main.transform.GetComponentInParent<Health>().dead) {
            maryAction = Random.Range(2, 6);
            GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
        } else {

            attack = false;

            // Not yet at the path target and not stopped by a door, so it walks, except that it
            // stands still while the player is on stairs.
            if (!GetComponent<AIPath>().TargetReached && !blocked) {

                if (!searchOnce) {
                    GetComponent<AIPath>().SearchPath();
                    searchOnce = true;
                }

                maryAction = 1;
                idleTimer = 0.0f;
                GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
                if (Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().onStairs) {
                    maryAction = 0;
                }

            } else {

                // At the target or blocked, it stands, silences the chase audio and clears the
                // alert and heart effects. Within three units it keeps asking for a path, so it
                // can move again if the player shifts.
                maryAction = 0;
                GetComponent<AudioSource>().mute = true;
                GetComponent<AudioSource>().Stop();
                AlertControl.alert = false;
                playScareOnce = false;
                HeartRate.heartFast = false;

                if (dist <= 3.0f) {
                    GetComponent<AIPath>().SearchPath();
                }

            }

        }

        if (dist <= 1.0f && Camera.main.transform.GetComponentInParent<Health>().dead) {
            maryDeath = true;
        }


        // Music is lowered within 40 units and raised beyond; the despawn blocks below override
        // this on the frame they run.
        if (dist <= 40.0f) {
            MusicControl.musicDown = true;
            MusicControl.musicUp = false;
        } else {
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
        }

        // Despawns when not agro and not visible, and either the timeout ran out with the player
        // at least 15 units away or the search time ran out at any distance. Deactivation stops
        // Update, so the music, alert and heart flags are reset here and the countdowns are
        // refilled for the next activation.
        if ((timeout <= 0.0f && dist >= 15.0f && !agro && !maryVisible) ||
            (searchTimer <= 0.0f && !agro && !maryVisible)) {
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
            AlertControl.alert = false;
            HeartRate.heartFast = false;
            transform.gameObject.SetActive(false);
            timeout = timeoutValue;
            searchTimer = searchTimerValue;
            awake = (Random.value > 0.5f);
            searchOnce = false;
        }
            

        // Both raycasts start at the body position but point along the eye camera's forward, which
        // MarySight sweeps left and right.
        ray = new Ray(transform.position, maryCam.transform.forward);
        Debug.DrawLine(ray.origin, ray.origin + ray.direction * 1000.0f);

        // Example at level 4: runningAgro is 15, so after about 15 seconds of sighting, not
        // necessarily continuous, running turns on and the timer is held at 15 until a landed hit
        // or a despawn clears it.
        if (runningTimer > runningAgro) {
            runningTimer = runningAgro;
            running = true;
        }

        // Sighting needs three things: the two-unit ray hits the object named ThePlayer,
        // MarySight's camera currently sees the player, and the player is alive.
        if (Physics.Raycast(ray, out sight, 2.0f, myLayerMask)) {

            if (sight.collider.name == "ThePlayer" && maryCam.GetComponent<MarySight>().playerVisible && !Camera.main.transform.GetComponentInParent<Health>().dead) {

                agro = true;

                GetComponent<AIPath>().SearchPath();

                // Chase audio is started only when not already playing, so it is not restarted
                // every frame.
                if (!GetComponent<AudioSource>().isPlaying) {
                    GetComponent<AudioSource>().mute = false;
                    GetComponent<AudioSource>().Play();
                }

                // The scream and camera shake fire once per chase; playScareOnce is cleared when
                // the enemy stops in the standing branch above.
                if (!maryCam.GetComponent<AudioSource>().isPlaying && !playScareOnce) {
                    maryCam.GetComponent<AudioSource>().PlayOneShot(maryScreams[Random.Range(0, maryScreams.Length)]);
                    Camera.main.GetComponent<Shake>().shakeAmount = 0.08f;
                    Camera.main.GetComponent<Shake>().shake = 0.5f;
                    playScareOnce = true;
                }

                AlertControl.alert = true;

                agroTimer = agroTimerValue;
                idleTimer = 0.0f;

                if (!running) {
                    runningTimer += 1.0f * Time.deltaTime;
                }
            

            } else {

                // Counts down on frames where the ray hits something other than a visible player,
                // and below on frames where it hits nothing.
                agroTimer -= 1.0f * Time.deltaTime;

            }

        } else {
            agroTimer -= 1.0f * Time.deltaTime;
        }

        if (agroTimer <= 0.0f) {
            agro = false;
            idleTimer += 1.0f * Time.deltaTime;
        }

        // Despawns after 30 seconds idle, standing at its target at least 10 units from the
        // player; unlike the timed despawn, this one also clears running.
        if (!agro && GetComponent<AIPath>().TargetReached && dist >= 10.0f && idleTimer >= 30.0f) {
            running = false;
            runningTimer = 0.0f;
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
            AlertControl.alert = false;
            HeartRate.heartFast = false;
            transform.gameObject.SetActive(false);
            timeout = timeoutValue;
            searchTimer = searchTimerValue;
            awake = (Random.value > 0.5f);
            searchOnce = false;
        }

        // This one-unit obstacle ray runs after maryAction was chosen above, so a door or blade
        // can override walking or attacking for this frame.
        if (Physics.Raycast(ray, out hit, 1.0f, myLayerMask)) {

            if (hit.collider.name == "Door") {

                // Door handling waits until none of its open, close or bash clips is playing. A
                // closed unlocked door is bashed and sets blocked, while a closed locked door is
                // flipped open, marked unlocked and has its DoorOpen called.
                if (!hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open") && 
                    !hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close") &&
                    !hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-bash")) {

                    if (!hit.collider.gameObject.transform.GetComponent<Door>().open && hit.collider.gameObject.transform.GetComponent<Door>().unlocked) {

                        blocked = true;
                        hit.collider.gameObject.transform.GetComponent<Animation>().Play("metal-door-bash");

                    }

                    if (!hit.collider.gameObject.transform.GetComponent<Door>().open && !hit.collider.gameObject.transform.GetComponent<Door>().unlocked) {

                        hit.collider.gameObject.transform.GetComponent<Door>().open = !hit.collider.gameObject.transform.GetComponent<Door>().open;
                        hit.collider.gameObject.transform.GetComponent<Door>().unlocked = true;
                        hit.collider.gameObject.transform.GetComponent<Door>().DoorOpen();

                    }

                }

            }

            // While the bash clip plays, the enemy holds the bash pose.
            if (hit.collider.name == "Door" && hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-bash")) {
                maryAction = 7;
            }

            // && binds tighter than ||, so it stands still either while the door opens or closes,
            // or when the ray hits any child of an object named blade01.
            if (hit.collider.name == "Door" && (hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open") || hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close")) ||
                hit.collider.transform.parent != null && hit.collider.transform.parent.transform.name == "blade01") {
                maryAction = 0;
            }

            // Brick wall: every child brick becomes a falling rigidbody pushed along the eye
            // camera's forward, and the wall collider is disabled so this fires only once.
            if (hit.collider.transform.name == "BrickWall") {

                Vector3 forward = transform.FindChild("Camera").forward;

                foreach (Transform brick in hit.collider.transform) {
                    brick.GetComponent<Rigidbody>().isKinematic = false;
                    brick.GetComponent<Rigidbody>().useGravity = true;
                    brick.GetComponent<Rigidbody>().AddForce(forward * 4);
                }

                hit.collider.GetComponent<AudioSource>().Play();
                hit.collider.GetComponent<ParticleSystem>().Play();
                hit.collider.enabled = false;

            }

        }

        // Applies the chosen state: each case sets canMove and the Speed float, and sets the four
        // attack bools so that at most one of them is true.
        switch (maryAction) {

            case 0:
                // IDLE
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                break;

            case 1:
                // NORMAL WALKING
                if (running) {
                    GetComponent<AIPath>().canMove = true;
                    GetComponent<AIPath>().speed = 0.9f;
                    anim.SetFloat("Speed", 2.1f);
                    if (anim.GetFloat("RunStep") > 0.8f) {
                        transform.FindChild("mary02:Body").GetComponent<AudioSource>().PlayOneShot(footsteps[Random.Range(0, footsteps.Length)]);
                    }
                    
                } else {
                    GetComponent<AIPath>().canMove = true;
                    GetComponent<AIPath>().speed = 0.7f;
                    anim.SetFloat("Speed", 1.6f);
                    if (anim.GetFloat("Step") > 0.8f) {
                        transform.FindChild("mary02:Body").GetComponent<AudioSource>().PlayOneShot(footsteps[Random.Range(0, footsteps.Length)]);
                    }
                }
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                break;

            case 2:
                // PUNCH RIGHT
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", true);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                // Each attack frame applies half of hitDamage, 25 at the default of 50, in
                // addition to the full hit gated below.
                Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage / 2);
                // attack gates the full hit to one per swing (cleared once the curve falls), and a
                // landed hit ends the running state.
                if (anim.GetFloat("Hit") > 0.8f && !attack) {
                    attack = true;
                    Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
                    running = false;
                    runningTimer = 0.0f;
                } else if (anim.GetFloat("Hit") <= 0.8f) {
                    attack = false;
                }
                break;

            case 3:
                // PUNCH LEFT
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", true);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage / 2);
                // Same hit gating as PUNCH RIGHT.
                if (anim.GetFloat("Hit") > 0.8f && !attack) {
                    attack = true;
                    Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
                    running = false;
                    runningTimer = 0.0f;
                } else if (anim.GetFloat("Hit") <= 0.8f) {
                    attack = false;
                }
                break;

            case 4:
                // SWIPE RIGHT
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", true);
                anim.SetBool("SwipeLeft", false);
                Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage / 2);
                if (anim.GetFloat("Hit") > 0.8f && !attack) {
                    attack = true;
                    Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
                    running = false;
                    runningTimer = 0.0f;
                } else if (anim.GetFloat("Hit") <= 0.8f) {
                    attack = false;
                }
                break;

            case 5:
                // SWIPE LEFT
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", true);
                Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage / 2);
                if (anim.GetFloat("Hit") > 0.8f && !attack) {
                    attack = true;
                    Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
                    running = false;
                    runningTimer = 0.0f;
                } else if (anim.GetFloat("Hit") <= 0.8f) {
                    attack = false;
                }
                break;

            case 6:
                // CRAWL
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                anim.SetBool("PunchRight", false);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                anim.SetBool("Crawl", true);
                break;

            case 7:
                // BASH DOOR
                GetComponent<AIPath>().canMove = false;
                anim.SetFloat("Speed", 0.0f);
                // The door bash reuses the right-punch animation bool but applies no damage.
                anim.SetBool("PunchRight", true);
                anim.SetBool("PunchLeft", false);
                anim.SetBool("SwipeRight", false);
                anim.SetBool("SwipeLeft", false);
                break;

        }

    }

    /// <summary>
    /// Touching an object named Spikes or Spikes02 despawns the enemy like the other despawn paths;
    /// bumping into the player while not agro only asks for a new path.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit) {

        if (hit.collider.name == "Spikes" || hit.collider.name == "Spikes02") {
            Debug.Log("RESPAWN MARY");
            running = false;
            runningTimer = 0.0f;
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
            transform.gameObject.SetActive(false);
            timeout = timeoutValue;
            searchTimer = searchTimerValue;
            awake = (Random.value > 0.5f);
            searchOnce = false;
        }

        if (hit.collider.name == "ThePlayer") {

            if (!agro) {
                GetComponent<AIPath>().SearchPath();
            }

        }

    }

}
