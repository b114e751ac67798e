using UnityEngine;

public class HorrorPainting : MonoBehaviour 
{
	public float stareTimer;
	protected float dist;
	public bool paintingVisible;
	public AudioClip paintingShock;

	
	// Update is called once per frame
	void Update () {

		dist = Vector3.Distance (transform.position, Camera.main.transform.parent.transform.position);
		//if painting is visible AND the painting is closer than 1.0f to player
		if (GetComponent<Renderer> ().IsVisibleFrom (Camera.main) && dist < 1.0f) 
		{
			paintingVisible = true;
			// The stare timer grows only while the painting is seen within 1 unit, and shrinks at
			// the same rate when not.
			if (stareTimer <= 10.0f) 
			{
				stareTimer += 1.0f * Time.deltaTime; //set maximum cap to 10.0f (countdown to death)
			}
			if (GetComponent<AudioSource> ().volume <= 1.0f) 
			{
				GetComponent<AudioSource> ().volume += 0.2f * Time.deltaTime; //fade in the sound
			}

			//Shake function to create chaos before player dies
			Camera.main.GetComponent<Shake>().shakeAmount = GetComponent<AudioSource>().volume / 100;
			Camera.main.GetComponent<Shake>().shake = 0.2f;

			if (!transform.parent.parent.GetComponent<AudioSource> ().isPlaying) 
			{
				transform.parent.parent.GetComponent<AudioSource> ().Play(); //start the painting's sound
			}
			//make the audio louder and alter the light effects louder and more particles come out
			transform.parent.parent.GetComponent<AudioSource> ().volume = GetComponent<AudioSource> ().volume;
			transform.parent.parent.FindChild ("Point light").GetComponent<Light> ().intensity = GetComponent<AudioSource> ().volume *8;
			transform.parent.parent.FindChild ("Particle System").GetComponent<ParticleSystem> ().Play ();
			transform.parent.parent.FindChild ("Particle System").GetComponent<ParticleSystem> ().emissionRate = GetComponent<AudioSource> ().volume * 100;

			//will set off a blood shock to camera in front of painting
			if (stareTimer > 5.0f && stareTimer < 5.5f) 
			{
				Camera.main.transform.GetComponentInParent<Health>().Attack(10);
				HeartRate.heartShock = true;
			}
		} 
		else 
		{
			//if painting is not visible, decay anything the painting is doing (death timer, fade away video sound, point light and particles)
			if (stareTimer > 0) 
			{
				stareTimer -= 1.0f * Time.deltaTime;
			}
			if (GetComponent<AudioSource> ().volume > 0.0f) 
			{
				GetComponent<AudioSource> ().volume -= 0.2f * Time.deltaTime;
			}
			// The parent source pauses, not stops, so it resumes from the same place when stared
			// at again.
			if (transform.parent.parent.GetComponent<AudioSource> ().volume <= 0.1f)
			{
				transform.parent.parent.GetComponent<AudioSource> ().Pause();
			}
			transform.parent.parent.GetComponent<AudioSource> ().volume = GetComponent<AudioSource> ().volume;
			transform.parent.parent.FindChild ("Point light").GetComponent<Light> ().intensity = GetComponent<AudioSource> ().volume *8;
			transform.parent.parent.FindChild ("Particle System").GetComponent<ParticleSystem> ().Stop ();
		}

		// The death fires each frame while dead is false; Attack(100) ends it unless god mode or
		// the hit cooldown blocks it, so the sound and burning may repeat.
		if (stareTimer >= 10.0f && !Camera.main.transform.GetComponentInParent<Health> ().dead)
		{
			//at maximum countdown shock, set off death shock system (look at Death camera behavior to see how rest of death works)
			AudioSource.PlayClipAtPoint(paintingShock, transform.position);
			Camera.main.transform.parent.FindChild("Burning").GetComponent<ParticleSystem>().Play();
			Camera.main.transform.GetComponentInParent<Health>().Attack(100);

		}
	}
}
