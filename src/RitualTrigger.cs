/*
 * The first time an object named ThePlayer02 enters the trigger, this adds two lines to the Game
 * Manager's QueryDisplay foundNotes list. It also enables the Elevator Door collider and saves the
 * Level3Scare flag.
 */
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using JsonFx.Json;
using Ionic.Zip;

public class RitualTrigger : MonoBehaviour 
{
	public bool showOnce;
	public bool moveBody;

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.name == "ThePlayer02" && !showOnce)
		{
			showOnce = true;

			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What is that smell...");
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Oh my god... it looks like some kind of sacrifice");

			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;

			PlayerPrefs.SetInt("Level3Scare", 1);
		}
	}
}
