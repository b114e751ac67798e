/*
 * Handlers with no callers here play a bounce sound, set HeartRate.heartShock or play a giggle
 * clip at the ball.
 */
using UnityEngine;

public class BeachballBounce : MonoBehaviour {

	public AudioClip girlGiggle;
	
	void Bounce ()
	{
		transform.GetComponent<AudioSource>().Play();
	}

	void elevatorBounceShock ()
	{
		HeartRate.heartShock = true;
	}

	void elevatorBounce ()
	{
		AudioSource.PlayClipAtPoint(girlGiggle, transform.position);
	}

}
