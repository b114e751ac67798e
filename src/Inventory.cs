/*
 * Holds pickup counts in static fields shared across the game. In level 9 it plays a sound on
 * every fifth skull, and it shows a found-artifact message for levels 1 to 7. Update and OnGUI
 * only act in the Dungeon scene and read the level from PlayerPrefs.
 */
using UnityEngine;
public class Inventory : MonoBehaviour {
	public static int candles;
	public static int notes;
	public static int artifact;
	public static int newspaper;
	public static int skulls;
	protected bool levelUp;
	public GUIStyle artifactStyle;
	public AudioClip hellmodeLevelUp;
	/// <summary>
	/// Clears four counters; skulls keeps its value.
	/// </summary>
	public static void Reset() {
		candles = 0;
		notes = 0;
		artifact = 0;
		newspaper = 0;
	}
	void Update() {
		if (PlayerPrefs.GetInt("Level") == 9 && Application.loadedLevelName == "Dungeon" && Camera.main.transform.GetComponentInParent<Health>().dead == false) {
			// levelUp latches so the clip plays once per multiple: at 5 skulls it plays, at 6 it
			// rearms and at 10 it plays again; a count that jumps past a multiple plays nothing.
			if (skulls >= 5 && skulls % 5 == 0 && !levelUp) {
				levelUp = true;
				AudioSource.PlayClipAtPoint(hellmodeLevelUp, transform.position);
			} else if (skulls % 5 != 0 && levelUp) {
				levelUp = false;
			}
		}
	}
	void OnGUI() {
		// The message is hidden while a random scare, the exit menu, or a map, newspaper or note
		// view is active. artifact must be exactly 1, and any level other than 1 to 7 shows no
		// text.
		if (Application.loadedLevelName == "Dungeon" && !RandomScare.randomScareInProgress && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu && !MapCam.theMap && !NewspaperCam.theNewspaper && !NoteCam.theNote) {
			if (artifact == 1) {
				if (PlayerPrefs.GetInt("Level") == 1) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "ROOM 313 KEY FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 2) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "ROOM 304 KEY FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 3) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "ROOM 311 KEY FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 4) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "FILM FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 5) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "FILM FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 6) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "MARYS ARM FOUND\nFIND THE EXIT", artifactStyle);
				}
				if (PlayerPrefs.GetInt("Level") == 7) {
					GUI.Button(new Rect(Screen.width/2 - 50, Screen.height - 100, 100, 100), "MARYS SKULL FOUND\nFIND THE EXIT", artifactStyle);
				}
			}
		}
	}
}
