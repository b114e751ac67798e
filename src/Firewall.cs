/*
 * Runs a repeating fire trap on this object. A coroutine turns on its particles, child light,
 * sound and box collider, then switches the light and collider off after one second. Ordinary
 * firewalls repeat this one burst every randomWait seconds. The object named LimboFirewall runs a
 * fixed cycle instead, which also adds two notes to QueryDisplay on Game Manager and turns on Door
 * 308 Camera.
 */
using UnityEngine;
using System.Collections;

public class Firewall : MonoBehaviour
{
    //Controls frequency of firewall events
    protected int randomWait;

    void Start()
    {
        //Random wait outside of limbo
        if (Application.loadedLevelName != "Limbo")
        {
            // Random.Range with ints excludes the maximum, so this gives 15 to 24 seconds; it is
            // picked once, so each cycle of one firewall uses the same gap.
            randomWait = Random.Range(15, 25);
        }

        //Random wait in limbo
        if (Application.loadedLevelName == "Limbo")
        {
            // This gives 10 to 19 seconds; only firewalls in Limbo that are not named
            // LimboFirewall use it, since limboFirewallTrap has fixed waits.
            randomWait = Random.Range(10, 20);
        }

        //Firewalls begin if they are not LimboFirewall
        if (transform.name != "LimboFirewall")
        {
            StartCoroutine(firewallTrap());
        }

        //Limbo firewall
        if (transform.name == "LimboFirewall")
        {
            StartCoroutine(limboFirewallTrap());
        }

    }

    IEnumerator firewallTrap()
    {
        while (true)
        {
            yield return new WaitForSeconds(randomWait);
            GetComponent<ParticleSystem>().Play();
            transform.GetComponentInChildren<Light>().enabled = true;
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider>().enabled = true;
            // The collider can hurt only during this second; particles and audio are not stopped
            // and play out on their own.
            yield return new WaitForSeconds(1);
            transform.GetComponentInChildren<Light>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;

        }
    }

    IEnumerator limboFirewallTrap()
    {
        while (true)
        {
            // One cycle takes 30 + 1 + 5 + 1 + 5 + 1 = 43 seconds and holds three bursts 5 seconds
            // apart. The notes come after every first burst, so the list gains the same two
            // strings each cycle.
            yield return new WaitForSeconds(30);
            GetComponent<ParticleSystem>().Play();
            transform.GetComponentInChildren<Light>().enabled = true;
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForSeconds(1);
            //Adds note
            GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Please let me leave!!!");
            GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What did I do!");
            transform.GetComponentInChildren<Light>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(5);
            GetComponent<ParticleSystem>().Play();
            transform.GetComponentInChildren<Light>().enabled = true;
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForSeconds(1);
            transform.GetComponentInChildren<Light>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(5);
            GetComponent<ParticleSystem>().Play();
            transform.GetComponentInChildren<Light>().enabled = true;
            GetComponent<AudioSource>().Play();
            GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForSeconds(1);
            transform.GetComponentInChildren<Light>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            //Enables extra camera
            GameObject.Find("Door 308 Camera").GetComponent<Camera>().enabled = true;
        }
    }
}
