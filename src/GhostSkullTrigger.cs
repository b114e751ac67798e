/*
 * One-shot scripted event: the first time the object named ThePlayer02 enters this trigger while
 * ghostSkullTrigger is set, it removes the Mary figures and a lamp from Room 311, plays the
 * blocker's sound, unlocks a door, and adds note text to the Game Manager's QueryDisplay and
 * TextDisplay lists.
 */
using UnityEngine;

public class GhostSkullTrigger : MonoBehaviour {
	
	public bool ghostSkullTrigger;
	protected bool showOnce;
	public AudioClip ghostShock;
	protected int hitDamage=90;
	
	
	void OnTriggerEnter(Collider other) {
		if (other.transform.name == "ThePlayer02" && !showOnce && ghostSkullTrigger ){
			// Set before any scene changes, so later entries do nothing; it is not reset here.
			showOnce = true;
			GameObject.Find("Room 311").transform.FindChild("Mary Idle").gameObject.SetActive(false);
			GameObject.Find("Room 311").transform.FindChild("Ceiling Lamp 03").gameObject.SetActive(false);
			GameObject.Find("Mary Idle Vanish").gameObject.SetActive(false);
			GameObject.Find("311 Blocker").GetComponent<AudioSource>().Play();
			GameObject.Find("Wood Door 03").transform.FindChild("Pivot").FindChild("Wood Door Main").GetComponent<Door>().locked=false;
			
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("There's a dead body here...");
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("They are clutching a Staff Room key");
			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add( string.Empty );
			GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add( "YOU HAVE THE KEY TO THE STAFF ROOM" );
		}
	}
}
