using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's inner voice: QueryDisplay's lines, drawn where "Query Display" is.
/// </summary>
public class QueryDisplay : LineDisplay {
	protected override string displayName { get { return "Query Display"; } }
}

/// <summary>
/// A queue of lines shown one at a time, the way IntroText shows its captions: each line gets an
/// 8 s slot, fading in over 2 s and out over the last 2 s. The line is drawn where the display
/// object stands, its position read as viewport coordinates, so moving that object off the
/// screen hides it. QueryDisplay and TextDisplay are the two displays.
/// </summary>
public abstract class LineDisplay : MonoBehaviour {
	public GUIStyle displayStyle;
	public List<string> foundNotes;
	public bool showText;
	public float showTextTimer;
	protected string displayString;
	protected float timer;
	protected GameObject display;
	protected abstract string displayName { get; }

	void Start() {
		display = GameObject.Find(displayName);
	}

	void Update() {
		// Counts down once and then keeps showText true, as in IntroText; callers set
		// showTextTimer again to space out a repeated line.
		if (showTextTimer >= 0) {
			showTextTimer -= Time.deltaTime;
		} else {
			showText = true;
		}

		if (timer >= 0) {
			timer -= Time.deltaTime;
		}

		// An empty entry still takes its slot and shows nothing.
		if (timer < 0 && foundNotes.Count > 0) {
			displayString = foundNotes[0];
			foundNotes.RemoveAt(0);
			timer = 8;
		}
	}

	void OnGUI() {
		Vector3 position = display.transform.position;
		if (timer > 0 && position.y > 0 && position.y < 1) {
			GUI.color = new Color(1, 1, 1, Mathf.Clamp01(Mathf.Min(8 - timer, timer) / 2));
			GUI.Label(new Rect(position.x * Screen.width - Screen.width/2, (1 - position.y) * Screen.height - 75, Screen.width, 150), displayString, displayStyle);
			GUI.color = Color.white;
		}
	}
}
