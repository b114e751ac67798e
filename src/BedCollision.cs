/*
 * When something enters the trigger and its collider is named krovat, Cube_001 or
 * InsideRoomColumn, its grandparent, its parent or the object itself is deactivated.
 */
using UnityEngine;

public class BedCollision : MonoBehaviour {
	
	void OnTriggerEnter (Collider hit) {
		if (hit.GetComponent<Collider>().name == "krovat")
		{
			hit.transform.parent.parent.gameObject.SetActive(false);
		}
		if (hit.GetComponent<Collider>().name == "Cube_001")
		{
			hit.transform.parent.gameObject.SetActive(false);
		}
		if (hit.GetComponent<Collider>().name == "InsideRoomColumn")
		{
			hit.transform.gameObject.SetActive(false);
		}
	}

}
