/*
 * Fades the attached audio in while the static alert flag is set and out when it is cleared, at
 * 0.01 volume per second, then mutes and stops it at zero.
 */
using UnityEngine;

public class AlertControl : MonoBehaviour {
	
	
	/// <summary>
	/// Static, so any script can raise or clear it; Awake resets it to false.
	/// </summary>
	public static bool alert;

	void Awake()
	{
		alert = false;
		GetComponent<AudioSource> ().volume = 0f;
	}
	
	void Update () 
	{
		if (alert == true) 
		{
			if(GetComponent<AudioSource>().volume <=1f)
			{
				GetComponent<AudioSource>().volume +=0.01f*Time.deltaTime;
			}
			if(GetComponent<AudioSource>().isPlaying == false)
			{
				GetComponent<AudioSource>().mute =false;
				GetComponent<AudioSource>().Play();
			}
		}
		else
			if(GetComponent<AudioSource>().volume >0f)
			{
				GetComponent<AudioSource>().volume -=0.01f*Time.deltaTime;
			}
		if (alert == false && GetComponent<AudioSource>().volume <=0f) 
		{
			GetComponent<AudioSource>().mute =true;
			GetComponent<AudioSource>().Stop();
		}

	}
}
