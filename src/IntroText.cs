/*
 * Shows queued lines of text one at a time across the middle of the screen, each fading in,
 * holding and fading out. Awake fills foundNotes. Update takes the first entry every 8 seconds and
 * starts ShowHideText, which flips the fade flags that Update turns into the text alpha. Once the
 * queue is empty and the timer has run out, the component disables itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class IntroText : MonoBehaviour {
	public GUIStyle introStyle;
	public List<string> foundNotes;
	protected float timer;
	protected float fadeTimer;
	protected int i;
	protected GameObject textDisplay;
	protected bool fadeIn;
	protected bool fadeOut;
	public bool showText;
	public float showTextTimer;
	public string introTextString;
	void Start() {
		textDisplay = GameObject.Find("Intro");
	}
	void Update() {
		if (showTextTimer >= 0) {
			showTextTimer -= 1 * Time.deltaTime;
		} else {
			showText = true;
		}

		if (timer >= 0) {
			timer -= 1 * Time.deltaTime;
		}

		if (fadeTimer > 0) {
			fadeTimer -= 0.5f * Time.deltaTime;
		}

		if (foundNotes.Count > 0) {
			if (timer < 0) {
				StartCoroutine(ShowHideText());
				// i is never set to anything but 0 here, so the first entry is shown and then
				// removed.
				introTextString = foundNotes[i];
				foundNotes.RemoveAt(i);
				timer = 8;
			}
		} else {
			i = 0;
		}

		// With an empty list this fires on the first frame, because timer starts at 0 and is
		// already decremented below zero above.
		if (foundNotes.Count == 0 && timer < 0) {
			introTextString = string.Empty;
			enabled = false;
		}

		if (fadeIn) {
			// fadeTimer falls from 1 at 0.5 per second, so alpha rises from 0 to 1 over 2 seconds
			// and then holds, since Lerp clamps.
			introStyle.normal.textColor = new Color(0.392156862745098f, 0.0f, 0.0f, Mathf.Lerp(1, 0, fadeTimer));
		}

		if (fadeOut) {
			introStyle.normal.textColor = new Color(0.392156862745098f, 0.0f, 0.0f, Mathf.Lerp(0, 1, fadeTimer));
		}
	}
	void Awake() {
		GenNotes();
	}
	void GenNotes() {
		if (Application.loadedLevelName == "Dungeon" && PlayerPrefs.GetInt("Level") == 100) {
			foundNotes.Add("Pavor Nocturnus (pa-vor noc-tur-nus)\nNight-terrors");
			foundNotes.Add("A disorder of sleep characterized by a dream of terrifying dimensions far worse than a typical nightmare");
		}
	}
	IEnumerator ShowHideText() {
		fadeIn = true;
		fadeOut = false;
		fadeTimer = 1;
		yield return new WaitForSeconds(6);
		fadeIn = false;
		fadeOut = true;
		fadeTimer = 1;
	}
	void OnGUI() {
		GUI.depth = -1100;
		GUI.Button(new Rect(0, Screen.height/2 - 50, Screen.width, 150), introTextString, introStyle);
	}
}
