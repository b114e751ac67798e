using UnityEngine;

public class Brick : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Gravity is turned on only for bricks that BrickWall has released.
		if (transform.GetComponent<Rigidbody>().useGravity == true)
		{
			if (GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.1f)
			{
			}
		}
	}
}
