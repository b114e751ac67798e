/*
 * When ThePlayer02 enters, checks the saved Level and that level's scare flag. If the level's
 * event has not happened yet, it adds a hint to the Game Manager's found notes and disables the
 * Elevator Door collider. The else-if chain takes only the branch for the current level, and the
 * BlockerTrigger flags limit each hint to one per instance.
 */
using UnityEngine;

public class ExitBlocker: MonoBehaviour 
{
	public bool BlockerTrigger;
	public bool BlockerTrigger02;

	void OnTriggerEnter(Collider other)
	{
		// Levels 2 to 4 read a flag on another scene object to tell whether the event has
		// happened. Levels 5 and 6 instead need their film flag to equal 1.
		if(PlayerPrefs.GetInt("Level") == 2 && PlayerPrefs.GetInt("Level2Scare") == 0)
		{
			if(other.transform.name == "ThePlayer02" && !GameObject.Find("GirlRun Trigger").GetComponent<GirlRun>().girlRunTrigger && !BlockerTrigger) 
			{
				BlockerTrigger = true;

                GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("What is in Room 313 I wonder...");
				// Every branch takes this same step, and nothing in this class turns the collider
				// back on.
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}
		}
		else if(PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("Level3Scare") == 0)
		{
			if(other.transform.name == "ThePlayer02" && !GameObject.Find("Ritual Trigger").GetComponent<RitualTrigger>().showOnce && !BlockerTrigger) 
			{
				BlockerTrigger = true;
                GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should check out Room 304 before I go down...");
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}
		}
		else if(PlayerPrefs.GetInt("Level") == 4 && PlayerPrefs.GetInt("Level4Scare") == 0)
		{
			if(other.transform.name == "ThePlayer02" && !GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger && !BlockerTrigger) 
			{
				BlockerTrigger = true;
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I still have the key to Room 311...");
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}			

			// This is a second stage for level 4, after the ghost trigger but while power is still
			// off. The two level 4 checks need opposite ghostSkullTrigger values, so one entry
			// fires at most one of them.
			if(other.transform.name == "ThePlayer02" && GameObject.Find("Ghost Trigger").GetComponent<GhostSkullTrigger>().ghostSkullTrigger && !BlockerTrigger02 && !GameObject.Find("PowerSwitch").GetComponent<StaffPower>().powerOn) 
			{
				BlockerTrigger02 = true;
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to restore power on this floor...");
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Where's the Staff Room?");
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}	
		}
		else if(PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Scare") == 0)
		{
			if(other.transform.name == "ThePlayer02" && !BlockerTrigger) 
			{
				BlockerTrigger = true;
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I haven't viewed the film yet...");
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}	
		}
		else if(PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level5Film") == 1 && PlayerPrefs.GetInt("Level6Scare") == 0)
		{
			if(other.transform.name == "ThePlayer02" && !BlockerTrigger) 
			{
				BlockerTrigger = true;
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should view this second film...");
				GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = false;			
			}	
		}


    }
}
