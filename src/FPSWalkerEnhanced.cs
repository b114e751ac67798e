/*
 * Moves a first-person player on a CharacterController once per physics step. Each step reads the
 * movement axes, slides, walks or jumps the controller, applies gravity, tracks falls and picks
 * footstep and landing sounds by scene name and the saved "Level" value. Running drains a 0 to 100
 * stamina pool; emptying it slows walking and blocks jumping until it is full again. The grounded
 * result of each Move call decides which branch the next step takes, and the collision and trigger
 * callbacks supply the last contact point and the stairs flag.
 */
using UnityEngine;

[RequireComponent (typeof (CharacterController))]
public class FPSWalkerEnhanced : MonoBehaviour {

    public float walkSpeed = 6.0f;
    public float runSpeed = 11.0f;
    public bool toggleRun = false;
    public bool slideWhenOverSlopeLimit = false;
    public bool slideOnTaggedObjects = false;
    public bool allowRun = true;
    public bool airControl = false;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float fallingDamageThreshold = 10.0f;
    public float slideSpeed = 12.0f;
    public float antiBumpFactor = .75f;
    public bool limitDiagonalSpeed = true;

    public AudioClip footstepsStone;
    public AudioClip footstepsCarpet;
    public AudioClip footstepsMetal;
    public AudioClip footstepsGrass;
    public AudioClip[] footstepsMetalStress;
    public AudioClip jump;

    public AudioClip jumpLand;
    public AudioClip jumpLandStone;
    public AudioClip jumpWater;
    public AudioClip jumpLandWater;

    /// <summary>
    /// World-space velocity kept between steps, so gravity accumulates into y while airborne and a
    /// jump's upward speed carries into the following steps.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    private bool grounded = false;
    private CharacterController controller;
    private Transform myTransform;
    /// <summary>
    /// Current horizontal speed, set each grounded step from walkSpeed or runSpeed, or flipped by
    /// Update when toggleRun is on.
    /// </summary>
    public float speed;
    private RaycastHit hit;
    /// <summary>
    /// Number of grounded steps with jump released needed before a jump; raised to 1000 on
    /// exhaustion and set back to 1 when stamina is full.
    /// </summary>
    public int antiBunnyHopFactor = 1;

    private float fallStartLevel;
    private bool falling;
    private float slideLimit;
    private float rayDistance;
    private Vector3 contactPoint;
    private bool playerControl = false;
    private int jumpTimer;

    public bool onStairs;
    public bool inWater;
    protected bool noStamina;
    /// <summary>
    /// Kept between 0 and 100: running costs 8 per second and a jump 25, while other grounded steps
    /// in the run block restore 5 per second.
    /// </summary>
    protected float stamina = 100.0f;
    public GUIStyle staminaStyle;

    protected GameObject GameManager;

    protected float stressTimer;

    void  Start () {

        controller = GetComponent<CharacterController>();
        myTransform = transform;
        speed = walkSpeed;
        // Reach of the slide ray from the centre: half the height plus the radius, e.g. height 2
        // and radius 0.5 give 1.5, one radius past the capsule's bottom.
        rayDistance = controller.height *.5f + controller.radius;
        // Surfaces steeper than this count as slides; a slopeLimit of 45 gives 44.5 degrees, just
        // under the steepest climbable angle.
        slideLimit = controller.slopeLimit - .5f;
        jumpTimer = antiBunnyHopFactor;

        // FixedUpdate reselects the clip on every grounded step, so this choice only covers the
        // time before the first landing.
        if (Application.loadedLevelName == "Dungeon") {
            if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 100) {
                transform.GetComponent<AudioSource>().clip = footstepsStone;
            }
        
            if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5) {
                transform.GetComponent<AudioSource>().clip = footstepsCarpet;
            }

            if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7) {
                transform.GetComponent<AudioSource>().clip = footstepsMetal;
            }
        }

        if (Application.loadedLevelName == "End") {

            transform.GetComponent<AudioSource>().clip = footstepsStone;

        }

        GameManager = GameObject.Find("Game Manager");
    }

    void FixedUpdate() {

        float inputX = Input.GetAxis("Horizontal");
        // Axis values lie between -1 and 1; with both at 1 the factor below, 0.7071, turns (1, 1)
        // into a vector of length 1.0 instead of 1.41.
        float inputY = Input.GetAxis("Vertical");
        // If both horizontal and vertical are used simultaneously, limit speed (if allowed), so the total doesn't exceed normal move speed
        float inputModifyFactor = (inputX != 0.0f && inputY != 0.0f && limitDiagonalSpeed)? .7071f : 1.0f;

        if (grounded) {

            // Metal footsteps take priority on an elevator, fence steam area or train;
            // onFenceSteam is set by FenceSteam's triggers.
            if (Camera.main.transform.GetComponentInParent<Interactions>().onElevator || Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam || Camera.main.transform.GetComponentInParent<Interactions>().onTrain) {
                transform.GetComponent<AudioSource>().clip = footstepsMetal;
            } else {

                if (Application.loadedLevelName == "Dungeon") {

                    if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 100 || PlayerPrefs.GetInt("Level") == 9) {
                        transform.GetComponent<AudioSource>().clip = footstepsStone;
                    }
                    
                    if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5) {
                        transform.GetComponent<AudioSource>().clip = footstepsCarpet;
                    }
                    
                    if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7) {
                        transform.GetComponent<AudioSource>().clip = footstepsMetal;
                    }
                }

                if (Application.loadedLevelName == "Main") {
                    transform.GetComponent<AudioSource>().clip = footstepsCarpet;
                }

                if (Application.loadedLevelName == "End") {
                    if (Camera.main.transform.GetComponentInParent<Interactions>().onGrass) {
                        transform.GetComponent<AudioSource>().clip = footstepsGrass;
                    } else {
                        transform.GetComponent<AudioSource>().clip = footstepsStone;
                    }
                }
            }

            if (stressTimer < 120.0f) {
                stressTimer += 1.0f * Time.deltaTime;
            }

            // Footsteps

            if (controller.velocity.magnitude > 0.4f) {

                #region walk animation

                Camera.main.GetComponent<Animation>().Play("player-walk");

                if(!GetComponent<AudioSource>().isPlaying) {
                    GetComponent<AudioSource>().Play();
                }


                // Once stressTimer has reached 120 seconds, each moving step on Dungeon levels 6
                // and 7 has about a one in ten chance to play a random stress clip and restart the
                // wait. Random.Range(0, 0) returns 0, so the array needs at least one clip.
                if(Random.value > 0.9f && stressTimer >= 120.0f && Application.loadedLevelName == "Dungeon") {
                    if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7) {
                        AudioSource.PlayClipAtPoint(footstepsMetalStress[Random.Range(0, footstepsMetalStress.Length)], transform.position);
                        stressTimer = 0.0f;
                    }
                }

                #endregion

            } else {
                GetComponent<AudioSource>().Pause();
            }

            bool flagSlide = false;

            // See if surface immediately below should be slid down. We use this normally rather than a ControllerColliderHit point,
            // because that interferes with step climbing amongst other annoyances
            if (Physics.Raycast(myTransform.position, -Vector3.up, out hit, rayDistance)) {
                // The angle between the normal and straight up is the slope angle; a 50 degree
                // slope against a limit of 44.5 sets the flag.
                if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                    flagSlide = true;
            }
            // However, just raycasting straight down from the center can fail when on steep slopes
            // So if the above raycast didn't catch anything, raycast down from the stored ControllerColliderHit point instead
            else{
                // The ray starts one unit above the stored contact point so it still hits the
                // surface the controller was touching; its result is not checked, so hit is empty
                // (no collider) if nothing is found.
                Physics.Raycast(contactPoint + Vector3.up, -Vector3.up, out hit);
                if (Vector3.Angle(hit.normal, Vector3.up) > slideLimit)
                    flagSlide = true;
            }

            // Landing, unless on stairs
            if (falling && onStairs == false) {

                // On stairs falling stays true while grounded, so this block runs later, once the
                // stairs trigger is left.
                falling = false;

                GetComponent<AudioSource>().mute = false;

                // The landing sound plays for drops over 0.02 or landings higher than the start;
                // starting at 5.00 and landing at 4.99 is a 0.01 drop and stays silent.
                if (fallStartLevel - myTransform.position.y > 0.02f || fallStartLevel - myTransform.position.y < 0.0f) {
                    if (inWater == false) {

                        if (Application.loadedLevelName == "Main") {
                            AudioSource.PlayClipAtPoint(jumpLand, transform.position);
                        }

                        if (Application.loadedLevelName == "Dungeon") {
                            AudioSource.PlayClipAtPoint(jumpLand, transform.position);
                        }

                        if (Application.loadedLevelName == "End") {
                            AudioSource.PlayClipAtPoint(jumpLandStone, transform.position);
                        }
                    } else {
                        AudioSource.PlayClipAtPoint(jumpLandWater, transform.position);
                    }
                }

                // Falling damage
                if (myTransform.position.y < (fallStartLevel - fallingDamageThreshold))
                    FallingDamageAlert (fallStartLevel - myTransform.position.y);

            }

            // While falling stays set on stairs, moving faster than 0.5 unmutes footsteps.
            if (controller.velocity.magnitude > 0.5f && falling == true && onStairs == true) {
                GetComponent<AudioSource>().mute = false;
            }

            #region player stamina

            // Exhaustion clamps stamina to 0 and requires 1000 released grounded steps before the
            // next jump. When the run block below runs, it adds 5 per second in this same step, so
            // the check normally fires once per exhaustion.
            if (stamina <= 0 && GameObject.Find("ThePlayer").GetComponent<Health>().godMode == false) {
                stamina = 0;
                noStamina = true;
                CameraFade.StartAlphaFade(Color.black, true, 5.0f, 0.0f);
                HeartRate.heartShock = true;
                antiBunnyHopFactor = 1000;
                jumpTimer = 0;
                // The saved tutorial3 flag keeps this note from showing again, across sessions
                // too, since PlayerPrefs persist.
                if (PlayerPrefs.GetInt("tutorial3") == 0) {

                    GameManager.GetComponent<TextDisplay> ().foundNotes.Add("Don't forget to save your stamina");
                    PlayerPrefs.SetInt("tutorial3", 1);

                }
                GameStats.TotalBreath();
            }

            if (noStamina) {

                // Lerp clamps its third argument to 0..1, so walkSpeed becomes stamina times the
                // step time, capped at 1; stamina 10 with a 0.02 s step gives 0.2.
                walkSpeed = Mathf.Lerp(0.0f, 1.0f, (stamina * Time.deltaTime));

            }

            if (stamina >= 100.0f) {
                stamina = 100.0f;
                noStamina = false;
                antiBunnyHopFactor = 1;
            }

            // These overwrite walkSpeed: 0.5 backwards and 1.0 forwards, while sideways-only input
            // keeps the last value. The inspector walkSpeed therefore only lasts until the first
            // vertical input.
            if (Input.GetAxis("Vertical") < 0.0f && noStamina == false) {

                walkSpeed = 0.5f;

            }

            if (Input.GetAxis("Vertical") > 0.0f && noStamina == false) {

                walkSpeed = 1.0f;

            }

            #endregion

            // Running needs the run button, forward input, stamina left and dry ground; this block
            // is skipped for toggled run, for ThePlayer02 and in the Continue scene.
            if (!toggleRun && allowRun && transform.name != "ThePlayer02" && Application.loadedLevelName != "Continue") {
                speed = (Input.GetButton("Run") && Input.GetAxis("Vertical") > 0.0f && noStamina == false && inWater == false)? runSpeed : walkSpeed;
                Camera.main.GetComponent<Animation>() ["player-walk"].speed = (Input.GetButton("Run") && Input.GetAxis("Vertical") > 0.0f && noStamina == false && inWater == false)? 1.5f : 1.0f;
                GetComponent<AudioSource>().pitch = (Input.GetButton("Run") && Input.GetAxis("Vertical") > 0.0f && noStamina == false && inWater == false)? 2.0f : 1.2f;
                // Stamina drains only while running faster than 1 and refills otherwise; 12.5
                // seconds of running empties a full bar and 20 seconds refill it.
                stamina = (Input.GetButton("Run") && Input.GetAxis("Vertical") > 0.0f && noStamina == false && inWater == false && controller.velocity.magnitude > 1.0f)? stamina -= (8.0f * Time.deltaTime) : stamina += (5.0f * Time.deltaTime);
            }

            if (transform.name == "ThePlayer02") {
                speed = walkSpeed;
            }

            #region can player slide

            // If sliding (and it's allowed), or if we're on an object tagged "Slide", get a vector pointing down the slope we're on
            if ((flagSlide && slideWhenOverSlopeLimit) || (slideOnTaggedObjects && hit.collider != null && hit.collider.tag == "Slide")) {
                // Negating the normal's y and orthonormalising it against the normal leaves a unit
                // vector pointing downhill. A normal of (0, 0.707, 0.707) gives (0, -0.707,
                // 0.707), which slideSpeed 12 scales to about (0, -8.49, 8.49).
                Vector3 hitNormal = hit.normal;
                moveDirection = new Vector3(hitNormal.x, -hitNormal.y, hitNormal.z);
                Vector3.OrthoNormalize (ref hitNormal, ref moveDirection);
                moveDirection *= slideSpeed;
                playerControl = false;
            }

            else if (MapCam.theMap || NewspaperCam.theNewspaper || NoteCam.theNote) {

                // Horizontal motion stops while a map, newspaper or note is shown, but y is kept,
                // so gravity still applies.
                moveDirection.x = 0;
                moveDirection.z = 0;

            // Otherwise recalculate moveDirection directly from axes, adding a bit of -y to avoid bumping down inclines
            } else {
                // Speed scales the -antiBumpFactor push along with the input: speed 1 and full
                // forward input give local (0, -0.75, 1) before rotation into world space.
                moveDirection = new Vector3(inputX * inputModifyFactor, -antiBumpFactor, inputY * inputModifyFactor);

                moveDirection = myTransform.TransformDirection (moveDirection) * speed;
                playerControl = true;

            }

            // Jump! But only if the jump button has been released and player has been grounded for a given number of frames

            if (!Input.GetButton ("Jump")){
                // Only grounded steps with the button released count, so jump must be released
                // between jumps; holding it cannot repeat one.
                jumpTimer++;
            }
            else if (jumpTimer >= antiBunnyHopFactor && transform.name != "ThePlayer02" && Application.loadedLevelName != "Continue" && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote) {

                if (inWater == false) {
                    AudioSource.PlayClipAtPoint(jump, transform.position);
                } else {
                    AudioSource.PlayClipAtPoint(jumpWater, transform.position);
                }

                // Gravity 20 with a 0.02 s step removes 0.4 per step, so a jump speed of 8 rises
                // for 20 steps.
                moveDirection.y = jumpSpeed;
                jumpTimer = 0;
                stamina -= 25.0f;
                GameStats.TotalJump();
            }
            #endregion


        } else {
            // If we stepped over a cliff or something, set the height at which we started falling

            if (!falling) {
                falling = true;
                fallStartLevel = myTransform.position.y;
                GetComponent<AudioSource>().mute = true;
            }

            // If air control is allowed, check movement but don't touch the y component
            if (airControl && playerControl) {
                moveDirection.x = inputX * speed * inputModifyFactor;
                moveDirection.z = inputY * speed * inputModifyFactor;
                moveDirection = myTransform.TransformDirection(moveDirection);
            }
        }

        // Apply gravity
        moveDirection.y -= gravity * Time.deltaTime;

        // Move the controller, and set grounded true or false depending on whether we're standing on something
        grounded = (controller.Move(moveDirection * Time.deltaTime) & CollisionFlags.Below) != 0;
    }
    
    void Update () {

        // If the run button is set to toggle, then switch between walk/run speed. (We use Update for this...
        // FixedUpdate is a poor place to use GetButtonDown, since it doesn't necessarily run every frame and can miss the event)
        if(toggleRun && grounded && Input.GetButtonDown ("Run")) {
            // FixedUpdate leaves speed alone while toggleRun is set, except for ThePlayer02, so
            // the toggled speed holds until the next press.
            speed = (speed == walkSpeed? runSpeed : walkSpeed);
        }
    }

    void OnControllerColliderHit (ControllerColliderHit hit)
    {
        contactPoint = hit.point;
    }

    void FallingDamageAlert (float fallDistance)
    {
        
    }

    void OnTriggerStay(Collider other) {

        if (other.gameObject.name == "Stairs Border") {

            onStairs = true;

        }
    }

    void OnTriggerExit(Collider other) {

        if (other.gameObject.name == "Stairs Border") {

            onStairs = false;

        }
    }
}
