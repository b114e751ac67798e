/*
 * One-shot scare: when ThePlayer02 enters while girlRunTrigger is set and GirlRunGroup is not
 * already playing girl-run, it plays that clip and two sounds at the group, removes GirlPray02,
 * enables the elevator door's collider and saves Level2Scare as 1.
 */
using UnityEngine;

public class GirlRun : MonoBehaviour {
	
	public bool girlRunTrigger;
	protected bool showOnce;
	public AudioClip girlShock;
	public AudioClip girlLaugh;
	
	void OnTriggerEnter(Collider other) {
		if (other.transform.name == "ThePlayer02" && girlRunTrigger && !GameObject.Find("GirlRunGroup").GetComponent<Animation>().IsPlaying("girl-run") && !showOnce ){
			showOnce = true;
			GameObject.Find("GirlRunGroup").GetComponent<Animation>().Play("girl-run");
			AudioSource.PlayClipAtPoint(girlShock, GameObject.Find("GirlRunGroup").transform.position);
			AudioSource.PlayClipAtPoint(girlLaugh, GameObject.Find("GirlRunGroup").transform.position);
			GameObject.Find("GirlPray02").SetActive(false);
			GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
			PlayerPrefs.SetInt("Level2Scare", 1);
		}
	}
}
