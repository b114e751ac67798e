/*
 * The first time ThePlayer02 enters while the saved Level is 3, this adds two lines to the Game
 * Manager's foundNotes list; showOnce blocks any repeat.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using JsonFx.Json;
using Ionic.Zip;

public class Room306EntranceTrigger : MonoBehaviour 
{
	public bool showOnce;

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name == "ThePlayer02" && !showOnce && PlayerPrefs.GetInt("Level") == 3)
		{
			showOnce = true;

			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Hello...anyone there?");

			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Hmm... who opened this room");
		}
	}
}
