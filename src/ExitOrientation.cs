/*
 * At Start, casts one ray up to 10 units against myLayerMask2 and deactivates the first hit if it
 * is named RoomCeiling.
 */
using UnityEngine;

public class ExitOrientation:MonoBehaviour 
{
	public LayerMask myLayerMask;
	protected RaycastHit hit;
	public LayerMask myLayerMask2;
	protected RaycastHit hit2;

	private void Start() 
	{

		//disable ceiling for elevator box always
		if (Physics.Raycast(transform.position, Vector3.up, out hit2, 10f, myLayerMask2)) 
		{
			if(hit2.collider.name == "RoomCeiling")
			{
				hit2.transform.gameObject.SetActive(false);
			}
		}
	}
}
