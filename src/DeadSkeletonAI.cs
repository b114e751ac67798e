/*
 * Drives one skeleton enemy. Start caches the animator, a model renderer used for visibility, and
 * the hand and eye bones; on level 9 it also raises damage and turns listening on. On level 9,
 * LateUpdate sets path speed and the alert colour from Inventory.skulls. FixedUpdate counts down
 * timers, opens doors or breaks brick walls ahead while awake, and, when the player linecast hits
 * something, runs the wake, chase, alert, attack, flashlight-blind and death steps in that order.
 * Skeletons coordinate through deadSkeletonAwake, deadSkeletonTimer and globalAgro on the
 * Interactions component of the camera's parent, and through the static MusicControl and HeartRate
 * flags.
 */
using UnityEngine;
using Pathfinding;

public class DeadSkeletonAI : MonoBehaviour {
	
	// Variables
	protected Animator anim;
	/// <summary>
	/// Layers for the line-of-sight linecast from the model toward the player rig.
	/// </summary>
	public LayerMask myLayerMask;
	/// <summary>
	/// Layers for the one-unit forward ray that finds doors and brick walls.
	/// </summary>
	public LayerMask myLayerMask2;
	protected Ray ray;
	protected RaycastHit hit;
	protected RaycastHit hit2;
	public bool skeletonVisible;
	protected float dist;
	/// <summary>
	/// Set only when the forward ray hits a Door, so the door check at the end of FixedUpdate may
	/// use the value from an earlier step.
	/// </summary>
	protected float distDoor;
	protected GameObject border;
	public AudioClip[] shockSound;
	public AudioClip[] shockMusic;
	public AudioClip[] hurtSound;
	public AudioClip deathSound;
	protected bool playSound1Once;
	protected bool playSound2Once;
	protected bool playHurtSound1Once;
	protected bool playHurtSound2Once;
	protected bool awake;
	public bool listening;
	protected bool dead;
	protected bool blind;
	/// <summary>
	/// Seconds of enforced pause: 5 after waking, 11 after a flashlight hit; chasing, attacking and
	/// being blinded again all need it at or below zero.
	/// </summary>
	protected float waitTimer;
	/// <summary>
	/// Set to 1 on every step spent in attack range, so chasing resumes about a second after the
	/// player leaves that range.
	/// </summary>
	protected float attackTimer;
	protected Transform leftHand;
	protected Transform rightHand;
	protected Transform eyes;
	public Color alertLightOff;
	public Color alertLightOn;
	/// <summary>
	/// Alert colours for each five-skull band, copied into alertLightOn on level 9.
	/// </summary>
	public Color alertLightOn5;
	public Color alertLightOn10;
	public Color alertLightOn15;
	public Color alertLightOn20;
	public Color alertLightOn25;
	public Color alertLightOn30;
	public Color alertLightOn35;
	public Color alertLightOn40;
	public Color alertLightOn45;
	public Color alertLightOn50;
	public AudioClip[] alertSound;
	/// <summary>
	/// Stops the alert clip repeating until the player is lost beyond 5 units.
	/// </summary>
	public bool alertOnce;
	public bool forceAwake;
	public bool bossSkeleton;
	protected int hitDamage = 35;
	/// <summary>
	/// Each flashlight hit takes 35 off, or on level 9 takes 100 (70 for the boss). Outside level 9
	/// that gives 100 → 65 → 30 → -5, with hurt sounds at 65 and 30 and death on the third hit.
	/// </summary>
	public int health = 100;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		border = transform.FindChild("model").FindChild("sub02").gameObject;
		// The collider stays off until the chase branch in FixedUpdate turns it on.
		transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;

		// These paths depend on exact rig bone names; if a name changes, FindChild returns null
		// and later uses of the bone throw.
		leftHand = transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("mixamorig:LeftShoulder").FindChild("mixamorig:LeftArm").FindChild("mixamorig:LeftForeArm").FindChild("mixamorig:LeftHand").FindChild("mixamorig:LeftHandIndex1");
		rightHand = transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("mixamorig:RightShoulder").FindChild("mixamorig:RightArm").FindChild("mixamorig:RightForeArm").FindChild("mixamorig:RightHand").FindChild("mixamorig:RightHandIndex1");
		eyes = transform.FindChild("mixamorig:Hips").FindChild("mixamorig:Spine").FindChild("mixamorig:Spine1").FindChild("mixamorig:Spine2").FindChild("mixamorig:Neck").FindChild("mixamorig:Head").FindChild("DeadSkeletonEyes");

		// Level 9: each skeleton gets a random pitch, a 100-damage hit, and listens from the start
		// without needing to be woken.
		if(PlayerPrefs.GetInt("Level") == 9)
		{
			eyes.GetComponent<AudioSource>().pitch = Random.Range(0.8f,1.2f);
			transform.GetComponentInChildren<AudioSource>().pitch = Random.Range(0.8f,1.2f);
			hitDamage = 100;
			listening = true;
		}
	}

	void LateUpdate()
	{
		if(bossSkeleton)
		{
			// The boss's particles follow the current alert colour at half alpha.
			leftHand.GetComponent<ParticleSystem>().startColor = new Color(alertLightOn.r, alertLightOn.g, alertLightOn.b, 0.5f);	
			rightHand.GetComponent<ParticleSystem>().startColor = new Color(alertLightOn.r, alertLightOn.g, alertLightOn.b, 0.5f);
			eyes.FindChild("Head Particles").GetComponent<ParticleSystem>().startColor = new Color(alertLightOn.r, alertLightOn.g, alertLightOn.b, 0.5f);
			GetComponent<ParticleSystem>().startColor = new Color(alertLightOn.r, alertLightOn.g, alertLightOn.b, 0.5f);
		}
		if(PlayerPrefs.GetInt("Level") == 9)
		{
			if(Inventory.skulls >= 5)
			{
				// While walking with five or more skulls, animation speed matches path speed. That
				// speed is the one set on the previous LateUpdate, because the bands below are
				// applied after this line.
				if(anim.GetBool("Walk"))
				{
					GetComponent<Animator>().speed = GetComponent<AIPath>().speed;
				}
				else
				{
					GetComponent<Animator>().speed = 0.7f;
				}
			}
			else
			{
				GetComponent<Animator>().speed = 0.7f;
			}

			// The eye lights also take alertLightOn before this frame's band update, so a colour
			// change shows one frame later.
			eyes.FindChild("Spotlight").GetComponent<Light>().range = 15;
			eyes.FindChild("Spotlight").GetComponent<Light>().intensity = 8;
			eyes.FindChild("light").GetComponent<Light>().color = alertLightOn;
			eyes.FindChild("light 1").GetComponent<Light>().color = alertLightOn;
			eyes.FindChild("light 2").GetComponent<Light>().color = alertLightOn;
			eyes.FindChild("Cone").GetComponent<Renderer>().material.color = alertLightOn;
			eyes.FindChild("Cone 1").GetComponent<Renderer>().material.color = alertLightOn;
			if(bossSkeleton && forceAwake && !dead)
			{
				leftHand.GetComponent<ParticleSystem>().Play();	
				rightHand.GetComponent<ParticleSystem>().Play();
				eyes.FindChild("Head Particles").GetComponent<ParticleSystem>().Play();
			}

			// Bands of five skulls: 5–9 gives speed 1, and each further band adds 0.5, up to 5.5
			// at 50 or more. For example, 27 skulls falls in 25–29, giving speed 3 and
			// alertLightOn25. Below 5 skulls nothing here changes, so the inspector values remain.
			if(Inventory.skulls >= 5 && Inventory.skulls < 10)
			{
				GetComponent<AIPath>().speed = 1f;
				alertLightOn = alertLightOn5;
			}
			if(Inventory.skulls >= 10 && Inventory.skulls < 15)
			{
				GetComponent<AIPath>().speed = 1.5f;
				alertLightOn = alertLightOn10;
			}
			if(Inventory.skulls >= 15 && Inventory.skulls < 20)
			{
				GetComponent<AIPath>().speed = 2f;
				alertLightOn = alertLightOn15;
			}
			if(Inventory.skulls >= 20 && Inventory.skulls < 25)
			{
				GetComponent<AIPath>().speed = 2.5f;
				alertLightOn = alertLightOn20;
			}
			if(Inventory.skulls >= 25 && Inventory.skulls < 30)
			{
				GetComponent<AIPath>().speed = 3f;
				alertLightOn = alertLightOn25;
			}
			if(Inventory.skulls >= 30 && Inventory.skulls < 35)
			{
				GetComponent<AIPath>().speed = 3.5f;
				alertLightOn = alertLightOn30;
			}
			if(Inventory.skulls >= 35 && Inventory.skulls < 40)
			{
				GetComponent<AIPath>().speed = 4f;
				alertLightOn = alertLightOn35;
			}
			if(Inventory.skulls >= 40 && Inventory.skulls < 45)
			{
				GetComponent<AIPath>().speed = 4.5f;
				alertLightOn = alertLightOn40;
			}
			if(Inventory.skulls >= 45 && Inventory.skulls < 50)
			{
				GetComponent<AIPath>().speed = 5f;
				alertLightOn = alertLightOn45;
			}
			if(Inventory.skulls >= 50)
			{
				GetComponent<AIPath>().speed = 5.5f;
				alertLightOn = alertLightOn50;
			}
		}
	}
	
	void FixedUpdate () 
	{
		// Each timer stops once it passes zero, so it settles slightly negative; the checks below
		// use <= 0.
		if(waitTimer >= 0)
		{
			waitTimer -= 1 * Time.deltaTime;
		}
		if(attackTimer >= 0)
		{
			attackTimer -= 1 * Time.deltaTime;
		}
		
		// Distance is measured to the camera's parent, the player rig, and feeds the 5, 3, 1.5 and
		// 1.3 unit thresholds below.
		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);
		ray = new Ray (transform.position, transform.forward);
		
		if(border.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
		{
			skeletonVisible = true;
		}
		else
		{
			skeletonVisible = false;
		}

		// Door raycast to open door
		if(awake && Physics.Raycast(ray, out hit2, 1f, myLayerMask2) && listening)
		{
			if(hit2.collider.name == "Door")
			{
				distDoor = Vector3.Distance (transform.position, hit2.collider.transform.position);

				// A closed door that is not animating is opened and marked unlocked, letting the
				// skeleton pass.
				if(distDoor <= 1 && awake && !hit2.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open") && !hit2.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close") && !hit2.collider.gameObject.transform.GetComponent<Door>().open)
				{
					hit2.collider.gameObject.transform.GetComponent<Door>().open = !hit2.collider.gameObject.transform.GetComponent<Door>().open;
					hit2.collider.gameObject.transform.GetComponent<Door>().unlocked = true;
					hit2.collider.gameObject.transform.GetComponent<Door>().DoorOpen();
				}
				
				// While a door animates, or when the hit's parent is named blade01, the skeleton
				// stops and stops walking.
				if(hit2.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open") || hit2.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close") || hit2.collider.transform.parent.transform.name == "blade01")
				{
					GetComponent<AIPath>().canMove = false;
					anim.SetBool("Walk", false);
				}
			}
			// The wall breaks once: each child rigidbody is released and pushed forward, then the
			// wall collider is disabled so the ray no longer hits it.
			if(hit2.collider.transform.name == "BrickWall")
			{
				Vector3 force = transform.forward;
				foreach(Transform child in hit2.collider.transform)
				{
					child.GetComponent<Rigidbody>().isKinematic = false;
					child.GetComponent<Rigidbody>().useGravity = true;
					child.GetComponent<Rigidbody>().AddForce(force * 4);
				}

				hit2.collider.GetComponent<AudioSource>().Play();
				hit2.collider.GetComponent<ParticleSystem>().Play();
				hit2.collider.enabled = false;
			}
		}
		
		// Coding for skeleton
		if(Physics.Linecast(border.transform.position, Camera.main.transform.parent.transform.position, out hit, myLayerMask) && listening)
		{
			// Waking needs all of these: the player is the first thing hit, the model is visible,
			// the player is within 3 units, this skeleton has not woken, the shared timer is
			// exactly 0, no Mary or Ghost object exists, and no skeleton already holds the shared
			// awake flag.
			if(hit.collider.gameObject.name == "ThePlayer" && skeletonVisible && dist <= 3 && playSound1Once == false && Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonTimer == 0 && GameObject.Find("Mary") == null && GameObject.Find("Ghost") == null && !Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake)
			{
				Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake = true;

				anim.SetBool("Scare", true);
				AudioSource.PlayClipAtPoint(shockSound[Random.Range(0, shockSound.Length)], transform.position);
				AudioSource.PlayClipAtPoint(shockMusic[Random.Range(0, shockMusic.Length)], transform.position);
				transform.GetComponent<AudioSource>().Play(); // Coughing
				transform.FindChild("Drone").GetComponent<AudioSource>().Play();
				transform.FindChild("Drone").GetComponent<Light>().enabled = true;
				transform.FindChild("Fly").GetComponent<AudioSource>().Stop();
				playSound1Once = true;
				awake = true;
				waitTimer = 5;
				
				transform.gameObject.GetComponent<ParticleSystem>().Play();
				HeartRate.heartShock = true;
				MusicControl.musicDown = true;
				MusicControl.musicUp = false;
				
				foreach(Transform child in eyes)
				{
					child.gameObject.SetActive(true);
				}
			}

			// A forced wake skips the proximity and visibility checks and plays no shock clips or
			// heart shock. It still runs only once, guarded by playSound1Once.
			if(forceAwake && !playSound1Once )
			{
				Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake = true;
				
				anim.SetBool("Scare", true);
				transform.GetComponent<AudioSource>().Play(); // Coughing
				transform.FindChild("Drone").GetComponent<AudioSource>().Play();
				transform.FindChild("Drone").GetComponent<Light>().enabled = true;
				transform.FindChild("Fly").GetComponent<AudioSource>().Stop();
				playSound1Once = true;
				awake = true;
				waitTimer = 5;
				
				transform.gameObject.GetComponent<ParticleSystem>().Play();
				MusicControl.musicDown = true;
				MusicControl.musicUp = false;
				
				foreach(Transform child in eyes)
				{
					child.gameObject.SetActive(true);
				}
			}

			// The skeleton chases while the path target is unreached and both timers have run out.
			// When blind, neither branch runs, so the blind animation state is left as it is.
			if(GetComponent<AIPath>().TargetReached == false && awake && waitTimer <= 0 && attackTimer <= 0 && !dead)
			{
				blind = false;
				GetComponent<AIPath>().canMove = true;
				anim.SetBool("Walk", true);
				anim.SetBool("Attack", false);
				anim.SetBool("Blind", false);
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = true;
			}
			else if(!blind)
			{
				blind = false;
				GetComponent<AIPath>().canMove = false;
				anim.SetBool("Walk", false);
				anim.SetBool("Blind", false);
			}

			// Search close
			if(hit.collider.gameObject.name != "ThePlayer" && dist > 5 && awake)
			{
				GetComponent<AIPath>().canSearch = false;
				eyes.FindChild("Spotlight").GetComponent<Light>().color = alertLightOff;
				alertOnce = false;
			}
			else if(hit.collider.gameObject.name == "ThePlayer" && dist <= 5 && awake)
			{
				GetComponent<AIPath>().canSearch = true;
				eyes.FindChild("Spotlight").GetComponent<Light>().color = alertLightOn;
				
				if(!alertOnce)
				{
					if(!eyes.GetComponentInChildren<AudioSource>().isPlaying)
					{
						eyes.GetComponent<AudioSource>().PlayOneShot(alertSound[Random.Range(0, alertSound.Length)]);
						alertOnce = true;
					}
				}

				if(PlayerPrefs.GetInt("Level") == 9)
				{
					if(!Camera.main.transform.parent.GetComponent<Interactions>().globalAgro)
					{
						Camera.main.transform.parent.GetComponent<Interactions>().globalAgro = true;
					}
				}
			}

			if(awake)
			{
				// The first awake skeleton in update order that is not searching takes the shared
				// globalAgro flag: it starts searching and clears the flag.
				if(Camera.main.transform.parent.GetComponent<Interactions>().globalAgro)
				{
					if(!GetComponent<AIPath>().canSearch)
					{
						GetComponent<AIPath>().canSearch = true;
						Camera.main.transform.parent.GetComponent<Interactions>().globalAgro = false;
					}
				}
			}
			
			// Attack range
			if(dist < 1.3f && awake && waitTimer <= 0 && !dead && !blind)
			{
				blind = false;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
				anim.SetBool("Attack", true);
				
				if(anim.GetFloat("Hit") > 0.5f)
				{
					Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
					Camera.main.transform.parent.FindChild("Burning").GetComponent<ParticleSystem>().Play();
				}
				attackTimer = 1;
			}

			// Blind
			if(skeletonVisible && dist <= 1.5f && waitTimer <= 0 && !dead && awake && Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 3f)
			{
				blind = true;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
				if(PlayerPrefs.GetInt("Level") == 9)
				{
					if(!bossSkeleton)
					{
						health -= 100;
					}
					else
					{
						health -= 70;
					}
				}
				else
				{
					health -= 35;
				}

				// Hurt sounds are keyed to the exact values 65 and 30, which only the 35-point
				// hits reach from 100.
				if(playHurtSound1Once == false && health == 65)
				{
					anim.SetBool("Attack", false);
					transform.GetComponentInChildren<AudioSource>().PlayOneShot(hurtSound[Random.Range(0, hurtSound.Length)]);
					playHurtSound1Once = true;
				}
				if(playHurtSound2Once == false && health == 30)
				{
					anim.SetBool("Attack", false);
					transform.GetComponentInChildren<AudioSource>().PlayOneShot(hurtSound[Random.Range(0, hurtSound.Length)]);
					playHurtSound2Once = true;
				}
				waitTimer = 11;
			}
			if(blind && !dead && health > 0)
			{
				anim.SetBool("Blind", true);
			}
			
			// Death runs once, guarded by dead. It releases the shared awake flag and sets the
			// shared timer to a random 240–360; since waking needs that timer at 0, no skeleton
			// can wake until it is back at 0.
			if(health <= 0 && !dead)
			{
				dead = true;
				awake = false;
				MusicControl.musicUp = true;
				MusicControl.musicDown = false;
				eyes.GetComponent<AudioSource>().Stop();
				AudioSource.PlayClipAtPoint(deathSound, transform.position);
				anim.SetBool("Dead", true);
				GetComponent<AIPath>().canMove = false;
				GetComponent<AIPath>().canSearch = false;
				transform.GetComponent<AudioSource>().Stop();
				transform.FindChild("Drone").GetComponent<AudioSource>().Stop();
				transform.FindChild("Drone").GetComponent<Light>().enabled = false;
				transform.gameObject.GetComponent<ParticleSystem>().Stop();
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
				Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake = false;
				Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonTimer = Random.Range(240.0f,360.0f);
				foreach(Transform child in eyes)
				{
					child.gameObject.SetActive(false);
				}
				if(bossSkeleton)
				{
					leftHand.GetComponent<ParticleSystem>().Stop();	
					rightHand.GetComponent<ParticleSystem>().Stop();
				}
			}

			// && binds tighter than ||, so the blade01 test stops movement on its own, whatever
			// the door part says.
			if(hit.collider.name == "Door" && distDoor <= 1 && (hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-open") || hit.collider.gameObject.transform.GetComponent<Animation>().IsPlaying("metal-door-close")) || hit.collider.transform.parent != null && hit.collider.transform.parent.transform.name == "blade01")
			{
				GetComponent<AIPath>().canMove = false;
				anim.SetBool("Walk", false);
			}
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Bumping the player while awake only starts the attack animation; damage is still applied
		// in FixedUpdate's range check.
		if(hit.collider.name == "ThePlayer" && awake)
		{
			anim.SetBool("Attack", true);
		}
	}
}
