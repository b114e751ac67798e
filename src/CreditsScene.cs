/*
 * Shows an end-of-game summary, ending type, play time and collection percentages, read from
 * PlayerPrefs. Start sums the saved found-flags and fades in from black over 5 seconds. Update
 * only raises exitGame on input; OnGUI draws the same summary in both states. Once exiting, it
 * lowers the music and starts one red fade whose callback loads scene index 8.
 */
using UnityEngine;

public class CreditsScene : MonoBehaviour
{
	public GUIStyle titleStyle;
	public GUIStyle titleWhiteStyle;
	public GUIStyle subtitleStyle;
	public GUIStyle subtitleRedBoldStyle;
	public GUIStyle subtitleRedStyle;
	public GUIStyle footerStyle;
	public AudioClip selectSound;
	protected bool exitGame;
	protected bool exitGameOnce;
	protected int newspaperTotal;
	protected int filmTotal;
	public Color redColour;
	
	void Start()
	{
		// Seven newspaper flags and two film flags are summed, so nine items count toward
		// completion.
		newspaperTotal = PlayerPrefs.GetInt("Level1Newspaper") + PlayerPrefs.GetInt("Level2Newspaper") + PlayerPrefs.GetInt("Level3Newspaper") + PlayerPrefs.GetInt("Level4Newspaper") + PlayerPrefs.GetInt("Level5Newspaper") + PlayerPrefs.GetInt("Level6Newspaper") + PlayerPrefs.GetInt("Level7Newspaper");
		filmTotal = PlayerPrefs.GetInt("Level4Film") + PlayerPrefs.GetInt("Level5Film");
		CameraFade.StartAlphaFade(Color.black, true, 5f, 0f);
	}

	void Update()
	{
		// GetMouseButton reports a held button, so holding the left mouse also exits, unlike the
		// key-up checks.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetMouseButton(0) || Input.GetButtonUp("Fire1"))
		{
			if(!exitGame)
			{
				exitGame = true;
			}
		}
	}
	
	void OnGUI()
	{
		if(!exitGame)
		{
			// Unlocking and showing the cursor on every GUI call keeps it usable while the summary
			// is up.
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;

			// The true ending needs one exact stored value for the newspaper set plus both film
			// flags equal to 1; any other combination shows the bad ending.
			if(PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
			{
				// Every box starts at half the screen width and is half the screen wide, so the
				// summary fills the right half, stacked from 275 pixels above the centre.
				GUI.Box(new Rect(Screen.width/2, Screen.height/2-275, Screen.width/2, 75), "True Ending", titleStyle);
			}
			
			else
			{
				GUI.Box(new Rect(Screen.width/2, Screen.height/2-275, Screen.width/2, 75), "Bad Ending", titleStyle);
			}
			
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-200, Screen.width/2, 50), "Total Time Played", subtitleRedBoldStyle);
			// Seconds are split with floor and modulo: 3725 gives 1 hour, 125/60 = 2 mins, 125%60
			// = 5 secs.
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-150, Screen.width/2, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")/3600) + " hours " + Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")%3600/60) + " mins " + Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")%3600%60) + " secs", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-100, Screen.width/2, 50), "Unique Newspapers Found", subtitleRedBoldStyle);
			// 14.285714 is about 100/7; three newspapers give 42.857, which "n0" rounds to "43%".
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 50), (14.285714f*newspaperTotal).ToString("n0") + "%", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2, Screen.width/2, 50), "Unique Films Found", subtitleRedBoldStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+50, Screen.width/2, 50), (50f*filmTotal).ToString("n0") + "%", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+100, Screen.width/2, 75), "Total Completed", titleStyle);
			// 11.111111 is about 100/9; all nine items give 99.999999, shown as "100%".
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+175, Screen.width/2, 75), (11.111111f*(newspaperTotal+filmTotal)).ToString("n0") + "%", titleWhiteStyle);
		}
		
		// The summary is drawn again here so it stays on screen while the exit fade runs.
		if(exitGame)
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;

			if(PlayerPrefs.GetInt("Newspaper Set Complete") == 1234567 && PlayerPrefs.GetInt("Level4Film") == 1 && PlayerPrefs.GetInt("Level5Film") == 1)
			{
				GUI.Box(new Rect(Screen.width/2, Screen.height/2-275, Screen.width/2, 75), "True Ending", titleStyle);
			}
			
			else
			{
				GUI.Box(new Rect(Screen.width/2, Screen.height/2-275, Screen.width/2, 75), "Bad Ending", titleStyle);
			}
			
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-200, Screen.width/2, 50), "Total Time Played", subtitleRedBoldStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-150, Screen.width/2, 50), Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")/3600) + " hours " + Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")%3600/60) + " mins " + Mathf.FloorToInt(PlayerPrefs.GetFloat("totalTime")%3600%60) + " secs", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-100, Screen.width/2, 50), "Unique Newspapers Found", subtitleRedBoldStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2-50, Screen.width/2, 50), (14.285714f*newspaperTotal).ToString("n0") + "%", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2, Screen.width/2, 50), "Unique Films Found", subtitleRedBoldStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+50, Screen.width/2, 50), (50f*filmTotal).ToString("n0") + "%", subtitleRedStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+100, Screen.width/2, 75), "Total Completed", titleStyle);
			GUI.Box(new Rect(Screen.width/2, Screen.height/2+175, Screen.width/2, 75), (11.111111f*(newspaperTotal+filmTotal)).ToString("n0") + "%", titleWhiteStyle);
			
			// OnGUI can run several times per frame, so this flag makes the volume drop and the
			// fade start only once.
			if (!exitGameOnce)
			{
				MusicControl.volDown = true;

				// Fades to redColour over 5 seconds, passing a callback that loads scene build
				// index 8.
				CameraFade.StartAlphaFade(redColour, false, 5f, 0f, () =>
				{
					Application.LoadLevel (8);
				});

				exitGameOnce = true;
			}
		}
	}
}
