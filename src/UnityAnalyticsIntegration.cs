/*
 * Keeps one persistent analytics object across scenes, starts the analytics SDK, and on request
 * sends an end-of-game event built from statistics stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

using System.Collections.Generic;

public class UnityAnalyticsIntegration : MonoBehaviour
{
	
	public static UnityAnalyticsIntegration instance;
	
	void Awake ()
	{
		//Persist Me
		if (instance)
			DestroyImmediate (gameObject);
		else {
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
		
	}


	void Start ()
	{
		// initialize SDK
		UnityAnalytics.StartSDK ("YOUR_ANALYTICS_PROJECT_ID");
	}

	public void SendAnalytics ()
	{
		
		// send event EndGameStats
		var eventName = "EndGameStats";
		var eventData = new Dictionary<string, object> ();
		// Keys that were never saved read back as 0, so a fresh profile sends zeros rather than
		// failing.
		eventData.Add ("totalTime", PlayerPrefs.GetFloat ("totalTime"));	
		eventData.Add ("Level", PlayerPrefs.GetInt ("Level"));			
		// The stored key "highestSkulls" is sent under a different key.
		eventData.Add ("highestHellmodeSkulls", PlayerPrefs.GetInt ("highestSkulls"));
		eventData.Add ("totalHellmodeSkulls", PlayerPrefs.GetInt ("totalSkulls"));
		eventData.Add ("longestDungeonTime", PlayerPrefs.GetFloat ("longestDungeonTime"));
		eventData.Add ("quickestDungeonTime", PlayerPrefs.GetFloat ("quickestDungeonTime"));
		eventData.Add ("totalDeaths", PlayerPrefs.GetInt ("totalDeaths"));
		eventData.Add ("totalContinues", PlayerPrefs.GetInt ("totalContinues"));
		eventData.Add ("totalNewspaper", PlayerPrefs.GetInt ("totalNewspaper"));
		eventData.Add ("totalFilm", PlayerPrefs.GetInt ("totalFilm"));
		UnityAnalytics.CustomEvent (eventName, eventData);
	}
}
