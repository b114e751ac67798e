/*
 * Sweeps this camera's yaw between -90 and 90 degrees and publishes in playerVisible, which MaryAI
 * reads, whether the player's renderer is visible from it.
 */
using UnityEngine;

public class MarySight : MonoBehaviour {

    public bool playerVisible;

    void FixedUpdate() {

        // PingPong of Time.time / 1.5 rises from 0 to 1 in 1.5 seconds and falls back, so a full
        // left-right-left sweep takes 3 seconds.
        GetComponent<Camera>().transform.localEulerAngles = new Vector3(0.0f, Mathf.LerpAngle(-90.0f, 90.0f, Mathf.PingPong(Time.time / 1.5f, 1.0f)), 0.0f);

        if (Camera.main.transform.parent.GetComponent<Renderer>().IsVisibleFrom(GetComponent<Camera>())) {

            playerVisible = true;

        } else {
            playerVisible = false;
        }

    }

}
