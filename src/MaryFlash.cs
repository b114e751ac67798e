/*
 * Shows an apparition when the player is 0.9 to 2 units away, the camera's Flash light is above
 * intensity 2, the shared maryFlashTimer in Interactions is exactly zero and the level is not 100.
 * The object turns to face the player on the horizontal plane. Its children are shown while the
 * conditions hold and hidden otherwise. About one second after the last shown frame, it writes a
 * random 180 to 240 into maryFlashTimer, so the next appearance waits on that timer.
 */
using UnityEngine;

public class MaryFlash : MonoBehaviour {

    protected float dist;

    public AudioClip[] flashShock;
    protected float timer;

    protected bool playOnce;
    protected bool showOnce;

    void FixedUpdate() {

        // timer is refilled to 1 on each shown frame; once hidden, it counts down and snaps to
        // exactly 0, which the rearm check compares against.
        if (timer > 0.0f) {
            timer -= 1.0f * Time.deltaTime;
        } else {
            timer = 0.0f;
        }

        // Using the object's own height keeps LookAt turning it only around the vertical axis.
        Vector3 cameraLookAt = new Vector3(Camera.main.transform.parent.transform.position.x, transform.position.y, Camera.main.transform.parent.transform.position.z);
        transform.LookAt(cameraLookAt);

        dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);

        if (dist >= 0.9f && dist <= 2.0f && 
            Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 2.0f && 
            Camera.main.transform.GetComponentInParent<Interactions>().maryFlashTimer == 0.0f &&
            PlayerPrefs.GetInt("Level") != 100) {

            foreach (Transform mary in transform) {
                mary.gameObject.SetActive(true);
            }

            if (transform.FindChild("Border").GetComponent<Renderer>().isVisible && !playOnce) {

                playOnce = true;
                HeartRate.heartShock = true;
            
            }

            showOnce = false;
            timer = 1.0f;

        } else {

            foreach (Transform mary in transform) {
                mary.gameObject.SetActive(false);
            }

            // showOnce starts false, so the first hidden frame after load, with timer already 0,
            // also writes a fresh maryFlashTimer. After that it rearms once per appearance and
            // clears playOnce so the next appearance can trigger the heart shock again.
            if (timer == 0.0f && !showOnce) {    
                Camera.main.transform.GetComponentInParent<Interactions>().maryFlashTimer = Random.Range(180.0f, 240.0f);
                showOnce = true;
                playOnce = false;
            }

        }

    }

}
