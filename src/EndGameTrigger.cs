using UnityEngine;

public class EndGameTrigger : MonoBehaviour 
{
	protected bool triggerOnce;
    
	/// <summary>
	/// Behaviour depends on this trigger's own object name, not on what entered it; any collider
	/// sets it off.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if(!triggerOnce)
		{
			//end game - player walk into mist
			if(transform.transform.name == "End Game Trigger")
			{
				GameObject.Find("End Game Blocker").GetComponent<Collider>().enabled = true;
				Camera.main.transform.GetComponentInParent<Interactions>().onGrass = true;
				triggerOnce = true;
			}

			//end game - player walk into exit door
			if(transform.transform.name == "End Game Trigger02")
			{
				MusicControl.volDown = true;
                // Only the mist and note triggers set triggerOnce; this one can start the fade
                // and the level 4 load on each enter.
                CameraFade2.StartAlphaFade( Color.black, false, 10f, 1, () => { Application.LoadLevel(4); } ); 
			}

			if(transform.transform.name == "End Game Trigger03")
			{
				GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("It can't be...");
				triggerOnce = true;
			}
		}
	}
}
