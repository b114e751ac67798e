/*
 * Plays a fence steam burst when the player stands in this trigger in view of the main camera and
 * the shared fenceSteamTimer in Interactions is exactly 0. It then sets that timer to a random 180
 * to 240. Enter and exit set onFenceSteam, which FPSWalkerEnhanced uses for metal footsteps; while
 * the player is dead, both are ignored.
 */
using UnityEngine;

public class FenceSteam : MonoBehaviour {

    protected bool inProgress;

	void BlowSteam () {

        // No new burst starts while the sound or steam of the last one still plays.
        if(transform.parent.GetComponent<AudioSource>().isPlaying == false && transform.parent.FindChild("Steam").GetComponent<ParticleSystem>().isPlaying == false) {

            transform.parent.GetComponent<AudioSource>().Play();
            transform.parent.FindChild("Steam").GetComponent<ParticleSystem>().Play();

            HeartRate.heartShock = true;

            Camera.main.transform.GetComponentInParent<Interactions>().fenceSteamTimer = Random.Range(180.0f, 240.0f);
        }
        // Cleared even when the check above fails, so OnTriggerStay tries again.
        inProgress = false;
	}

    void OnTriggerStay(Collider other) {

        if (transform.parent.name == "Fence" && other.name == "ThePlayer" && gameObject.GetComponent<Renderer>().IsVisibleFrom(Camera.main) && inProgress == false) {
            if (Camera.main.transform.GetComponentInParent<Interactions>().fenceSteamTimer == 0.0f) {
                inProgress = true;
                BlowSteam();
            }
        }
    }

    void OnTriggerEnter(Collider other) {

        if (Camera.main.transform.GetComponentInParent<Health>().dead == false) {
            if (other.transform.name == "ThePlayer") {
                Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam = true;
            }
        }
    }

    void OnTriggerExit(Collider other) {

        if (Camera.main.transform.GetComponentInParent<Health>().dead == false) {
            if (other.transform.name == "ThePlayer") {
                Camera.main.transform.GetComponentInParent<Interactions>().onFenceSteam = false;
            }
        }
    }
}
