/*
 * Clears level pieces that collide with the elevator this sits on. At Start it casts one 2-unit
 * ray along each of four world axes and deactivates any collider named Door that a ray hits. While
 * other colliders overlap its trigger, OnTriggerStay deactivates them, or the parent or
 * grandparent holding them, by matching object names. Secret stairs are flipped half a turn per
 * stay call instead, and are hidden if they are still overlapping after five flips.
 */
using UnityEngine;

public class ElevatorCollision : MonoBehaviour 
{

	public LayerMask myLayerMask;
	protected RaycastHit hit;

	protected bool runOnce;
	protected int rotateCount;

	private void Start() 
	{

		// The rays use world axes, not local ones, so the elevator's rotation does not change the
		// four directions. Only layers in myLayerMask can be hit, and hit is overwritten by each
		// cast.
		if (Physics.Raycast(transform.position, Vector3.forward, out hit, 2f, myLayerMask)) 
		{
            
			Debug.DrawRay(transform.position, Vector3.forward * 2);
			
			// Only the nearest hit counts, so a Door behind another masked collider is left
			// active.
			if(hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}

		if(Physics.Raycast(transform.position, Vector3.left, out hit, 2f, myLayerMask)) 
		{
			
			Debug.DrawRay(transform.position, Vector3.left * 2);

			if(hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}

		if(Physics.Raycast(transform.position, Vector3.right, out hit, 2f, myLayerMask)) 
		{
			
			Debug.DrawRay(transform.position, Vector3.right * 2);

			if(hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}

		if(Physics.Raycast(transform.position, Vector3.back, out hit, 2f, myLayerMask)) 
		{
			
			Debug.DrawRay(transform.position, Vector3.back * 2);

			if(hit.collider.name == "Door")
			{
				hit.collider.gameObject.SetActive(false);
			}
		}
	}
	
	//sometimes the secret passage stairs spawn or the exit another hotel room occupies the same space as the elevator
	//this function disables it if it is the case
	void OnTriggerStay(Collider other)
	{

		if(other.gameObject.name == "Column Bounds")
		{
			// Here it is the parent that is deactivated, not the Column Bounds object itself.
			other.gameObject.transform.parent.gameObject.SetActive(false);
		}


		if(other.gameObject.name == "pipe-bend")
		{
			other.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "RoomCeiling")
		{
			other.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "RoomFloorCorner" || other.gameObject.name == "RoomFloor" || other.gameObject.name == "RoomFloorBorder" || other.gameObject.name == "RoomFloorInside")
		{
			other.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "Top01" && other.transform.parent.parent.gameObject.name == "RoomFloorInside")
		{
			other.transform.parent.parent.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "BrickWallFloor" && other.transform.parent.gameObject.name == "RoomFloorInside")
		{
			other.transform.parent.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "Stairs Border" && other.transform.parent.parent.gameObject.name == "RoomFloorInside")
		{
			// Turning y by -180 on each stay call makes the stairs alternate between two facings,
			// because two flips bring them back to where they started.
			other.transform.parent.parent.localEulerAngles = new Vector3(other.transform.parent.parent.localEulerAngles.x, other.transform.parent.parent.localEulerAngles.y - 180f, other.transform.parent.parent.localEulerAngles.z);
			rotateCount++;
			// On calls 1 to 4 the stairs are only flipped. The fifth stay call while they still
			// overlap flips them once more and then hides them.
			if(rotateCount > 4)
			{
				other.transform.parent.parent.gameObject.SetActive(false);
				Debug.Log("ROTATE SECRET STAIRS FAILED - HIDING FROM ELEVATOR");
			}
		}

		if(other.gameObject.name == "Base")
		{
			other.transform.parent.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "wall02c")
		{
			other.gameObject.SetActive(false);
		}

		if(other.gameObject.name == "wall02d")
		{
			other.gameObject.SetActive(false);
		}
		
		if(other.gameObject.name == "Dead Skeleton")
		{
			other.gameObject.SetActive(false);
			Debug.Log("HIDING DEAD SKELETON");
		}

		runOnce = true;


	}    

	// Stairs that leave the trigger start their five flips afresh.
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "Stairs Border")
		{
			rotateCount = 0;
		}
	}
}
