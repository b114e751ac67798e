/*
 * Runs a timed intro sequence: a warning screen, then a logo, and finally loads the scene at build
 * index 0. The IntroStart coroutine sets IntroScreen between 3-second waits, and OnGUI reads it
 * each frame to choose what to draw.
 */
using UnityEngine;
using System.Collections;
public class IntroScene : MonoBehaviour {
	public GUIStyle titleStyle;
	public GUIStyle subtitleStyle;
	public GUIStyle footerStyle;
	public GUIStyle logoStyle;
	public AudioClip selectSound;
	protected bool exitGame;
	protected bool exitGameOnce;
	/// <summary>
	/// 1 draws the warning, 2 the logo and 0 nothing; starting at 1 shows the warning from the
	/// first frame.
	/// </summary>
	protected int IntroScreen = 1;
	void Awake() {
		// Mutes all audio through the global listener volume; nothing in this class raises it
		// again.
		AudioListener.volume = 0;
	}
	void Start() {
		StartCoroutine(IntroStart());
	}
	IEnumerator IntroStart() {
		CameraFade.StartAlphaFade( Color.black, true, 3, 0);

		yield return new WaitForSeconds(3);

		// The callback passed here sets IntroScreen to 0, which blanks the screen between the
		// warning and the logo.
		CameraFade3.StartAlphaFade( Color.black, false, 3, 0, () => {
			IntroScreen = 0;
		});

		yield return new WaitForSeconds(3);

		CameraFade2.StartAlphaFade( Color.black, true, 3, 0);
		IntroScreen = 2;

		yield return new WaitForSeconds(3);

		CameraFade3.StartAlphaFade( Color.black, false, 3, 0, () => {
			IntroScreen = 0;
		});

		yield return new WaitForSeconds(3);

		Application.LoadLevel(0);
	}
	void OnGUI() {
		if (!exitGame) {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			if (IntroScreen == 1) {
				GUI.Box(new Rect((Screen.width/2), Screen.height/2 - 50, Screen.width/2, 75), "Warning", titleStyle);
				GUI.Box(new Rect((Screen.width/2), Screen.height/2 + 25, Screen.width/2, 50), "This game contains flashing images, loud noises\nand scenes that some players may find disturbing", subtitleStyle);
			}
			if (IntroScreen == 2) {
				GUI.Box(new Rect(Screen.width/2 - 300, Screen.height/2 - 300, 600, 600), string.Empty, logoStyle);
			}
			if (IntroScreen == 0) {
			}
		}
	}
}
