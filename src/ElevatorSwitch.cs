using UnityEngine;

public class ElevatorSwitch : MonoBehaviour 
{
	public bool open;

	public bool unlocked;
	public float lockCounter;
	public AudioClip openElevatorSound;
	protected bool playOnce;

	/// <summary>
	/// The counter is an integer from 4 to 7, because the int overload of Random.Range excludes the
	/// upper bound.
	/// </summary>
	void Awake()
    {
        //the lock counts a number of eleavtor clicks before it will open
        lockCounter = Random.Range(4,8);

        //hide dial locks
        transform.parent.FindChild("Dial01").gameObject.SetActive(false);

        // Dial02 stays visible only on the Main level.
        if(Application.loadedLevelName != "Main")
        {
		transform.parent.FindChild("Dial02").gameObject.SetActive(false);     
		}   
		
    }
	
	/// <summary>
	/// Plays the wheel sound and animation at most once per switch instance.
	/// </summary>
	public void ElevatorStart()
	{
		//on an elevator exit play the elevator sound and remove
		if(!playOnce)
		{
			AudioSource.PlayClipAtPoint(openElevatorSound, transform.position);
			GetComponent<Animation>().Play("elevator-wheel-turn");
			playOnce = true;
		}
	}
}
