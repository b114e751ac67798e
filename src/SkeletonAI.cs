/*
 * Drives a skeleton enemy. In LateUpdate it counts down two timers, measures its distance and yaw
 * against the main camera's parent, and checks whether its sub02 renderer is on screen. It then
 * linecasts from that renderer to the camera's parent to choose a numbered skeletonAction, and a
 * switch applies that action to AIPath, the Animator and the player's Health. Start decides once
 * whether this is a dummy, which skips the chase logic and may fall instead, and whether it starts
 * awake.
 */
using UnityEngine;
using DorsaNex;

public class SkeletonAI : MonoBehaviour {
	
	/// <summary>
	/// Case run at the end of LateUpdate: 1 chases, 6 falls, 7 holds still, and 8 shows the Dead
	/// pose and deals hitDamage once delayTimer runs out.
	/// </summary>
	public int skeletonAction;
	protected Animator anim;
	protected int hitDamage = 100;
	protected int hitDamageSmall = 30;
	public LayerMask myLayerMask;
	protected Ray ray;
	protected RaycastHit hit;
	public bool skeletonVisible;
	protected GameObject border;
	public AudioClip[] shock1Sound;

	/// <summary>
	/// Set when the close-range scare fires. After that the linecast branch is skipped every frame,
	/// so skeletonAction falls through to 8.
	/// </summary>
	protected bool playSound1Once;
	protected bool playSound2Once;

	protected float dist;

	/// <summary>
	/// Seconds before case 8 deals damage. The scare sets it to 0.8, and it counts down only while
	/// non-negative, so it ends slightly below zero.
	/// </summary>
	protected float delayTimer = 0;
	
	public bool awake = false;

	public bool angleMatchMove = false;

	protected bool shockOn;

	/// <summary>
	/// Shock cooldown in seconds. The checks need it to be exactly 0, which the else clamp in
	/// LateUpdate guarantees once it runs out.
	/// </summary>
	protected float shockTimer = 0;

	protected bool angleMatch;

	public bool dummySkeleton;
	public bool dummySkeletonFall;
	protected bool hitSmallOnce;

	// Use this for initialization
	void Start () {
	
		anim = GetComponent<Animator>();
		border = transform.FindChild("model").FindChild("sub02").gameObject;

		//calculate if dummy skeleton:

		dummySkeleton = (Random.value > 0.8f);
		
		//don't let the skeletons awaken in early level
		if(PlayerPrefs.GetInt("Level") >= 2 && !dummySkeleton){
		// Non-dummies on level 2 or later start awake about half the time; dummies, roughly one in
		// five skeletons, do not start awake.
		awake = Random.value > 0.5f;
		}

		//turn off Ai path component for dummy skeleton:
		if(dummySkeleton)
		{
		GetComponent<AIPath>().enabled = false;
		}

		//TURN OFF FULL COLLIDER COMPONENT FOR START
		transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
						

	
	}
	
	void LateUpdate () {

		if(delayTimer >= 0){
			delayTimer -= 1*Time.deltaTime;
		}

		if(shockTimer > 0){
			shockTimer -= 1*Time.deltaTime;
		}else{
		shockTimer = 0;
		}

//////CALCULATIONS

		dist = Vector3.Distance(transform.position,Camera.main.transform.parent.transform.position);

		//check if skeleton is visible

		if(border.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
		{
			skeletonVisible = true;

		}
		else
		{
			skeletonVisible = false;
		}

		//check if is awake and is at close dist to player

		if(dist <= 6.0f && awake == true)
		{
			// Signed yaw gap wrapped into -180..180. Example: parent at 350 and skeleton at 10
			// gives 520, Repeat gives 160, and minus 180 gives -20, inside the ±30 window. Outside
			// this branch, angleMatch keeps its last value.
			float yawDifference = Mathf.Repeat(Camera.main.transform.parent.localEulerAngles.y - transform.localEulerAngles.y + 180.0f, 360.0f) - 180.0f;
			if(yawDifference < 30.0f)
			{
				if(yawDifference > -30.0f)
				{

					angleMatch = true;

				}
				else
				{
					angleMatch = false;
				}
			}
			else
			{
				angleMatch = false;
			}
		}
			

//////RAYCAST

		if(Physics.Linecast(border.transform.position, 
		                    Camera.main.transform.parent.transform.position, 
		                    out hit, 
		                    myLayerMask.value) && !playSound1Once)
		{

				if(!dummySkeleton)
				{

					// Groups as ((player seen within 6 or already awake) and flashlight intensity
					// above 5) or (awake, angle matched, more than 1 and up to 6 away, off screen,
					// with no cooldown).
					if(((hit.collider.gameObject.name == "ThePlayer" && skeletonVisible && dist <= 6.0f) || awake == true) && Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 5.0f  || (awake == true && angleMatch == true && dist > 1.0f && dist <= 6.0f && !skeletonVisible && shockTimer == 0))
					{
						awake = true;
						
						//turn on full collider comp when awake becomes true
						transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
						
						transform.FindChild("Border").GetComponent<Query>().queryComplete = true;
						GetComponent<AIPath>().canSearch = true;
						GetComponent<AIPath>().canMove = true;
						
						GetComponent<AIPath>().pickNextWaypointDist = 5.0f;
						
						anim.speed = 1;
						
						skeletonAction = 1;
						
						if(awake == true && angleMatch == true && dist > 1.0f && dist <= 6.0f){
							
							angleMatchMove = true;
							
						}
						
						// Under 1 unit and on screen, the scare plays a clip, disables walking and
						// mouse look, and moves to case 8 with a 0.8 second damage delay.
						if(dist < 1.0f && playSound1Once == false && skeletonVisible == true)
						{
						
						playSound1Once = true;
						
						AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)],transform.position);
						((FPSWalkerEnhanced)Camera.main.transform.GetComponentInParent(typeof(FPSWalkerEnhanced))).enabled = false;
							((SmoothMouseLook)Camera.main.GetComponent(typeof(SmoothMouseLook))).enabled = false;
							delayTimer = 0.8f;
							anim.speed = 1;
							skeletonAction = 8;
						}
					}
					
					else
					{
					    // Otherwise the skeleton holds in case 7, freezing its animation if awake.
					    // It uses a shorter waypoint distance when the line is blocked by
					    // something other than the player.
					    if(awake == true)
						{
							anim.speed = 0;
						}
						
						skeletonAction = 7;
						
						if(hit.collider.gameObject.name!="ThePlayer"){
							
							GetComponent<AIPath>().pickNextWaypointDist = 1.0f;
							
						}
						
						if(hit.collider.gameObject.name == "ThePlayer" && awake && dist >= 1.2f && skeletonVisible && shockTimer == 0 && angleMatchMove){
							angleMatchMove = false;
						}
						
						// Within 1.2 units, angle matched and seen, a shock deals 50 damage and
						// starts a 60 second cooldown. At 1.2 or more, the check above clears
						// angleMatchMove instead.
						if(hit.collider.gameObject.name == "ThePlayer" && awake && dist < 1.2f && skeletonVisible && shockTimer == 0 && angleMatchMove){
							
							shockTimer = 60;
							
							AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)],transform.position);
							HeartRate.heartShock = true;
							((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(50);
						}
					}
					
					
					
				}

/// CHECK SKELETON FALL

				//dummy skeleton may fall when player is close enough:
				
				else if(hit.collider.gameObject.name == "ThePlayer" && skeletonVisible && dist <= 1.0f && Camera.main.transform.parent.GetComponent<Interactions>().skeletonFallTimer == 0)
				{
					// About a one-in-ten chance each qualifying frame. The shared
					// skeletonFallTimer must be 0, so a fall that sets it blocks further falls
					// while it stays nonzero.
					dummySkeletonFall = (Random.value > 0.9f);
					
					if(dummySkeletonFall)
					{
					skeletonAction = 6;			
					}
				}

			}

		else{
			// Reached when the linecast hits nothing, or on every frame after the scare has fired.
			skeletonAction = 8;
		}
			
			
		switch(skeletonAction){
		case 0:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			break;
			
		case 1:
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().Update();
			anim.SetFloat("Speed",1.6f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			break;
			
		// Cases 2 to 5 each raise one attack flag and call Attack with hitDamageSmall on every
		// frame the state is held.
		case 2:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",true);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(hitDamageSmall);
			break;
		case 3:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",true);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(hitDamageSmall);
			break;
		case 4:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",true);
			anim.SetBool("SwipeLeft",false);
			((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(hitDamageSmall);
			break;
		case 5:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",true);
			((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(hitDamageSmall);
			break;
		case 6:
			GetComponent<AIPath>().canMove = false;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			
			if(Random.value>0.5f){
				anim.SetBool("Fall01",true);
			}
			else
			{
				anim.SetBool("Fall02",true);
			}
						
			transform.GetComponent<Collider>().GetComponent<CharacterController>().enabled = false;
			transform.FindChild("Border").GetComponent<Collider>().enabled = false;
			
			if(playSound2Once==false){
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0,shock1Sound.Length)],transform.position);
				HeartRate.heartShock = true;
				playSound2Once = true;
				// Runs once per skeleton and sets the shared fall timer to 240–360.
				Camera.main.transform.parent.GetComponent<Interactions>().skeletonFallTimer = Random.Range(240.0f,360.0f);
			}
			break;
			
		case 7:
				GetComponent<AIPath>().canMove = false;
				GetComponent<AIPath>().Update();
				anim.SetFloat("Speed",0.0f);
				anim.SetBool("PunchRight",false);
				anim.SetBool("PunchLeft",false);
				anim.SetBool("SwipeRight",false);
				anim.SetBool("SwipeLeft",false);
				anim.SetBool("Pause",true);
			break;
		
		case 8:
			GetComponent<AIPath>().canMove = true;
			GetComponent<AIPath>().speed = 0;
			anim.SetFloat("Speed",0.0f);
			anim.SetBool("PunchRight",false);
			anim.SetBool("PunchLeft",false);
			anim.SetBool("SwipeRight",false);
			anim.SetBool("SwipeLeft",false);
			anim.SetBool("Dead",true);
			// Once delayTimer is at or below 0, hitDamage is applied again every frame, and
			// anim.speed 0 freezes the pose.
			if(delayTimer <= 0)
			{
			((Health)Camera.main.transform.GetComponentInParent(typeof(Health))).Attack(hitDamage);
			anim.speed = 0;
			}
			break;
			}
		
		}
}
