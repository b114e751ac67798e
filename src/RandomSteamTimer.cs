/*
 * Clears the shared static RandomSteamBool on start, and once something sets it, clears it again
 * after 360 seconds of accumulated time.
 */
using UnityEngine;

public class RandomSteamTimer : MonoBehaviour
{
	public static bool RandomSteamBool;
	protected float timer;

	void Start()
	{
		RandomSteamBool = false;
	}

	void Update()
	{
		if(RandomSteamBool)
		{
			timer += 1f * Time.deltaTime;
		}

		if(RandomSteamBool && timer >= 360f)
		{
			RandomSteamBool = false;
			timer = 0;
		}
	}
}
