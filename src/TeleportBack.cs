/*
 * When a collider named "ThePlayer" enters, sets RandomScare's static teleportBackTrigger flag.
 */
using UnityEngine;

public class TeleportBack : MonoBehaviour
{

	void OnTriggerEnter(Collider hit){
		if (hit.GetComponent<Collider>().name == "ThePlayer"){
			RandomScare.teleportBackTrigger = true;
		}
	}
}
