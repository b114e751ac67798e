/*
 * Resolves overlaps between this room piece and nearby stairs, side or fence colliders during its
 * first seconds. Each matching trigger-stay call turns a room 180 degrees about Y and increments
 * swapCount. If an overlap shows up on the very first call, that room is hidden at once. Update
 * hides the room once there have been more than four flips, and stops checking after 5 s.
 */
using UnityEngine;

public class SecretRoomCollision : MonoBehaviour 
{
	/// <summary>
	/// This is true only until the first OnTriggerStay call finishes, and it gates the
	/// immediate-hide branches.
	/// </summary>
	protected bool lateCheck;

	public int swapCount;

	/// <summary>
	/// Seconds since the component woke, counted only up to about 6.
	/// </summary>
	protected float timer;

	void Awake()
	{
		lateCheck = true;
	}

	void Update()
	{
		if(timer < 6f)
		{
			timer += 1f * Time.deltaTime;
		}

		// Two 180 degree flips restore the start, so more than four means the piece has gone back
		// and forth at least twice.
		if(swapCount > 4)
		{
			// Each name must match a child of the parent, otherwise FindChild returns null and
			// this throws.
			transform.parent.FindChild("Bottom").gameObject.SetActive(false);
			transform.parent.FindChild("Steps").gameObject.SetActive(false);
			transform.parent.FindChild("Door Floor").gameObject.SetActive(false);
			transform.parent.FindChild("Door").gameObject.SetActive(false);
			transform.parent.FindChild("BrickWallFloor").gameObject.SetActive(false);
			transform.parent.FindChild("Secret Room Small").gameObject.SetActive(false);
		
			foreach(Transform wallInsert in transform.parent.FindChild("NoSecret").transform)
			{
				wallInsert.gameObject.SetActive(true);
			}
		}

		// After 5 s the component disables itself, which stops Update and this swapCount check.
		if(timer >= 5)
		{
			this.enabled = false;
		}
	}

	void OnTriggerStay(Collider other)
	{
		// For Stairs Border, the flip goes to the other collider's grandparent rather than to this
		// object's parent.
		if(other.gameObject.name == "Stairs Border")
		{
			// For example, a yaw of 90 becomes -90, which reads back as 270.
			other.transform.parent.parent.localEulerAngles = new Vector3(other.transform.parent.parent.localEulerAngles.x, other.transform.parent.parent.localEulerAngles.y - 180, other.transform.parent.parent.localEulerAngles.z);
		
			swapCount += 1;
		}

		if(other.gameObject.name == "Side01" || other.gameObject.name == "Side02" || other.gameObject.name == "Side03"
		|| other.gameObject.name == "Side04")
		{
			transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y - 180, transform.parent.localEulerAngles.z);

			swapCount += 1;
		}

		if(other.gameObject.name == "Fence" || other.gameObject.name == "Fence Wall")
		{
			transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y - 180, transform.parent.localEulerAngles.z);

			swapCount += 1;
		}

		// Only on the first call: an overlap already present hides the affected room straight
		// away, after the flip above.
		if(lateCheck && other.gameObject.name == "Stairs Border")
		{
			other.transform.parent.parent.FindChild("Bottom").gameObject.SetActive(false);
			other.transform.parent.parent.FindChild("Steps").gameObject.SetActive(false);
			other.transform.parent.parent.FindChild("Door Floor").gameObject.SetActive(false);
			other.transform.parent.parent.FindChild("Door").gameObject.SetActive(false);
			other.transform.parent.parent.FindChild("BrickWallFloor").gameObject.SetActive(false);
			other.transform.parent.parent.FindChild("Secret Room Small").gameObject.SetActive(false);

			foreach(Transform wallInsert in other.transform.parent.parent.FindChild("NoSecret").transform)
			{
				wallInsert.gameObject.SetActive(true);
			}
		}

		if(lateCheck && (other.gameObject.name == "Side01" || other.gameObject.name == "Side02" || other.gameObject.name == "Side03"
		|| other.gameObject.name == "Side04"))
		{
			transform.parent.FindChild("Bottom").gameObject.SetActive(false);
			transform.parent.FindChild("Steps").gameObject.SetActive(false);
			transform.parent.FindChild("Door Floor").gameObject.SetActive(false);
			transform.parent.FindChild("Door").gameObject.SetActive(false);
			transform.parent.FindChild("BrickWallFloor").gameObject.SetActive(false);
			transform.parent.FindChild("Secret Room Small").gameObject.SetActive(false);

			foreach(Transform wallInsert in transform.parent.FindChild("NoSecret").transform)
			{
				wallInsert.gameObject.SetActive(true);
			}
		}

		if(lateCheck && (other.gameObject.name == "Fence" || other.gameObject.name == "Fence Wall"))
		{
			transform.parent.FindChild("Bottom").gameObject.SetActive(false);
			transform.parent.FindChild("Steps").gameObject.SetActive(false);
			transform.parent.FindChild("Door Floor").gameObject.SetActive(false);
			transform.parent.FindChild("Door").gameObject.SetActive(false);
			transform.parent.FindChild("BrickWallFloor").gameObject.SetActive(false);
			transform.parent.FindChild("Secret Room Small").gameObject.SetActive(false);

			foreach(Transform wallInsert in transform.parent.FindChild("NoSecret").transform)
			{
				wallInsert.gameObject.SetActive(true);
			}
		}

		// Cleared after the first call whatever the collider was, so a first overlap with an
		// unrelated collider also closes the immediate-hide window.
		lateCheck = false;
	}
}
