/*
 * Open toggles exitOpen. The first Update that sees it true plays the sound and swaps the
 * elevator's Off point light for the On one, once only.
 */
using UnityEngine;

public class ExitBarBlocker : MonoBehaviour 
{
	public bool exitOpen;
	protected bool playOnce;

	void Update()
	{
		if(exitOpen && !playOnce)
		{
			GetComponent<AudioSource>().Play();
			transform.parent.FindChild("Elevator").FindChild("On").FindChild("Point light").GetComponent<Light>().enabled = true;
			transform.parent.FindChild("Elevator").FindChild("Off").FindChild("Point light").GetComponent<Light>().enabled = false;
			playOnce = true;
		}
	}
	
	public void Open()
	{
		exitOpen = !exitOpen;
	}
}
