/*
 * Crushes or kills the player by distance. Update keeps dist current between this object and the
 * camera's parent, and doorAttack and doorCrush read it. Inside HellsHallway a close hit triggers
 * a teleport instead of a kill.
 */
using UnityEngine;

public class DoorCrusher : MonoBehaviour {

	protected float dist;
    protected int hitDamage = 100;

	void Update ()
	{
		// Measured to the camera's parent transform, so the camera must have a parent object.
		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);
	}
	
	void doorAttack()
	{
        // 0.45 units is the kill radius in both attack methods.
        if (dist < 0.45f)
        {
            // The grandparent's name picks the result: in "HellsHallway" the static teleport flag
            // is set instead of calling BladeKill.
            if(transform.parent.parent.name == "HellsHallway")
            {
                RandomScare.teleportBackTrigger = true;
            }
            else
            {
                Camera.main.transform.GetComponentInParent<Health>().BladeKill(hitDamage);
            }
        }
	}
	
	void doorCrush()
	{
        // Within 2 units the player gets dust, shake and the crush sound; within 0.45 the hit
        // below also applies.
        if (dist < 2)
        {
            Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
			Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
			Camera.main.GetComponent<Shake>().shake = 0.2f;
            GetComponent<AudioSource>().Play();
        }
		
		if (dist < 0.45f)
        {
            if (transform.parent.parent.name == "HellsHallway")
            {
                RandomScare.teleportBackTrigger = true;
            }
            else
            {
                Camera.main.transform.GetComponentInParent<Health>().BladeKill(hitDamage);
            }
        }
	}
}
