/*
 * Locks the player onto the train when the player object enters this trigger. It blocks the door,
 * plays the departure animation, parents the player to the train, mutes the player's audio and
 * hides the dust, then fades the music down. Leaving the trigger clears only the onTrain flag.
 */
using UnityEngine;

public class LockTrain : MonoBehaviour {
	void OnTriggerEnter(Collider hit){
		// Nothing happens if the player is dead, and other colliders are ignored by their name.
		if (!Camera.main.transform.GetComponentInParent<Health>().dead && hit.transform.name == "ThePlayer02"){
			Camera.main.transform.GetComponentInParent<Interactions> ().onTrain = true;
			GameObject.Find("Train Door Blocker 01").GetComponent<Collider>().enabled = true;
			GameObject.Find ("Train Group").GetComponent<Animation>().Play ("train-leave");
			// Parenting the player to "Train Group" makes the player move with the train-leave
			// animation.
			GameObject.Find ("ThePlayer02").transform.parent = GameObject.Find ("Train Group").transform;
			GameObject.Find ("ThePlayer02").GetComponent<AudioSource>().mute = true;
			GameObject.Find ("ThePlayer02").transform.FindChild ("Dust").gameObject.SetActive (false);
			MusicControl.musicDown = true;
			MusicControl.musicUp = false;
		}
	}
	/// <summary>
	/// Exiting the trigger does not undo the parenting, the door blocker or the muted audio.
	/// </summary>
	void OnTriggerExit(Collider hit){
		if (!Camera.main.transform.GetComponentInParent<Health>().dead && hit.transform.name == "ThePlayer02")
			Camera.main.transform.GetComponentInParent<Interactions> ().onTrain = false;
	}
}
