/*
 * Drives a ghost that reacts each frame to its distance from the player, taken as the parent of
 * the main camera. Within 5 m it shakes the camera, and within 40 m it signals MusicControl to
 * lower the music. Its model shows only while the camera's Flash light is brighter than 3.
 * Touching the player attacks once. The ghost deactivates itself on touching spikes, or once 120
 * seconds have passed and the player is 20 m or more away.
 */
using UnityEngine;

public class GhostAI : MonoBehaviour
{
    public AudioClip ghostKill;
    public AudioClip ghostScream;
    protected bool ghostDeath;
    protected float dist;
    protected Animator anim;
    protected float timeout;
    protected int hitDamage = 100;

    void Start()
    {
        timeout = 120.0f;
        anim = GetComponentInChildren<Animator>();
    }

    void Update()
    { 
        if (timeout >= 0)
        {
            // Update does not run while the object is inactive, so the countdown pauses until the
            // ghost is enabled again.
            timeout -= 1.0f * Time.deltaTime;
        }

        dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position);

        //Music manager

        //Triggers once close to ghost
        if (dist <= 5.0f)
        {
            Camera.main.GetComponent<AudioSource>().volume = 1.0f;
            Camera.main.GetComponent<Shake>().shake = 0.5f;
            // Shake grows as the player nears: 0.01 / 5 = 0.002 at 5 m, and 0.01 at 1 m.
            Camera.main.GetComponent<Shake>().shakeAmount = 0.01f / dist;
        }

        //Once within 40 meters of ghost, music changes
        if (dist <= 40.0f)
        {
            MusicControl.musicDown = true;
            MusicControl.musicUp = false;
        }
        else
        {
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;
        }

        //Jumpscare 
        if (Camera.main.transform.FindChild("Flash").GetComponent<Light>().intensity > 3.0f)
        {
            foreach (Transform child in transform.FindChild("model").transform)
            {
                child.gameObject.SetActive(true);
            }
            
        }
        else
        {
            foreach (Transform child in transform.FindChild("model").transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        //Resets the music back to default if it hasn't been triggered in 2 minutes after continuing
        if (timeout <= 0 && dist >= 20.0f)
        {
            MusicControl.musicUp = true;
            MusicControl.musicDown = false;

            transform.gameObject.SetActive(false);
            // timeout is set back to 120 here, so a reactivated ghost starts a full countdown.
            timeout = 120.0f;
        }

    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // ghostDeath is never cleared, so one instance attacks the player only once.
        if (hit.collider.name == "ThePlayer" && ghostDeath == false)
        {
            ghostDeath = true;
            anim.SetBool("ghostAttack", true);
            HeartRate.heartShock = true;
            Camera.main.transform.GetComponentInParent<Health>().Attack(hitDamage);
            AudioSource.PlayClipAtPoint(ghostKill, transform.position);
            AudioSource.PlayClipAtPoint(ghostScream, transform.position);
            transform.FindChild("model").GetComponent<AudioSource>().Stop();

            //Turns on new camera
            foreach (Transform child in GameObject.Find("GhostDeathCamera").transform)
            {
                child.gameObject.SetActive(true);
            }

            //Turns off GhostAI
            foreach (Transform child in GameObject.Find("Ghost").transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        // Hitting spikes only deactivates the ghost; it deals no damage and leaves the music flags
        // as they are.
        if (hit.collider.name == "Spikes" || hit.collider.name == "Spikes02")
        {
            Debug.Log("RESPAWN GHOST");
            transform.gameObject.SetActive(false);
        }
    }
}
