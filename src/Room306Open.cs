/*
 * The first time any collider enters while the saved Level is 3, this opens the assigned door. It
 * plays the door's open animation, disables the Wood Door Main mesh collider and plays a random
 * opening sound from that child's Door component.
 */
using System;
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using JsonFx.Json;
using Ionic.Zip;
using Object = System.Object;
using Random = UnityEngine.Random;

public class Room306Open : MonoBehaviour
{
	public GameObject Room306Door;
	protected bool playOnce;

	void OnTriggerEnter(Collider other)
	{
		if(PlayerPrefs.GetInt("Level") == 3 && !playOnce)
		{
			Room306Door.GetComponent<Animation>().Play("wood-door-open-whisper");
			Room306Door.transform.FindChild("Wood Door Main").GetComponent<MeshCollider>().enabled = false;

			// Range with an int exclusive upper bound can pick any index of openDoorSound.
			Room306Door.transform.FindChild("Wood Door Main").GetComponent<AudioSource>().clip = 
			Room306Door.transform.FindChild("Wood Door Main").GetComponent<Door>().openDoorSound[Random.Range(0, Room306Door.transform.FindChild("Wood Door Main").GetComponent<Door>().openDoorSound.Length)]; 

			Room306Door.transform.FindChild("Wood Door Main").GetComponent<AudioSource>().Play();

			playOnce = true;
		}
	}
}
