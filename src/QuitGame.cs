using UnityEngine;

/// <summary>
/// The pause/quit menu: Escape opens and closes it. While it is open the game is paused, the
/// cursor is free and a box offers to quit.
/// </summary>
public class QuitGame : MonoBehaviour {
	public bool exitMenu;

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			exitMenu = !exitMenu;
			Time.timeScale = exitMenu ? 0 : 1;
			Cursor.lockState = exitMenu ? CursorLockMode.None : CursorLockMode.Locked;
			Cursor.visible = exitMenu;
		}
	}

	// The pause belongs to this scene's menu: a load while it is open leaves the next scene running.
	void OnDestroy() {
		if (exitMenu) {
			Time.timeScale = 1;
		}
	}

	void OnGUI() {
		if (exitMenu) {
			// Above the fades, so the menu shows even on a black screen.
			GUI.depth = -1100;
			GUI.Box(new Rect(Screen.width/2 - 150, Screen.height/2 - 75, 300, 150), "Quit the game?\nPress Escape to return");
			if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 + 15, 100, 40), "Quit")) {
				Application.Quit();
			}
		}
	}
}
