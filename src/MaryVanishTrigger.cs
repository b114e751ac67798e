/*
 * On the first entry of ThePlayer02 while maryVanishTrigger is false, plays a shock sound and
 * ramps up the Lights Up light for 1.5 seconds. Then it fades to white, gives a heart shock, and
 * swaps the Lights object for the children of Lights Off.
 */
using System.Collections;
using UnityEngine;

public class MaryVanishTrigger : MonoBehaviour {

    public bool maryVanishTrigger;
    protected bool showOnce;
    public AudioClip vanishShock;
    protected bool lightsUp;

    void Update() {

        if (lightsUp) {

            // Intensity grows by 1 per second, ending about 1.5 above its start when the coroutine
            // turns the light off.
            transform.FindChild("Lights Up").GetComponent<Light>().intensity += 1.0f * Time.deltaTime;

        }

    }

    void OnTriggerEnter(Collider other) {

        if (other.transform.name == "ThePlayer02" && !showOnce && !maryVanishTrigger) {

            showOnce = true;
            AudioSource.PlayClipAtPoint(vanishShock, transform.position);
            lightsUp = true;
            StartCoroutine(LightsOut());

        }

    }

    IEnumerator LightsOut() {
        yield return new WaitForSeconds(1.5f);
        CameraFade2.StartAlphaFade(Color.white, true, 0.5f, 0.0f);
        HeartRate.heartShock = true;
        transform.FindChild("Lights Up").GetComponent<Light>().enabled = false;
        // GameObject.Find only finds active objects, so Lights must still be active here, and
        // Lights Off must itself be active for its children to be switched on.
        GameObject.Find("Lights").SetActive(false);
        foreach (Transform child in GameObject.Find("Lights Off").transform) {
            child.gameObject.SetActive(true);
        }
    }

}
