/*
 * Keeps one randomly chosen child object active and deactivates all its other children when the
 * object wakes.
 */
using UnityEngine;

public class RandomSecretRoom : MonoBehaviour 
{
	protected int secretRooms;
	protected int i;
	protected int randomSecret;

	void Awake()
	{
		secretRooms = transform.childCount;

		// The int Range upper bound is exclusive, so this yields 1 to childCount, matching the
		// 1-based counter i.
		randomSecret = Random.Range(1, secretRooms+1);

		foreach(Transform randomRoom in transform)
		{
			i += 1;
		
			if(i == randomSecret)
			{
				randomRoom.gameObject.SetActive(true);
			}

			else
			{
				randomRoom.gameObject.SetActive(false);
			}
		}
	}
}
