using UnityEngine;

/// <summary>
/// Thank you.
/// </summary>
public class ThankYou : MonoBehaviour
{
	/// <summary>
	/// Each style is assigned in the Inspector; an unset style draws with default look.
	/// </summary>
	public GUIStyle titleStyle;
	
	// Subtitle title style.
	public GUIStyle subtitleStyle;
	/// <summary>
	/// Used for the two middle thank-you lines, while subtitleStyle carries the studio credit.
	/// </summary>
	public GUIStyle subtitleGreyStyle;
	
	// Footer style.
	public GUIStyle footerStyle;

	// Select button sound.
	public AudioClip selectSound;
	
	/// <summary>
	/// The exitGame.
	/// </summary>
	protected bool exitGame = false;
	
	/// <summary>
	/// The exit game once.
	/// </summary>
	protected bool exitGameOnce = false;

	/// <summary>
	/// Red screen to black screen colours.
	/// </summary>
	public Color redColour;

	/// <summary>
	/// When the script is loaded.
	/// </summary>
	private void Start ()
	{
		// Fades in from redColour over five seconds, with no delay.
		CameraFade.StartAlphaFade (redColour, true, 5.0f, 0f);
	}

	/// <summary>
	/// each frame to allow the user to exit the game.
	/// </summary>
	private void Update ()
	{
		// If the escape key is pressed close the game.
		if (Input.GetKeyUp ("escape") || Input.GetMouseButton (0) || Input.GetButtonUp ("Fire1")) {
			// Any later input is ignored once exit starts, so repeated presses never restart the
			// fade.
			if (!exitGame) {
				exitGame = true;	
			}
		}
	}

	/// <summary>
	/// Draws the GUI.
	/// </summary>
	private void OnGUI ()
	{

		// If exit game is false.
		if (!exitGame) {

			// Display the mouse cursor.
			Cursor.lockState = CursorLockMode.None;
			// The cursor is freed every GUI pass so the click that leaves stays possible.
			Cursor.visible = true;

			// Game title.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)-50, Screen.width/2, 75), "Thank You To All The Fans", titleStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+25, Screen.width/2, 50), "Dungeon Nightmares II would not have been possible without you", subtitleGreyStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+50, Screen.width/2, 50), "This game was made for all the fans out there", subtitleGreyStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+100, Screen.width/2, 50), "-Example Studio", subtitleStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+125, Screen.width/2, 50), "'Where the players come to play'", subtitleStyle);
		}
		
		// If exit game is true.
		if (exitGame) {

			// Display the mouse cursor.
			Cursor.lockState = CursorLockMode.None;
			// The same text keeps drawing while the screen fades to black over it.
			Cursor.visible = true;
			
			// Game title.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)-50, Screen.width/2, 75), "Thank You To All The Fans", titleStyle);
			
			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+25, Screen.width/2, 50), "Dungeon Nightmares II would not have been possible without you", subtitleGreyStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+50, Screen.width/2, 50), "This game was made for all the fans out there", subtitleGreyStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+100, Screen.width/2, 50), "-Example Studio", subtitleStyle);

			// Subtitle display.
			GUI.Box (new Rect (Screen.width / 2, (Screen.height/2)+125, Screen.width/2, 50), "'Where the players come to play'", subtitleStyle);

			// If the exit game State is false at the point this is called and load the level.
			if (!exitGameOnce) {

				// Turn music volume down.
				MusicControl.volDown = true;
				
				// Fade out and load the menu level.
				CameraFade.StartAlphaFade (Color.black, false, 5.0f, 0f, () => {
					
					// Set the end game PlayerPrefs for ending the game.
					PlayerPrefs.SetInt ("EndGameStats", 1);
					
					// Set the teust in progress playerprefs to 0.
					PlayerPrefs.SetInt ("inProgress", 0);
					
					// Go back to the menu loaded in levels.
					Application.LoadLevel (0);
				});

				// Set exit game to true.
				exitGameOnce = true;
			}
		}
	}
}
