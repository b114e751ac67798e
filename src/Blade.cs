/*
 * Runs a guillotine trap. When the player stays in its trigger while the blade is visible and the
 * Interactions doorBladeTimer is at most 3, it either teases or tries a drop, guarded by
 * bladeInprogress. Both the tease and the hit play dust, shake the camera and push doorBladeTimer
 * forward, and the hit calls Health.BladeKill when the player is within 0.45.
 */
using UnityEngine;

public class Blade : MonoBehaviour {
	
	protected float dist;
	protected int randomBlade;
	public AudioClip raiseSound;
	public AudioClip bladeTeaseSound;
	protected int hitDamage = 100;


	public void BladeTease ()
	{
		GetComponent<Animation>().Play("guillotine-tease");
		AudioSource.PlayClipAtPoint(bladeTeaseSound, transform.position);
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		// Rearms the trap 90 to 120 seconds out, sooner than the 180 to 240 seconds set after a
		// real hit.
		Camera.main.transform.GetComponentInParent<Interactions>().doorBladeTimer = Random.Range(90f, 120f);
		HeartRate.heartShock = true;
	}

	public void DropBlade ()
	{
		// The drop is skipped while the animation or its sound is still playing, so an overlapping
		// trigger cannot restart it mid-swing.
		if (!GetComponent<Animation>().isPlaying && !GetComponent<AudioSource>().isPlaying)
		{

			GetComponent<Animation>().Play("guillotine");
			GetComponent<AudioSource>().Play();
		}
	}

	public void BladeHit ()
	{
		Camera.main.transform.parent.FindChild("Dust").GetComponent<ParticleSystem>().Play();
		Camera.main.GetComponent<Shake>().shakeAmount = 0.04f;
		Camera.main.GetComponent<Shake>().shake = 0.2f;
		Camera.main.transform.GetComponentInParent<Interactions>().doorBladeTimer = Random.Range(180f, 240f);
		
		dist = Vector3.Distance(transform.position, Camera.main.transform.parent.transform.position); //  distance between player and blade

		// Only a player within 0.45 of the blade at the moment of impact is killed; the shake and
		// the timer reset happen at any distance.
		if (dist < 0.45f)
		{
			Camera.main.transform.GetComponentInParent<Health>().BladeKill(hitDamage);
		}
	}

	public void RaiseBlade ()
	{
		AudioSource.PlayClipAtPoint(raiseSound, transform.position);
	}

	public void ResetBlade()
	{
		Camera.main.transform.GetComponentInParent<Interactions>().bladeInprogress = false;
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.name =="ThePlayer" && GetComponent<Renderer>().IsVisibleFrom(Camera.main) && Camera.main.transform.GetComponentInParent<Interactions>().doorBladeTimer <= 3 && !Camera.main.transform.GetComponentInParent<Interactions>().bladeInprogress)
		{
			Camera.main.transform.GetComponentInParent<Interactions>().bladeInprogress = true;

			// Integer Random.Range excludes the maximum, which gives 0, 1 or 2; only 2 leads to a
			// tease, so about one visit in three.
			randomBlade = Random.Range(0,3); // try to suprise player

			if (randomBlade > 1)
			{
				BladeTease();
			}
			else
			{
				// The drop needs the timer at exactly 0. Otherwise nothing plays, so
				// bladeInprogress is released here (ResetBlade only runs from the clips).
				if(Camera.main.transform.GetComponentInParent<Interactions>().doorBladeTimer == 0)
				{
					DropBlade();
				}
				else
				{
					Camera.main.transform.GetComponentInParent<Interactions>().bladeInprogress = false;
				}
			}
		}
	}
}
