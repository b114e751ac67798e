/*
 * Fires a one-time scare on the first frame this renderer is seen by any camera: a shock sound,
 * the sibling Point light on, 10 damage to the player, a heart shock, and the Elevator under its
 * grandparent told to continue down.
 */
using UnityEngine;

public class MaryElevatorTrigger : MonoBehaviour {

    public AudioClip shockSound;
    public bool playOnce;

    void Update() {

        // playOnce guards the whole sequence, and nothing here resets it.
        if (transform.GetComponent<Renderer>().isVisible && !playOnce) {

            playOnce = true;
            AudioSource.PlayClipAtPoint(shockSound, transform.position);
            transform.parent.FindChild("Point light").GetComponent<Light>().enabled = true;
            Camera.main.transform.GetComponentInParent<Health>().Attack(10);
            HeartRate.heartShock = true;

            transform.parent.parent.FindChild("Elevator").GetComponent<Elevator>().elevatorContinueDownTrigger();

        }

    }

}
