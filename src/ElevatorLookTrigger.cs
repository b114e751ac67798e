/*
 * Each frame, once this renderer is visible to any camera, reveals the meshes and chains of both
 * body bags and plays their chain sounds. Enabling the MaryElevatorTrigger renderer last also
 * serves as a done flag, because the guard checks it, so the reveal runs only once.
 */
using UnityEngine;

public class ElevatorLookTrigger : MonoBehaviour
{
	void Update()
	{
		if(transform.GetComponent<Renderer>().isVisible && !GameObject.Find("BodyBag01").transform.FindChild("MaryElevatorTrigger").GetComponent<Renderer>().enabled)
		{
			//show ghost girls body
			GameObject.Find("BodyBag01").transform.FindChild("Mesh").GetComponent<Renderer>().enabled = true;
			GameObject.Find("BodyBag01").transform.FindChild("Chain").GetComponent<Renderer>().enabled = true;
			GameObject.Find("BodyBag01").transform.FindChild("Chain").GetComponent<AudioSource>().Play();
			//show ghost boys body
			GameObject.Find("BodyBag02").transform.FindChild("Mesh").GetComponent<Renderer>().enabled = true;
			GameObject.Find("BodyBag02").transform.FindChild("Chain").GetComponent<Renderer>().enabled = true;
			GameObject.Find("BodyBag02").transform.FindChild("Chain").GetComponent<AudioSource>().Play();
			//run girl ghost trigger
			GameObject.Find("BodyBag01").transform.FindChild("MaryElevatorTrigger").GetComponent<Renderer>().enabled = true;
		}
	}
}
