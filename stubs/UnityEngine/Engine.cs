// Stand-in for the Unity engine: time, input, the application and its scenes, PlayerPrefs, the
// immediate-mode GUI (recorded, not drawn), the screen and cursor, logging and sound (recorded, not played).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float time { get { return (float)Host.clock; } }
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		/// <summary>
		/// Read-only here and fixed at the host's 0.02 s frame, while Unity lets scripts assign
		/// fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return Host.FrameTime; } }
		public static float timeSinceLevelLoad { get { return (float)(Host.clock - Host.levelLoadClock); } }
	}

	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, LeftShift, Mouse0, Mouse1, Mouse2 }

	/// <summary>Input held by the host: buttons, keys ("c", "escape") and mouse buttons ("mouse 0") by name, and axes.</summary>
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		internal static void Clear() { held.Clear(); before.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
		internal static void EndFrame() { before.Clear(); before.UnionWith(held); }
		/// <summary>Host: holds a button, key or mouse button from the next frame on.</summary>
		public static void Hold(string name) { held.Add(name.ToLowerInvariant()); }
		public static void Release(string name) { held.Remove(name.ToLowerInvariant()); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		static string Key(KeyCode k) { return k >= KeyCode.Mouse0 ? "mouse " + (k - KeyCode.Mouse0) : k == KeyCode.LeftShift ? "left shift" : k.ToString().ToLowerInvariant(); }
		static bool Held(string n) { return held.Contains(n.ToLowerInvariant()); }
		static bool Down(string n) { n = n.ToLowerInvariant(); return held.Contains(n) && !before.Contains(n); }
		static bool Up(string n) { n = n.ToLowerInvariant(); return !held.Contains(n) && before.Contains(n); }
		/// <summary>
		/// Gives back exactly the value the host set, with no smoothing toward it, and 0 for a name
		/// never set. Unity smooths keyboard axes and throws an ArgumentException for an axis or
		/// button missing from the Input Manager; GetButton here accepts any name.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButton(string name) { return Held(name); }
		public static bool GetButtonDown(string name) { return Down(name); }
		public static bool GetButtonUp(string name) { return Up(name); }
		public static bool GetKeyUp(KeyCode k) { return Up(Key(k)); }
		public static bool GetKeyUp(string k) { return Up(k); }
		public static bool GetMouseButton(int b) { return Held("mouse " + b); }
		public static bool GetMouseButtonUp(int b) { return Up("mouse " + b); }
	}

	public class AsyncOperation : YieldInstruction {
		internal int level;
		public bool allowSceneActivation = true;
		public bool isDone;
		/// <summary>
		/// Reads 0.9 from the moment the load is asked for until the host finishes it at the end of
		/// a frame, then 1. Unity's progress climbs from 0 while the scene loads.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0.9f; } }
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName = "";
		/// <summary>The data folder: the GAME_DATA_PATH environment variable, else "data" under the working directory.</summary>
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "data" : p);
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) { Host.pendingAsync = new AsyncOperation { level = index }; return Host.pendingAsync; }
		public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; Host.Print("[app] quit"); }
	}

	/// <summary>Kept in a file, "playerprefs.txt" in Application.persistentDataPath; Save writes it.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		internal static void Reload() { values = null; }
		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string[] l in System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '\t' }, 3)).Where(l => l.Length == 3))
						values[l[0]] = l[1] == "i" ? int.Parse(l[2]) : l[1] == "f" ? (object)float.Parse(l[2], CultureInfo.InvariantCulture) : l[2];
				return values;
			}
		}
		static T Get<T>(string key, T fallback) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		public static int GetInt(string key, int fallback = 0) { return Get(key, fallback); }
		public static float GetFloat(string key, float fallback = 0) { return Get(key, fallback); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void Save() {
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + (p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
		/// <summary>
		/// DrawLine and DrawRay draw nothing here; Unity draws the line in the Scene view for the
		/// given duration.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0) { }
	}

	public static class Screen {
		/// <summary>
		/// Plain fields holding a fixed 1280 by 720 that code may overwrite; Unity's Screen.width
		/// and height are read-only and give the window's size.
		/// </summary>
		public static int width = 1280, height = 720;
	}
	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyleState {
		public Color textColor = Color.black;
		public Texture2D background;
	}
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			fontSize = other.fontSize; alignment = other.alignment;
		}
	}

	/// <summary>Records what OnGUI draws; lower depth is drawn on top, so the record lists items back to front.</summary>
	public static class GUI {
		public static Color color = Color.white;
		public static int depth;
		static List<KeyValuePair<int, string>> items;
		static string click;
		/// <summary>Host: the next frame's GUI.Button with this text returns true, as a click on it.</summary>
		public static void Click(string buttonText) { click = buttonText; }
		internal static void Begin() { items = new List<KeyValuePair<int, string>>(); color = Color.white; }
		internal static List<string> End() { List<string> l = items.OrderByDescending(i => i.Key).Select(i => i.Value).ToList(); items = null; click = null; return l; }
		static void Add(string kind, Rect r, string what, GUIStyle style) {
			float alpha = color.a * (style != null ? style.normal.textColor.a : 1);
			string c = color.r == 1 && color.g == 1 && color.b == 1 ? "" : string.Format(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##})", color.r, color.g, color.b);
			if (style != null && style.normal.background != null) what += "\" background \"" + style.normal.background.name;
			string a = alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha={0:0.00}", alpha) : "";
			if (items != null) items.Add(new KeyValuePair<int, string>(depth, string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" at ({2:0},{3:0},{4:0},{5:0}){6}{7}", kind, what, r.x, r.y, r.width, r.height, c, a)));
		}
		public static void Box(Rect r, string text) { Add("Box", r, text, null); }
		public static void Box(Rect r, string text, GUIStyle style) { Add("Box", r, text, style); }
		public static void Box(Rect r, Texture image) { Add("Box", r, "texture " + (image ? image.name : "none"), null); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Add("Box", r, "texture " + (image ? image.name : "none"), style); }
		public static void Label(Rect r, string text) { Add("Label", r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Add("Label", r, text, style); }
		public static void DrawTexture(Rect r, Texture image) { Add("Texture", r, image ? image.name : "none", null); }
		/// <summary>
		/// The scale mode is ignored and only the rectangle and texture name are recorded, whereas
		/// Unity's ScaleMode decides how the texture fills the rectangle.
		/// </summary>
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static bool Button(Rect r, string text) { return Button(r, text, null); }
		public static bool Button(Rect r, string text, GUIStyle style) { Add("Button", r, text, style); return click == text; }
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public int samples, frequency, channels;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}
	public class AudioListener : Behaviour {
		public static float volume = 1;
		public static bool pause;
	}
	/// <summary>Plays nothing; a play is recorded in Host.Sounds and the source is playing for the clip's length.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, spatialBlend, minDistance = 1, maxDistance = 500;
		public bool mute, loop, playOnAwake;
		internal int startFrame = -1;
		bool paused;
		internal override void Woken() { if (playOnAwake && clip != null && startFrame < 0) Play(); }
		public bool isPlaying {
			get { return startFrame >= 0 && !paused && isActiveAndEnabled && clip != null && (loop || time < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)); }
		}
		/// <summary>
		/// Counts host frames since Play, so it ignores pitch and keeps growing past the clip's
		/// length on a loop: a looping 1 s clip reads 1.2 after 60 frames. Unity's AudioSource.time
		/// is the playback position, which wraps when looping.
		/// </summary>
		public float time { get { return startFrame < 0 ? 0 : (Host.frame - startFrame) * Host.FrameTime; } }
		internal static void Record(string who, AudioClip clip) {
			string s = who + ": " + (clip ? clip.name : "no clip");
			Host.Sounds.Add(s);
			Host.Print("[sound] " + s);
		}
		public void Play() { paused = false; if (clip == null || !isActiveAndEnabled) return; startFrame = Host.frame; Record(name, clip); }
		public void Stop() { startFrame = -1; paused = false; }
		public void Pause() { paused = true; }
		public void PlayOneShot(AudioClip c) { Record(name, c); }
		/// <summary>
		/// volumeScale is ignored, as no sound is mixed.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { Record(name, c); }
		/// <summary>
		/// Only records the play; Unity creates a temporary object with an AudioSource at the
		/// position and removes it when the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { Record("at " + position, c); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { Record("at " + position, c); }
	}
}
