using UnityEngine;

/// <summary>What every overlay class shares: a fade in on one clears what another's finished fade out covers.</summary>
public abstract class CameraFadeOverlay : MonoBehaviour {
	internal abstract void ClearFinishedFadeOut();
}

/// <summary>
/// A full-screen overlay of one colour drawn over everything. Each class deriving from this
/// (CameraFade, CameraFade2, CameraFade3, CameraFade4) has its own overlay, so four fades can run
/// at once. The overlay is made on the first call in a scene and goes with the scene, so a screen
/// left covered by a fade out is clear again in the next scene.
/// </summary>
public class CameraFade<T> : CameraFadeOverlay where T : CameraFade<T> {
	protected static T overlay;
	protected Texture2D fadeTexture;
	protected Color fadeColour;
	protected float alpha;
	protected float startAlpha;
	protected float fadeStart;
	protected float fadeDuration;
	protected bool fading;
	protected System.Action fadeComplete;

	/// <summary>
	/// A fade in starts covered and clears over duration; a fade out goes from clear to the colour
	/// and stays until a fade in starts on any overlay. Either starts after delay, and replaces the
	/// fade this overlay was running. onComplete runs once when the fade ends.
	/// </summary>
	public static void StartAlphaFade(Color colour, bool isFadeIn, float duration, float delay, System.Action onComplete = null) {
		if (isFadeIn) {
			foreach (CameraFadeOverlay other in FindObjectsOfType<CameraFadeOverlay>()) {
				other.ClearFinishedFadeOut();
			}
		}
		if (overlay == null) {
			GameObject fadeObject = new GameObject(typeof(T).Name);
			overlay = fadeObject.AddComponent<T>();
		}
		overlay.fadeColour = colour;
		overlay.startAlpha = isFadeIn ? 1 : 0;
		overlay.alpha = overlay.startAlpha;
		overlay.fadeStart = Time.time + delay;
		overlay.fadeDuration = duration;
		overlay.fadeComplete = onComplete;
		overlay.fading = true;
	}

	internal override void ClearFinishedFadeOut() {
		if (!fading && startAlpha == 0) {
			alpha = 0;
		}
	}

	void Awake() {
		fadeTexture = new Texture2D(1, 1);
		fadeTexture.name = name;
		fadeTexture.SetPixel(0, 0, Color.white);
		fadeTexture.Apply();
	}

	void Update() {
		if (fading && Time.time >= fadeStart) {
			// A duration of 0 jumps straight to the end.
			alpha = fadeDuration > 0 ? Mathf.Lerp(startAlpha, 1 - startAlpha, (Time.time - fadeStart) / fadeDuration) : 1 - startAlpha;
			if (Time.time >= fadeStart + fadeDuration) {
				// Cleared first, so a callback may start the next fade on this overlay.
				fading = false;
				if (fadeComplete != null) {
					fadeComplete();
				}
			}
		}
	}

	void OnGUI() {
		if (alpha > 0) {
			GUI.depth = -1000;
			GUI.color = new Color(fadeColour.r, fadeColour.g, fadeColour.b, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
			GUI.color = Color.white;
		}
	}
}

public class CameraFade : CameraFade<CameraFade> {
}
