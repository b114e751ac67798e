/*
 * Drives a ghost enemy that can be seen and heard only while the player's candle is unlit. Each
 * frame Update measures the distance to the camera's parent and picks a numeric action from that
 * distance, the player's Health.dead flag and the Candle.candleLight flag. The switch at the end
 * then applies that action to the AIPath mover, the CharacterController height and the Animator
 * parameters. All damage goes through Health.Attack on the camera's parent.
 */
using UnityEngine;

public class GhostLady : MonoBehaviour {
	
	/// <summary>
	/// Action code read by the switch in Update: 0 idle, 1 walk, 2 run, 3 attack, 4 scared.
	/// </summary>
	public int ghostLadyAction;
	protected Animator anim;
	protected float dist;
	protected bool idle;
	/// <summary>
	/// Damage dealt on each frame the attack animation's Hit curve is above 0.5; Start raises it to
	/// 50 when the saved Level is 9.
	/// </summary>
	protected int hitDamage=25;
	
		
	void Start () {
		anim = GetComponent<Animator>();
		idle = (Random.value) > 0.5f;
		idle = true;
		// With idle set, the ghost starts in action 0 and waits until the player comes near.
		if (idle){ ghostLadyAction = 0; }
		if ( PlayerPrefs.GetInt("Level") == 9 ){ hitDamage = 50; }
	}
	
	
	void Update () {
		// Distance is measured to the camera's parent, the player body, so the 2, 1, 0.5 and 20
		// unit thresholds below are all taken from there.
		dist = Vector3.Distance (this.transform.position, Camera.main.transform.parent.transform.position);
		// While idle, the ghost wakes only when a living player is within 2 units and the candle
		// is out; until then it just shows or hides with the candle, and a dead player matches
		// neither branch, so visibility stays as it was.
		if (idle) {
			//when player is close wake ghostlady
			if ( dist <= 2.0f && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ) { idle=false; }
			//if player is not dead and candle is not lit
			if( !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ){
				//display
				transform.FindChild("GhostFaceCover").GetComponent<SkinnedMeshRenderer>().enabled = true;
				transform.FindChild("GhostBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
				transform.FindChild("GhostDress").GetComponent<SkinnedMeshRenderer>().enabled = true;
				GetComponent<AudioSource>().mute = false;
			}
			//if player is not dead and candle is lit
			if( !Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ){
				//hide
				transform.FindChild("GhostFaceCover").GetComponent<SkinnedMeshRenderer>().enabled = false;
				transform.FindChild("GhostBody").GetComponent<SkinnedMeshRenderer>().enabled = false;
				transform.FindChild("GhostDress").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GetComponent<AudioSource>().mute = true;
			}
		}else{
			
			// Once awake it is unmuted first, and may be muted again later in the same frame if
			// the candle is lit.
			GetComponent<AudioSource>().mute = false;
			//Close to player, chase player
			if ( dist <= 1.0f && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ) {
				// Within 1 unit it attacks and turns its collider off so it can reach the player;
				// beyond 1 unit the collider comes back and it walks.
				ghostLadyAction = 3;
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled  = false;
			}else if ( dist > 1.0f && !Camera.main.transform.GetComponentInParent<Health>().dead ) {
				transform.GetComponent<CharacterController>().GetComponent<Collider>().enabled  = true;
				// If the player is dead, or the candle is lit within 1 unit, neither branch runs
				// and the previous frame's action stays.
				ghostLadyAction = 1;
			}
			
			
			// Inside 0.5 units, contact damage of 10 is applied every frame, on top of any attack
			// damage from the switch below.
			if ( dist <= 0.5 && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ) { Camera.main.transform.GetComponentInParent<Health>().Attack(10); }
			
			
			if( !Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight ){
				//hide
				transform.FindChild("GhostFaceCover").GetComponent<SkinnedMeshRenderer>().enabled = false;
				transform.FindChild("GhostBody").GetComponent<SkinnedMeshRenderer>().enabled = false;
				transform.FindChild("GhostDress").GetComponent<SkinnedMeshRenderer>().enabled = false;
				GetComponent<AudioSource>().mute = true;
				// A lit candle overrides the attack or walk choice made above in the same frame,
				// so the ghost flees at speed 3 while hidden and silent.
				ghostLadyAction = 4;
			}else{
				//display
				transform.FindChild("GhostFaceCover").GetComponent<SkinnedMeshRenderer>().enabled = true;
				transform.FindChild("GhostBody").GetComponent<SkinnedMeshRenderer>().enabled = true;
				transform.FindChild("GhostDress").GetComponent<SkinnedMeshRenderer>().enabled = true;
				GetComponent<AudioSource>().mute = false;
			}
			
			// Deactivating the GameObject stops this Update once the ghost is both off screen and
			// more than 20 units away.
			if (!GetComponent<Renderer>().IsVisibleFrom(Camera.main) && dist > 20.0f ) { gameObject.SetActive(false); }
		}
		switch (ghostLadyAction){
			case 0: // Idle
				GetComponent<AIPath>().canMove = false;
				GetComponent<AIPath>().speed = 0.0f;
				GetComponent<CharacterController>().height = Random.Range (0.7f, 0.9f) ;
				anim.SetFloat("Speed", 0f);
				break;
			case 1: //walk
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = Random.Range (0.1f, 0.3f) ;
				GetComponent<CharacterController>().height = Random.Range (0.7f, 0.75f) ;
				anim.SetFloat("Speed", 1.0f);
				anim.SetBool("Attack", false);
				break;
			case 2: // run
				GetComponent<AIPath>().canMove = true;
				GetComponent<CharacterController>().height = Random.Range (0.7f, 0.9f) ;
				anim.SetFloat("Speed", 2.0f);
				break;
			case 3: //Attack
				GetComponent<AIPath>().canMove = true;
				GetComponent<CharacterController>().height = Random.Range (0.7f, 0.75f) ;
				anim.SetBool("Attack", true);
				// Damage depends on the Animator float Hit, so it lands on every frame that the
				// curve stays above 0.5: for example 25 per frame, or 50 on level 9.
				if (anim.GetFloat("Hit")>0.5f){Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);}
			break;
			case 4: //scared
				GetComponent<AIPath>().canMove = true;
				GetComponent<AIPath>().speed = 3.0f;
			break;
		}
	}
	
}
