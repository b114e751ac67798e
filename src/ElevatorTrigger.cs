/*
 * Drives the lift trigger for two player objects. For ThePlayer it marks onElevator, parents the
 * player to the lift while inside and calls Elevator.Exit. For ThePlayer02 on the Main level it
 * freezes the walker, starts loading, closes the elevator door and saves through elevatorHotel,
 * choosing the path from the PlayerPrefs values Level, Level6Scare and DelayedLiftScare. On Level
 * 6 with Level6Scare at 1 and no delayed scare recorded, a coroutine stages a stuck-lift scare
 * before saving and recording it, so later rides take the plain close.
 */
using UnityEngine;
using System.Collections;

public class ElevatorTrigger : MonoBehaviour 
{
	protected bool playOnce;
    public AudioClip elevatorStuckSound;
    
	void OnTriggerEnter(Collider other)
	{
		//on an elevator exit save
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && other.transform.name == "ThePlayer" ) 
		{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;

			// On Enter, Exit is called whenever elevatorExit is set. The Stay path also checks the
			// unlock and playOnce first.
			if(transform.GetComponentInParent<Elevator>().elevatorExit)
			{
				transform.GetComponentInParent<Elevator>().Exit();
			}
		}


        //on a lift start level reset - only on MAIN level though - nowhere else!
		if(other.transform.name == "ThePlayer02" && Application.loadedLevelName == "Main") 
		{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;
            
			//elevator functions to check score settings and update the score
			transform.GetComponentInParent<Elevator>().StartLoading();
			
			//freez player
			Camera.main.transform.GetComponentInParent<FPSWalkerEnhanced>().enabled = false;
			// Pausing the camera parent's AudioSource, together with disabling FPSWalkerEnhanced,
			// holds the player still for the ride.
			Camera.main.transform.parent.GetComponent<AudioSource>().Pause();
			
			//level one lift doors close with no sound
			if(!GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") && PlayerPrefs.GetInt("Level") != 6)
			{
				// Door.open is flipped rather than set, so the flag only matches the closing door
				// if it was true beforehand.
				GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
				GameObject.Find("Elevator Door").GetComponent<Animation>().Play("elevator-door-close");
				GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
				
				//initiate save
				transform.GetComponentInParent<Elevator>().elevatorHotel();
			}
            
            //Level 6 lift doors close with no sound
			if(!GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 0)
			{
				GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
				GameObject.Find("Elevator Door").GetComponent<Animation>().Play("elevator-door-close");
				GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
				
				//initiate save
				transform.GetComponentInParent<Elevator>().elevatorHotel();
			}

            //Level 6 lift doors close with getting stuck jump scare
            if(!GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1 && PlayerPrefs.GetInt("DelayedLiftScare") == 0)
			{
                // At most one of these four branches matches the PlayerPrefs values. With Level 6
                // and a Level6Scare other than 0 or 1, the doors are left as they are.
                StartCoroutine(delayedElevator());
            }

            if(!GameObject.Find("Elevator Door").GetComponent<Animation>().IsPlaying("elevator-door-close") && PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level6Scare") == 1 && PlayerPrefs.GetInt("DelayedLiftScare") == 1)
			{
				GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
				GameObject.Find("Elevator Door").GetComponent<Animation>().Play("elevator-door-close");
				GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();
				
				//initiate save
				transform.GetComponentInParent<Elevator>().elevatorHotel();
			}

		
		}
		
		//on level start disable movement
		if(other.transform.name == "ThePlayer02" && Application.loadedLevelName == "End") 
		{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = true;
		}
	}

	void OnTriggerStay(Collider other)
	{
		//on an elevator exit save
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && other.transform.name == "ThePlayer" ) 
		{
			// Reparenting on every stay frame makes the player move with the lift. OnTriggerExit
			// hands the player back to DynamicMap.
			other.transform.parent = gameObject.transform;

			//player
			if(other.transform.name == "ThePlayer" && transform.GetComponentInParent<Elevator>().elevatorExit && transform.parent.FindChild("Elevator Wheel Group").gameObject.GetComponentInChildren<ElevatorSwitch>().unlocked && !playOnce) 
			{
				// playOnce is never reset, so this path calls Exit at most once per trigger
				// instance.
				playOnce = true;
				transform.GetComponentInParent<Elevator>().Exit();
			}
		}
		
		//parent travel with the player if on the lift
		if(other.transform.name == "ThePlayer02") 
		{
			// ThePlayer02 is reparented here on every level, but only the End level clears its
			// parent on exit.
			other.transform.parent = gameObject.transform;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(!Camera.main.transform.GetComponentInParent<Health>().dead && other.transform.name == "ThePlayer" ) 
		{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
			other.transform.parent = GameObject.Find("DynamicMap").transform;
		}

		if(other.transform.name == "ThePlayer02") 
		{
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
		}

		//on level start enabled movement
		if(other.transform.name == "ThePlayer02" && Application.loadedLevelName == "End") 
		{
			//enable player movement again
			Camera.main.transform.GetComponentInParent<Interactions>().onElevator = false;
			other.transform.parent = null;
		}
        
	}

    /// <summary>
    /// Timeline from the start: the doors close at 0 s, the stuck sound plays at 4 s, the Hallway
    /// Light Scare children switch on at 8 s, the lights blow out and the doors reopen at 13 s, and
    /// the save and the DelayedLiftScare flag follow at 33 s.
    /// </summary>
    IEnumerator delayedElevator()
	{
		//close doors as normal
        GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
        GameObject.Find("Elevator Door").GetComponent<Animation>().Play("elevator-door-close");
        GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorForceDoorClose();

		yield return new WaitForSeconds(4);
		//play stuck noise
        AudioSource.PlayClipAtPoint(elevatorStuckSound, transform.position);
		
		yield return new WaitForSeconds(4);

        foreach(Transform child in GameObject.Find("Hallway Light Scare").transform)
        {
			child.gameObject.SetActive(true);
		}

		yield return new WaitForSeconds(5);

		//lights out
        GameObject.Find("Lights").GetComponent<HallwayLights>().lightsBlowOutStart();

		//open doors
		GameObject.Find("Elevator Door").GetComponent<Door>().open = !GameObject.Find("Elevator Door").GetComponent<Door>().open;
        GameObject.Find("Elevator Door").GetComponent<Animation>().Play("elevator-door-open");
        GameObject.Find("Elevator Door").GetComponent<Door>().ElevatorDoorOpen();
		
		yield return new WaitForSeconds(20);

		//save
		transform.GetComponentInParent<Elevator>().elevatorHotel();
        // This is written only after elevatorHotel runs. Until then DelayedLiftScare stays 0, so a
        // new entry that meets the other conditions starts this coroutine again.
        PlayerPrefs.SetInt("DelayedLiftScare", 1);
	}
} 
