/*
 * Plays a rare steam burst near the player while the player is nearly still and looking at it. A
 * shared flag in RandomSteamTimer ensures only one burst happens at a time.
 */
using UnityEngine;

public class Steam : MonoBehaviour {

	protected float dist;

	protected float timer = 0f;
	protected bool steamOn = false;
	protected float RandomSteamEvent;
	protected RaycastHit hit;
	public LayerMask myLayerMask;

	void Update () {

		// The timer runs only while no burst is pending, so it freezes once the threshold check
		// below passes.
		if (!steamOn){
			timer+=1f*Time.deltaTime;
		}
		// A new threshold between 120 and 180 seconds is drawn each frame. A timer of 130 passes
		// on any frame whose draw is at most 130, and any timer of 180 or more always passes.
		if (timer >= Random.Range(120f, 180f)){
			steamOn = true;
			if (GetComponent<Renderer>().IsVisibleFrom(Camera.main)){
				dist = Vector3.Distance(transform.position, Camera.main.transform.position);
				// The camera must be more than 1 and less than 3 units away.
				if (dist > 1f && dist < 3f && !RandomSteamTimer.RandomSteamBool){
					if (Physics.Linecast(transform.position, Camera.main.transform.position, out hit, myLayerMask)) {
						// Because && binds tighter than ||, "ThePlayer" passes on any level, while
						// "ThePlayer02" passes only in the End level.
						if(hit.collider.gameObject.name == "ThePlayer" || hit.collider.gameObject.name == "ThePlayer02" && Application.loadedLevelName == "End"){
							if (GetComponent<Renderer>().IsVisibleFrom(Camera.main) && Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().speed <= 1f && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote){
								// The int overload of Random.Range returns 0 to 99, so each
								// qualifying frame has a 1-in-100 chance.
								RandomSteamEvent = Mathf.Abs(Random.Range(0, 100));
								if (RandomSteamEvent == 1){
									RandomSteamTimer.RandomSteamBool = true;
									transform.FindChild("Steam").GetComponent<ParticleSystem>().Play();
									GetComponent<AudioSource>().Play();
									HeartRate.heartShock = true;
									// Resetting both values restarts the 120 to 180 second wait.
									timer = 0f;
									steamOn = false;
								}
							}
						}
					}
				}
			}
		}

	}
}
