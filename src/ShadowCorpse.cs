using Pathfinding;
using UnityEngine;

public class ShadowCorpse : MonoBehaviour {

	/// <summary>
	/// 0 stops the monster and 1 moves it; any other value leaves AIPath as it was last set.
	/// </summary>
	public int shadowCorpseAction;
	protected Animator anim;
	protected float dist;
	protected bool playOnce;

	protected int hitDamage = 25; // How much damage the monster deals to the player on an attack

	void Start () {

		anim = GetComponent <Animator>();

		
		
	}
	
	// Update is called once per frame
	void Update () {



		// The object's distance from the player is assigned to the variable 'dist'
		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);


	

		// If the player is close to the monster and the player is not dead, the monster will stop
		if(dist <= 1.5f && !Camera.main.transform.GetComponentInParent<Health> ().dead){

			shadowCorpseAction = 0;

			transform.GetComponent<CharacterController> ().GetComponent<Collider> ().enabled = false;

		}

		// If the player is away from the monster and not dead, the monster will continue moving towards the player
		if(dist > 1.5f && !Camera.main.transform.GetComponentInParent<Health> ().dead){

			transform.GetComponent<CharacterController> ().GetComponent<Collider> ().enabled = true;

			shadowCorpseAction = 1;
			playOnce = false;

		}

	

		// If the player is close, alive and the candle is not lit, the monster attacks the player
		if(dist <= 1.5f && !Camera.main.transform.GetComponentInParent<Health> ().dead && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight){

			// This runs on every frame that the player is within 1.5 units with the candle out, so
			// hitDamage is applied once per frame rather than once per attack.
			Camera.main.transform.GetComponentInParent<Health> ().Attack (hitDamage); 

		}

		// If the player is alive and the candle is lit, the mesh (and its sound and particles) is disabled so you can no longer see the monster
		if(!Camera.main.transform.GetComponentInParent<Health> ().dead && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight){

			transform.FindChild("baseMesh").GetComponent<SkinnedMeshRenderer>().enabled = false;
			transform.GetComponent<AudioSource>().mute = true;
			transform.GetComponent<ParticleSystem>().Stop();
			
			
		}

		// Else, renable the mesh (and its sound) so it can be seen and chase the player
		else{
				
			// This branch also runs once the player is dead, so the monster becomes visible again.
			transform.FindChild("baseMesh").GetComponent<SkinnedMeshRenderer>().enabled = true;
			transform.GetComponent<AudioSource>().mute = false;
			transform.GetComponent<ParticleSystem>().Play();
			
			
		}

		// The 2.0 range is wider than the 1.5 stop range, so the monster can vanish while it is
		// still moving.
		if (GetComponent<Renderer>().IsVisibleFrom(Camera.main) && dist < 2.0f) {
		
			CameraFade.StartAlphaFade(Color.black, true, 2.0f, 0.0f);
			// Deactivating stops later Update calls, but the switch below still runs once on this
			// frame.
			this.gameObject.SetActive(false);
		
		}
		
		// Changes the Monster's action state depending on what is happening in the game
		switch (shadowCorpseAction) {
			
		case (0): 

			GetComponent<AIPath>().canMove = false; // Disables monster movement
			GetComponent<AIPath>().speed = 0.0f; // Sets the monster's speed to zero
			anim.SetFloat("Speed", 0.0f);
			
			break;
			
		case (1): 
			
			GetComponent<AIPath>().canMove = true; // Enables monster movement
			GetComponent<AIPath>().speed = 0.25f; // Sets the monster's movement speed
			anim.SetFloat("Speed", 1.1f);
			
			break;
		
		}


	}
}
