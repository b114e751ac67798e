// The start: does Unity's part for the game's opening. It gives the build's scene list, builds the
// Intro scene, runs frames and prints what the screen shows whenever that changes, follows the load
// of scene 0 to the Title scene, runs the scripts there, prints what they loaded, and ends.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

static class Program {
	static int Main() {
		Host.Reset();
		Host.Scene("Intro", () => {
			GameObject intro = new GameObject("Intro Scene");
			IntroScene scene = intro.AddComponent<IntroScene>();
			scene.logoStyle.normal.background = new Texture2D(600, 600) { name = "logo" };
			new GameObject("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		});
		Host.Scene("Title", () => {
			GameObject manager = new GameObject("Game Control");
			manager.AddComponent<GameControl>();
			manager.AddComponent<GameStats>();
			manager.AddComponent<VersionNumber>();
			manager.AddComponent<SteamScript>();
			new GameObject("Analytics").AddComponent<UnityAnalyticsIntegration>();
			new GameObject("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		});

		Console.WriteLine("[start] data folder: " + Application.persistentDataPath);
		Host.Load(5);
		string shown = null;
		while (Time.time < 20) {
			Host.Step();
			if (Application.loadedLevelName != "Intro") break;
			string now = Regex.Replace(string.Join("\n", Host.Drawn), " alpha=[0-9.]+", "");
			if (now == shown) continue;
			shown = now;
			Console.WriteLine(string.Format("[{0,5:0.00} s] screen:", Time.time) + (Host.Drawn.Count == 0 ? " (nothing)" : ""));
			foreach (string line in Host.Drawn) Console.WriteLine("    " + line);
		}
		Host.Step(5);
		Console.WriteLine(string.Format("[{0,5:0.00} s] title scripts loaded:", Time.time));
		Console.WriteLine("    hellmode unlocked: " + GameObject.Find("Game Control").GetComponent<GameControl>().hellmodeUnlocked
			+ ", skulls total " + PlayerPrefs.GetInt("totalSkulls") + ", highest " + PlayerPrefs.GetInt("highestSkulls"));
		Console.WriteLine("    version " + PlayerPrefs.GetFloat("Version") + ", deaths " + PlayerPrefs.GetInt("totalDeaths") + ", play time " + PlayerPrefs.GetFloat("totalTime") + " s");
		return Application.loadedLevelName == "Title" ? 0 : 1;
	}
}
