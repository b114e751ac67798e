/*
 * Animates ceiling lamps and makes lamps marked as traps spark now and then near the player. Awake
 * may switch one level-6 lamp to the fast swing, Start randomizes the speed of whichever swing
 * clip is playing, and Update rolls for a spark on each frame the player is close and in line of
 * sight. The pause between sparks is kept in the player's Interactions.sparkTimer, so all lamps
 * share one timer.
 */
using UnityEngine;

public class HallwayLamp : MonoBehaviour {
	
	public bool trapLamp;
	protected float dist;
	protected RaycastHit hit;
	public LayerMask myLayerMask;
	protected float RandomSparkEvent;
	
	void Awake() {
		// Runs in Awake so the fast swing is already playing when Start checks IsPlaying and gives
		// it a speed between 1.0 and 1.2.
		if (Application.loadedLevelName == "Main" && PlayerPrefs.GetInt("Level") == 6 
			&& this.transform.name == "Ceiling Lamp"  && PlayerPrefs.GetInt("Level6Scare") == 0){
			
			this.transform.FindChild("Pivot").GetComponent<Animation>().Play("lamp-swing-fast");
		}
	}
	
	
	void Start() {
		//randomize lamp animation
		if ( this.transform.FindChild("Pivot").GetComponent<Animation>().IsPlaying ("lamp-swing")) {
			
			this.transform.FindChild("Pivot").GetComponent<Animation>()["lamp-swing"].speed = Random.Range(0.5f, 1.5f);
		}
		if ( this.transform.FindChild("Pivot").GetComponent<Animation>().IsPlaying ("lamp-swing-fast")) {
			
			this.transform.FindChild("Pivot").GetComponent<Animation>()["lamp-swing-fast"].speed = Random.Range(1.0f, 1.2f);
		}
	}
	
	
	void Update () {
		if (trapLamp)
			if ( transform.parent.GetComponent<Renderer>().IsVisibleFrom(Camera.main) ) {
			
			
			// Distance is taken to the camera, and only the open band between 1 and 3 units
			// counts.
			dist = Vector3.Distance (this.transform.position, Camera.main.transform.position);
			
			if ( dist > 1.0f && dist < 3.0f )
				
				if(Physics.Linecast(transform.position, Camera.main.transform.position, out hit, myLayerMask)){
					if( hit.collider.gameObject.name == "ThePlayer" ) {
						
						// Integer Random.Range excludes 100, so values run from 0 to 99 and a
						// spark needs exactly 1, a 1 in 100 chance per qualifying frame.
						RandomSparkEvent = Mathf.Abs(Random.Range(0,100));
						
						
						// A spark also needs the player moving at speed 1 or less, no map or
						// newspaper open, this lamp's sound idle, the shared timer at exactly 0
						// and the candle unlit.
						if (RandomSparkEvent == 1.0f && transform.parent.GetComponent<Renderer>().IsVisibleFrom(Camera.main) && Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().speed <= 1.0f 
	                        && !MapCam.theMap && !NewspaperCam.theNewspaper && 
	                       !  this.GetComponent<AudioSource>().isPlaying
	                       && Camera.main.transform.parent.GetComponent<Interactions>().sparkTimer == 0.0f
	                       && !Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight
	                       ) { 
							this.GetComponentInChildren<ParticleSystem>().Play();
							this.GetComponent<AudioSource>().Play();
							this.GetComponent<Animator>().SetBool("sparks", true);
							//Heart rate
							HeartRate.heartShock = true;
							//set timer between sparks
							Camera.main.transform.parent.GetComponent<Interactions>().sparkTimer = Random.Range(280.0f,360.0f);
							
						}else{
							// A frame that passes the distance and line checks without sparking
							// clears the flag again.
							this.GetComponent<Animator>().SetBool("sparks", false);
						}
					}
				}
		}
	}
}
