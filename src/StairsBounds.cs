/*
 * While a collider named "Column Bounds" or "Door" stays in this trigger, the object it belongs to
 * is deactivated and a log line written.
 */
using UnityEngine;

public class StairsBounds : MonoBehaviour
{

	void OnTriggerStay(Collider other)
	{
		
		if (other.gameObject.name == "Column Bounds")
		{
			// The parent is deactivated, not the bounds child, so the whole column or door
			// vanishes.
			other.gameObject.transform.parent.gameObject.SetActive(false);
			Debug.Log("HIDING COLUMN");
		}
		if (other.gameObject.name == "Door")
		{
			other.gameObject.transform.parent.gameObject.SetActive(false);
			Debug.Log("HIDING DOOR");
		}

	}
}
