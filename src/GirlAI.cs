/*
 * Runs a jump-scare figure that appears when the player sees it up close, then hides and
 * deactivates itself. Start hides the meshes and picks a random action. Update counts down two
 * timers and checks whether the Border child is on screen with a clear line to the player. On a
 * sighting it reveals the figure, plays a shock sound and sets delayTimer; when that timer runs
 * out it fades the screen, sets HeartRate.heartShock and deactivates. A 120 second timeout and
 * collisions with the player or spikes reset it in the same way.
 */
using UnityEngine;

public class GirlAI : MonoBehaviour {
	
	public int girlAction;
	protected Animator anim;
	public LayerMask myLayerMask;
	protected Ray ray;
	protected RaycastHit hit;
	
	public bool girlVisible;
	public AudioClip[] shock1Sound;
	public AudioClip[] shock2Sound;//random
	public AudioClip[] shock3Sound;//Agro
	
	/// <summary>
	/// playSound1Once marks a sighting in progress and playSound2Once marks that its end has been
	/// handled; every reset path clears both so a later activation can scare again.
	/// </summary>
	protected bool playSound1Once;
	protected bool playSound2Once;
	protected GameObject border;
	public bool playerVisible;
	protected float dist;
	/// <summary>
	/// Seconds left in the current scare: 0.8 for an attacking sighting, 0.5 otherwise.
	/// </summary>
	protected float delayTimer;
	/// <summary>
	/// Seconds before the far-away reset near the end of Update may fire; set back to 120 only by
	/// that reset.
	/// </summary>
	protected float timeout;
	protected int hitDamage=10;
	
	void Start () {
		timeout = 120.0f;
		anim = GetComponent<Animator>();
		border = transform.FindChild("Border").gameObject;
		// Random.Range with int bounds excludes the maximum, so the action is 0, 1 or 2, never the
		// attack state 3.
		girlAction = Random.Range(0, 3);
		GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
		GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
		
		transform.FindChild("Border").GetComponent<Collider>().enabled = false;
	}
	
	
	void Update () {
		
		// Each timer stops counting once it drops below zero, so it rests at a small negative
		// value.
		if (timeout >= 0.0f) { timeout -= 1.0f * Time.deltaTime; }
		if (delayTimer >= 0.0f) { delayTimer -= 1.0f * Time.deltaTime; }
		
		dist = Vector3.Distance (this.transform.position, Camera.main.transform.parent.transform.position);
		
		if (border.GetComponent<Renderer>().IsVisibleFrom(Camera.main)) { 
			
			girlVisible = true;
			
		} else { 
			girlVisible = false;
		}
		
		
		// The linecast runs from Border to the player body through myLayerMask, and the sighting
		// needs its first hit to be ThePlayer, so objects in the mask block it.
		if(Physics.Linecast(border.transform.position, Camera.main.transform.parent.transform.position, out hit, myLayerMask)){
			
			// A sighting also needs Border on screen, the player within 3 units, no map, newspaper
			// or note view open, the candle unlit and no sighting already running.
			if( hit.collider.gameObject.name == "ThePlayer" && girlVisible && !playSound1Once && dist <= 3.0f && !MapCam.theMap && !NewspaperCam.theNewspaper && 
			!NoteCam.theNote && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight){
				
				playSound1Once = true;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled  = true;
				// An idle girl becomes the attacker, action 0 turning into 3 with a 0.8 second
				// window and an aggressive sound; a walking or running girl keeps her action and
				// gets 0.5 seconds.
				if (girlAction == 0 ){ 
					girlAction = 3; delayTimer =0.8f; 
					
					AudioSource.PlayClipAtPoint(shock3Sound[Random.Range(0, shock3Sound.Length)], transform.position);
				}else{ 
					delayTimer =0.5f;
					
					AudioSource.PlayClipAtPoint(shock2Sound[Random.Range(0, shock2Sound.Length)], transform.position);
				}
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = true;
				GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = true;
				GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = true;
				
			}else{
				// When the line is blocked or a condition fails, the CharacterController is
				// enabled.
				transform.GetComponent<CharacterController>().enabled  = true;
			}
		}
		
		// Runs once per sighting after delayTimer expires: it fades the screen, sets heartShock,
		// clears both flags, picks a new action, hides the meshes and light, and deactivates the
		// object.
		if (delayTimer <= 0.0f && playSound1Once && !playSound2Once ) { 
			playSound2Once = true;
			transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled  = false;
			if (girlAction == 3 ){
				
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0, shock1Sound.Length)], transform.position);
				CameraFade.StartAlphaFade( Color.black, true, 1.5f, 0f );
				HeartRate.heartShock = true;
				playSound1Once = false;
				playSound2Once = false;
				girlAction = Random.Range(0, 3);
				GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				transform.gameObject.SetActive(false);
				
			}else{
				AudioSource.PlayClipAtPoint(shock1Sound[Random.Range(0, shock1Sound.Length)], transform.position);
				CameraFade.StartAlphaFade( Color.black, true, 1.5f, 0f );
				HeartRate.heartShock = true;
				playSound1Once = false;
				playSound2Once = false;
				girlAction = Random.Range(0, 3);
				GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
				transform.gameObject.SetActive(false);
			}
			
		}
		
		// Resets only when the timeout has expired and the player is at least 15 units away, so
		// the timeout never removes her while the player is closer.
		if (timeout <= 0.0f && dist >= 15.0f) {
			playSound1Once = false;
			playSound2Once = false;
			girlAction = Random.Range(0, 3);
			timeout = 120.0f;
			GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
			transform.gameObject.SetActive(false);
		}
		
		// Applied every frame; the AudioSource is paused in every moving state and left alone when
		// idle.
		switch (girlAction){
			case 0: // Idle
				GetComponent<AIPath>().canMove = false;
				anim.SetFloat("Speed", 0f);
				break;
			case 1: //walk
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 0.3f;
				anim.SetFloat("Speed", 0.6f);
				break;
			case 2: // run
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 1.4f;
				anim.SetFloat("Speed", 1.6f);
				break;
			case 3: //Attack
				GetComponent<AudioSource>().Pause();
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 4.0f;
				anim.SetFloat("Speed", 2.1f);
			break;
		}
	}
	
	
	//If girl touches player attack
	void OnControllerColliderHit (ControllerColliderHit hit) {
		
		// Touch damage needs the attack state during the scare delay: once the delay ends, Update
		// hides her.
		if (hit.collider.name == "ThePlayer" && girlVisible && delayTimer > 0.0f && girlAction == 3 ){
			
			// Contact deals 10 damage and then ends the scare at once with the same reset used in
			// Update.
			Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
			
			HeartRate.heartShock = true;
			playSound1Once = false;
			playSound2Once = false;
			GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
			girlAction = Random.Range(0, 3);
			transform.gameObject.SetActive(false);
		}
		
		// Touching either spike object respawns her with the same reset, but without damage or
		// heart shock.
		if ( hit.collider.name == "Spikes"  || hit.collider.name == "Spikes02" ) { 
			Debug.Log("RESPAWN GIRL");
			playSound1Once = false;
			playSound2Once = false;
			GameObject.Find("Girl02Mesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl02ShortDressMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			GameObject.Find("Girl Light").GetComponent<Light>().enabled = false;
			girlAction = Random.Range(0, 3);
			transform.gameObject.SetActive(false);
		}
		
	}
	
	
	
}
