/*
 * Gives each body bag a random swing speed, and once the sibling RitualTrigger reports showOnce,
 * speeds it to 10 to 20 times for 4.2 seconds after a 10 to 20 second delay.
 */
using UnityEngine;
using System.Collections;

public class BodyBag : MonoBehaviour {
	
	void Start () {
		GetComponent<Animation>()["body-bag"].speed = Random.Range(0.5f,1.5f);
	}
	void Update () {
		if (transform.parent.FindChild("Ritual Trigger").GetComponent<RitualTrigger>().showOnce && !transform.parent.FindChild("Ritual Trigger").GetComponent<RitualTrigger>().moveBody)
		{
			StartCoroutine(bodyMove());
		}
	}
	IEnumerator bodyMove ()
	{
		// Set before the first yield, so it takes effect in the same frame as StartCoroutine;
		// Update and any bag sharing this Ritual Trigger then start no second coroutine.
		transform.parent.FindChild("Ritual Trigger").GetComponent<RitualTrigger>().moveBody = true;
		yield return new WaitForSeconds(Random.Range(10f,20f));
		GetComponent<Animation>()["body-bag"].speed = Random.Range(10f,20f);
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(4.2f);
		GetComponent<Animation>()["body-bag"].speed = Random.Range(0.5f,1.5f);
	}
}
