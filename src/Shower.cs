/*
 * Mutes this object's AudioSource while its Shower Border child is on screen for the main camera
 * and the camera is closer than 2.8 units.
 */
using UnityEngine;
using DorsaNex;

public class Shower : MonoBehaviour {

	protected float dist;
	
	void Update () {
	
		dist = Vector3.Distance(transform.position,Camera.main.transform.position);
		
		if(transform.FindChild("Shower Border").GetComponent<Renderer>().IsVisibleFrom(Camera.main) && dist < 2.8f)
		{
			GetComponent<AudioSource>().mute = true;
		}
		else
		{
			GetComponent<AudioSource>().mute = false;
		}
	
	}
}
