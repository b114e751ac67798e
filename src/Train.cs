/*
 * Drives the scripted moments of a train ride: camera shake and dust, disabling blockers, and
 * adding lines to the note lists of the Game Manager's TextDisplay and QueryDisplay. trainLeave
 * switches the camera to a skybox with a 2000 far plane and deactivates the farm. openDoors02
 * reverts to a solid colour and a 50 far plane and reactivates the farm.
 */
using UnityEngine;

public class Train : MonoBehaviour {

	public AudioClip trainLeaveSound;
	public AudioClip DungeonNightmares2Theme;

	void platformShake(){
		// Dust is found as a child of the main camera's parent, so the camera must have a parent
		// that holds it.
		Camera.main.transform.parent.FindChild ("Dust").GetComponent<ParticleSystem> ().Play ();
		Camera.main.GetComponent<Shake> ().shakeAmount = 0.02f;
		Camera.main.GetComponent<Shake> ().shake = 5.0f;
	}

	void openDoors(){
		GameObject.Find ("Platform Blocker").GetComponent<Collider>().enabled = false;
		Camera.main.transform.parent.FindChild ("Dust").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Game Manager").GetComponent<TextDisplay> ().foundNotes.Add ("GET ON THE TRAIN");
		GameObject.Find ("Game Manager").GetComponent<QueryDisplay> ().foundNotes.Add ("Where does this train go...");
		GameObject.Find ("Game Manager").GetComponent<QueryDisplay> ().foundNotes.Add ("No time to waste... I should get on");
	}

	void trainLeave(){
		transform.FindChild ("Theme").GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().Play ();
		//turn off the farm
		Camera.main.GetComponent<Shake> ().shakeAmount = 0.02f;
		Camera.main.GetComponent<Shake> ().shake = 92.0f;
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		Camera.main.farClipPlane = 2000;
		// Only the direct children of Farm are deactivated. Farm itself stays active, so
		// GameObject.Find in openDoors02 can still locate it and switch them back on.
		foreach(Transform child in GameObject.Find("Farm").transform){
			child.gameObject.SetActive(false);
		}
	}

	void onTrainText01(){

	}

	void onTrainText02(){
	
	}
	
	void onTrainText03(){

	}

	void openDoors02(){
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		// Unparenting ThePlayer02 means it is no longer carried along by its former parent's
		// transform.
		GameObject.Find ("ThePlayer02").transform.parent = null;
		GameObject.Find ("ThePlayer02").GetComponent<AudioSource> ().mute = false;		
		MusicControl.musicDown = false;
		MusicControl.musicUp = true;
		Camera.main.farClipPlane = 50;				
		GameObject.Find ("Train Door Blocker 01").GetComponent<Collider>().enabled = false;
		Camera.main.transform.parent.FindChild ("Dust").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Game Manager").GetComponent<TextDisplay> ().foundNotes.Add ("YOU HAVE ARRIVED AT GREEN FIELDS");
		GameObject.Find ("Game Manager").GetComponent<QueryDisplay> ().foundNotes.Add ("I should get off the train...");
		GameObject.Find ("Game Manager").GetComponent<QueryDisplay> ().foundNotes.Add ("Hmm... I wonder what will I find here...");
		foreach(Transform child in GameObject.Find("Farm").transform){
			child.gameObject.SetActive(true);
		}
	}

}
