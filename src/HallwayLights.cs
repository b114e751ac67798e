/*
 * Switches off ten hallway light objects in a timed sequence with sound effects. The public
 * lightsBlowOutStart starts the coroutine; after a 5 second wait the lights go out in groups half
 * a second apart, so light10 goes out 7.5 seconds after the call.
 */
using UnityEngine;
using System.Collections;

public class HallwayLights : MonoBehaviour {
	
	public GameObject light01;
	public GameObject light02;
	public GameObject light03;
	public GameObject light04;
	public GameObject light05;
	public GameObject light06;
	public GameObject light07;
	public GameObject light08;
	public GameObject light09;
	public GameObject light10;
	
	public AudioClip scaredBreathing;
	public AudioClip lightPopHallway;
	public AudioClip lightPopHallwayMusic;
	public AudioClip lightPopShock;
	
	
	public void lightsBlowOutStart() {
		
		// Each call starts its own run of the sequence, and the coroutine is tied to this
		// component, so deactivating its GameObject stops it partway.
		StartCoroutine( lightsBlowOut());
	}

	
	
    IEnumerator lightsBlowOut() {
		//animation lights blow out in 5 sec
        yield return new WaitForSeconds(5);
		AudioSource.PlayClipAtPoint(lightPopShock, transform.position);
		// All ten light fields must be assigned; each one is deactivated, not just dimmed.
		light01.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		light02.SetActive(false);
		light03.SetActive(false);
		light04.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		
		// The music pop and the breathing start together 6 seconds after the call, as lights 5 to
		// 7 go out.
		AudioSource.PlayClipAtPoint(lightPopHallwayMusic, transform.position);
		AudioSource.PlayClipAtPoint(scaredBreathing, transform.position);

		light05.SetActive(false);
		light06.SetActive(false);
		light07.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		light08.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		light09.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		light10.SetActive(false);
		
		
		
	}
	
	
	
	
	
}
