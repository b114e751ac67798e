/*
 * Tests the records the game keeps. GameControl writes a 9-byte save file on scene 8 and on a
 * level 9 death, and reads it back on scene 0. GameStats keeps counters and times in PlayerPrefs
 * and reads them again on Awake. Sprint and play time are added during a run. The end-game
 * analytics event is checked, along with the version pref and the user name log line. Each test
 * sets PlayerPrefs or static fields, loads scenes registered with Host.Scene, and reads the
 * results after a step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2 and 3: the save file, lifetime stats, the end-game analytics event, version and Steam name.</summary>
public class RecordsTests : World {
	string SaveFile { get { return Path.Combine(dataPath, "gamedata.dat"); } }
	static GameControl Control { get { return GameObject.Find("Game Control").GetComponent<GameControl>(); } }

	[Fact]
	public void ThankYouSavesTitleLoadsAndTheHellmodeDeathSavesOnce() {
		Host.Scene("ThankYou", () => new GameObject("Game Control", typeof(GameControl)));
		Host.Scene("Title", () => new GameObject("Game Control", typeof(GameControl)));
		PlayerPrefs.SetInt("totalSkulls", 10); PlayerPrefs.SetInt("highestSkulls", 5); Inventory.skulls = 7;
		Host.Load(8); Host.Step();
		// Loading scene 8 wrote the file.
		Assert.Equal(9, new FileInfo(SaveFile).Length);
		PlayerPrefs.SetInt("totalSkulls", 0); PlayerPrefs.SetInt("highestSkulls", 0);
		Host.Load(0); Host.Step();
		// Both prefs were zeroed first, so these values come from the file: 10 + 7 = 17 for the
		// total, and the larger of 5 and 7 for the highest.
		Assert.Equal(new[] { 17, 7 }, new[] { PlayerPrefs.GetInt("totalSkulls"), PlayerPrefs.GetInt("highestSkulls") });
		Assert.True(Control.hellmodeUnlocked);
		// Fewer skulls than the record: the total grows, the highest is kept.
		Inventory.skulls = 3;
		Host.Load(8); Host.Step(); Host.Load(0); Host.Step();
		// 17 + 3 = 20; 3 is below the record, so the highest stays 7.
		Assert.Equal(new[] { 20, 7 }, new[] { PlayerPrefs.GetInt("totalSkulls"), PlayerPrefs.GetInt("highestSkulls") });

		// The title's delete button: file gone, prefs zeroed; with no file it leaves the prefs.
		Control.Delete();
		Assert.False(File.Exists(SaveFile));
		PlayerPrefs.SetInt("totalSkulls", 4);
		Control.Delete();
		Assert.Equal(4, PlayerPrefs.GetInt("totalSkulls"));

		// Hellmode (Dungeon, level 9): nothing saved while alive; the death saves once.
		Inventory.skulls = 2;
		Rig.Scene("Dungeon", 9, () => new GameObject("Game Control", typeof(GameControl)));
		Host.Run(1);
		Assert.False(File.Exists(SaveFile));
		// Going from 100 to 200 damage kills at once; the single Step lets the save happen.
		Rig.Player.GetComponent<Health>().Attack(200);
		Host.Step();
		Assert.Equal(9, new FileInfo(SaveFile).Length);
		File.Delete(SaveFile);
		Host.Run(1);
		// The death writes only once; the file is not made again a second later.
		Assert.False(File.Exists(SaveFile));

		// A file shorter than the layout: the read throws, the prefs and the lock stay as they were.
		File.WriteAllBytes(SaveFile, new byte[] { 9, 0, 0, 0, 9 });
		Host.Load(0); Host.Step();
		Assert.Contains(Host.Log, l => l.StartsWith("System.IO.EndOfStreamException"));
		Assert.Equal(4, PlayerPrefs.GetInt("totalSkulls"));
		// After the failed read, the new Control leaves hellmodeUnlocked false.
		Assert.False(Control.hellmodeUnlocked);
	}

	[Fact]
	public void CountersPersistAcrossAwakeWithTheLimboAndContinueRules() {
		Action stats = () => new GameObject("Game Control", typeof(GameStats));
		foreach (string s in new[] { "Title", "Continue", "Limbo" }) Host.Scene(s, stats);
		Host.Load(0); Host.Step();
		Assert.Equal(float.PositiveInfinity, PlayerPrefs.GetFloat("quickestDungeonTime"));
		GameStats.TotalDeaths(); GameStats.TotalJump(); GameStats.TotalContinues();
		Host.Load(7); Host.Step();
		GameStats.TotalDeaths(); GameStats.TotalContinues();
		Host.Load(6); Host.Step();
		// Each of the three scenes calls TotalDeaths and TotalContinues once, but the asserts at
		// 741 expect 2 deaths and 1 continue.
		GameStats.TotalDeaths(); GameStats.TotalContinues();

		// Read back from the prefs file by a new Awake.
		GameStats.totalDeaths = GameStats.totalJump = GameStats.totalContinues = 99;
		Host.Reset(); Host.Scene("Title", stats); Host.Load(0); Host.Step();
		Assert.Equal(new[] { 2, 1, 1 }, new[] { GameStats.totalDeaths, GameStats.totalJump, GameStats.totalContinues });
		Assert.Equal(float.PositiveInfinity, PlayerPrefs.GetFloat("quickestDeathTime"));

		PlayerPrefs.SetFloat("quickestDungeonTime", 60); PlayerPrefs.SetFloat("quickestDeathTime", 30);
		Host.Load(0); Host.Step();
		GameStats.ResetStats();
		Host.Load(0); Host.Step();
		Assert.Equal(new[] { 0, 0, 0 }, new[] { GameStats.totalDeaths, GameStats.totalJump, GameStats.totalContinues });
		// After ResetStats the quickest times go back to infinity, both in the prefs and in the
		// static fields.
		Assert.Equal(float.PositiveInfinity, PlayerPrefs.GetFloat("quickestDungeonTime"));
		Assert.Equal(new[] { float.PositiveInfinity, float.PositiveInfinity }, new[] { GameStats.quickestDungeonTime, GameStats.quickestDeathTime });
	}

	[Fact]
	public void DungeonRunAddsSprintSecondsAndPlayTime() {
		PlayerPrefs.SetFloat("totalTime", 100); PlayerPrefs.SetFloat("totalSprintTime", 10);
		Rig.Scene("Dungeon", 3, () => { Rig.Manager.AddComponent<GameStats>(); Rig.Floor(new Vector3(0, 0, 100), 100); });
		Input.Hold("Run"); Input.SetAxis("Vertical", 1);
		Host.Run(5);
		// 5 s of sprint add 5 to both totals; 2 s of walking add only play time.
		Assert.Equal(15, PlayerPrefs.GetFloat("totalSprintTime"));
		Assert.Equal(105, PlayerPrefs.GetFloat("totalTime"));
		Input.Release("Run");
		Host.Run(2);
		Assert.Equal(15, PlayerPrefs.GetFloat("totalSprintTime"));
		Assert.Equal(107, PlayerPrefs.GetFloat("totalTime"));
	}

	[Fact]
	public void TitleSendsTheEndGameEventFromOneSurvivingInstance() {
		UnityAnalyticsIntegration.instance = null;
		Host.Scene("Title", () => {
			new GameObject("Game Control", typeof(GameControl), typeof(GameStats), typeof(VersionNumber), typeof(SteamScript));
			new GameObject("Analytics", typeof(UnityAnalyticsIntegration));
		});
		string[] keys = { "Level", "highestSkulls", "totalSkulls", "totalDeaths", "totalContinues", "totalNewspaper", "totalFilm" };
		// The keys get 1 to 7 in order, which the event fields below repeat.
		for (int i = 0; i < keys.Length; i++) PlayerPrefs.SetInt(keys[i], i + 1);
		PlayerPrefs.SetFloat("totalTime", 3725); PlayerPrefs.SetFloat("longestDungeonTime", 300); PlayerPrefs.SetFloat("quickestDungeonTime", 60);
		Host.Load(0); Host.Step();
		Host.Load(0); Host.Step();
		// Two Title loads still leave a single analytics instance, and the start line is logged
		// once.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UnityAnalyticsIntegration>());
		Assert.Single(Host.Log, "Analytics started: YOUR_ANALYTICS_PROJECT_ID");
		GameObject.Find("Analytics").GetComponent<UnityAnalyticsIntegration>().SendAnalytics();
		// highestSkulls and totalSkulls are sent as highestHellmodeSkulls = 2 and
		// totalHellmodeSkulls = 3.
		Assert.Equal("Analytics event EndGameStats: totalTime=3725, Level=1, highestHellmodeSkulls=2, totalHellmodeSkulls=3, longestDungeonTime=300, "
			+ "quickestDungeonTime=60, totalDeaths=4, totalContinues=5, totalNewspaper=6, totalFilm=7", Host.Log.Last());
		Assert.Equal(1f, PlayerPrefs.GetFloat("Version"));
		Assert.Contains(Environment.UserName, Host.Log);
	}
}
