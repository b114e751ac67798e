/*
 * Tests the player's controls and fate. It covers walking, running, stamina and jumping with mouse
 * look, then hits and regeneration, then which scene a death leads to. It also covers queued text
 * lines, scares and fades, and the pause menu. Tap holds a button for one frame and releases it
 * for another. Shows and Line read Host.Drawn, so asserts see only what the last frame drew. Many
 * checks read static counters and PlayerPrefs, which these tests zero or set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : World {
	static AudioClip Clip(string name) { return AudioClip.Create(name, 500, 1, 1000, false); }
	static void Tap(string button) { Input.Hold(button); Host.Step(); Input.Release(button); Host.Step(); }
	static bool Shows(string text) { return Host.Drawn.Any(d => d.Contains(text)); }
	/// <summary>
	/// Returns the text between 'Label "' and '" at'; for example, 'Label "Hi" at (0,0)' gives
	/// "Hi".
	/// </summary>
	static string Line() { string l = Host.Drawn.FirstOrDefault(d => d.StartsWith("Label \"")); return l == null ? null : l.Substring(7, l.IndexOf("\" at") - 7); }

	[Fact]
	public void WalksRunsTiresJumpsAndLooks() {
		GameStats.totalJump = GameStats.totalBreath = 0;
		PlayerPrefs.SetInt("tutorial3", 0);
		Rig.Scene("Dungeon", 1, () => {
			Rig.Floor(Vector3.zero, 2000);
			FPSWalkerEnhanced walker = Rig.Player.GetComponent<FPSWalkerEnhanced>();
			walker.footstepsStone = Clip("stone"); walker.footstepsMetal = Clip("metal"); walker.jump = Clip("jump");
		});
		GameObject p = Rig.Player;
		FPSWalkerEnhanced w = p.GetComponent<FPSWalkerEnhanced>();
		AudioSource steps = p.GetComponent<AudioSource>();
		Host.Run(0.5f);
		float floorY = p.transform.position.y;

		Input.SetAxis("Vertical", 1);
		Host.Run(2);
		// Walking covers about 1 unit per second: 2 s gives z 2.
		Assert.Equal(2, p.transform.position.z, 1);
		Assert.True(steps.isPlaying);
		Assert.Equal("stone", steps.clip.name);
		Assert.Equal(1.2f, steps.pitch);
		Input.Hold("Run");
		Host.Run(2);
		// Running at speed 11 for 2 s adds 22, giving z 24.
		Assert.Equal(24, p.transform.position.z, 1);
		Assert.Equal(11, w.speed);
		Assert.Equal(2f, steps.pitch);
		// Wading with Run held walks, and so do the footsteps.
		w.inWater = true;
		Host.Step();
		Assert.Equal(1, w.speed);
		Assert.Equal(1.2f, steps.pitch);
		w.inWater = false;

		// 84 stamina left after 2 s of running, 0.1 s of wading: 10.5 s more at 8/s exhausts.
		float t = Time.time;
		Assert.True(Host.RunUntil(() => GameStats.totalBreath == 1, 12));
		// At 8 stamina per second, the 84 left runs out in 10.5 s.
		Assert.InRange(Time.time - t, 10.4f, 10.7f);
		Host.Step();
		Assert.True(Shows("Don't forget to save your stamina"));
		Assert.True(w.speed < 0.1f);
		Tap("Jump");
		// A jump while exhausted is not counted.
		Assert.Equal(0, GameStats.totalJump);
		// Back to full at 5/s, then tired again: counted, but not told twice.
		t = Time.time;
		Assert.True(Host.RunUntil(() => w.speed == 11, 21));
		// Refilling at 5 per second from 0 to 100 takes 20 s.
		Assert.InRange(Time.time - t, 19.8f, 20.2f);
		// Tired again within 13 s: 100 at 8 per second is 12.5 s.
		Assert.True(Host.RunUntil(() => GameStats.totalBreath == 2, 13));
		Host.Step();
		Assert.False(Shows("Don't forget"));
		// Over 20 s since the last jump: still no jump while tired.
		Tap("Jump");
		Assert.Equal(0, GameStats.totalJump);
		// The first exhaustion set this pref to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial3"));

		Input.Release("Run"); Input.SetAxis("Vertical", 0);
		// 20 s of rest before the jump that is expected to count.
		Host.Run(20);
		Tap("Jump");
		float top = 0;
		// Samples 60 frames for the peak. The jump must rise 1.4 to 1.8 above the floor and land
		// back on it.
		for (int i = 0; i < 60; i++) { Host.Step(); top = Math.Max(top, p.transform.position.y); }
		Assert.InRange(top - floorY, 1.4f, 1.8f);
		Assert.Equal(floorY, p.transform.position.y, 1);
		Assert.Equal(1, GameStats.totalJump);
		Assert.Contains(Host.Sounds, s => s.EndsWith(": jump"));

		p.GetComponent<Interactions>().onElevator = true;
		Host.Step();
		// On the elevator the footsteps switch to the metal clip.
		Assert.Equal("metal", steps.clip.name);

		// Two frames of mouse: 15 degrees of yaw each on the player; the pitch stops at 60 up.
		Input.SetAxis("Mouse X", 1); Input.SetAxis("Mouse Y", 10);
		Host.Step(2);
		Assert.Equal(30, p.transform.eulerAngles.y, 1);
		// 300 degrees is 60 up, the pitch limit. The camera's own yaw stays 0 because yaw turns
		// the player body.
		Assert.Equal(300, Rig.Camera.localEulerAngles.x, 1);
		Assert.Equal(0, Rig.Camera.localEulerAngles.y, 1);
		// The look locks and hides the cursor; one set not to lock it frees it.
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		// A second look component with lockCursor set to false unlocks and shows the cursor.
		new GameObject("Look").AddComponent<SmoothMouseLook>().lockCursor = false;
		Host.Step();
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void HitsAreHeldOffForASecondAndHealthGrowsBackAfterTen() {
		Rig.Scene("Dungeon", 1, () => {
			Health health = Rig.Player.GetComponent<Health>();
			health.painSounds = new[] { Clip("pain") };
			health.blood = new Texture2D(1, 1) { name = "blood" };
		});
		Health h = Rig.Player.GetComponent<Health>();
		h.Attack(30);
		Host.Step();
		Assert.Equal(70, h.health);
		// The hit draws a red CameraFade2 overlay and a blood texture at alpha 0.30.
		Assert.Contains(Host.Drawn, d => d.StartsWith("Texture \"CameraFade2\"") && d.Contains("color=(1,0,0)"));
		Assert.Contains(Host.Drawn, d => d.StartsWith("Texture \"blood\"") && d.EndsWith("alpha=0.30"));
		Assert.True(Rig.Camera.GetComponent<Shake>().shake > 0);
		Assert.EndsWith(": pain", Host.Sounds.Last());
		Host.Run(0.9f);
		h.Attack(30);
		// 0.9 s after a hit, a new hit is ignored; at 1.1 s it lands and takes health to 40.
		Assert.Equal(70, h.health);
		Host.Run(0.2f);
		h.Attack(30);
		Assert.Equal(40, h.health);
		Host.Run(9.9f);
		Assert.Equal(40, h.health);
		Host.Run(1.5f);
		// Nothing regrows for 9.9 s after the last hit, but by 11.4 s health is full again.
		Assert.Equal(100, h.health);
		Assert.False(h.dead);
	}

	/// <summary>
	/// The columns are the scene, the level, a Health method name (or "timer"), the Random seed
	/// used for routing, and the expected next level index.
	/// </summary>
	[Theory]
	[InlineData("Dungeon", 2, "Attack", 1, 6)]
	[InlineData("Main", 7, "FallDamage", 1, 6)]
	[InlineData("Continue", 3, "BladeKill", 1, 1)]
	[InlineData("Continue", 3, "PendulumKill", 2, 0)]
	[InlineData("Limbo", 3, "FanKill", 1, 4)]
	[InlineData("Dungeon", 100, "Attack", 1, 0)]
	[InlineData("Dungeon", 9, "Attack", 1, 0)]
	[InlineData("Dungeon", 2, "timer", 1, 1)]
	[InlineData("Main", 3, "Attack", 1, 1)]
	public void DeathLeadsToTheNextScene(string scene, int level, string kind, int seed, int next) {
		GameStats.totalDeaths = GameStats.totalContinues = 0;
		Rig.Scene(scene, level, () => {
			Health health = Rig.Player.GetComponent<Health>();
			health.deathSound = Clip("death"); health.deathFallSound = Clip("fall");
			health.deathBladeSound = Clip("blade"); health.deathPendulumSound = Clip("pendulum");
			new GameObject("Music Control", typeof(AudioSource), typeof(MusicControl));
			if (scene == "Limbo") new GameObject("Alarm", typeof(AudioSource));
		});
		Health h = Rig.Player.GetComponent<Health>();
		Host.Run(1);
		Inventory.candles = 3;
		PlayerPrefs.SetFloat("quickestDeathTime", 1000);
		PlayerPrefs.SetFloat("longestHellmodeTime", 0);
		h.timerDeath = kind == "timer";
		// Reflection calls the method named by kind with 100. The "timer" row calls Attack with
		// timerDeath set instead.
		typeof(Health).GetMethod(kind == "timer" ? "Attack" : kind).Invoke(h, new object[] { 100 });
		float died = Time.timeSinceLevelLoad;
		h.Attack(100);
		Host.Step();
		Assert.True(h.dead);
		Assert.False(Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.False(Rig.Camera.GetComponent<SmoothMouseLook>().enabled);
		Assert.Equal(0, Inventory.candles);
		// A death in Limbo is not counted.
		Assert.Equal(scene == "Limbo" ? 0 : 1, GameStats.totalDeaths);
		string sound = kind == "BladeKill" ? "blade" : kind == "PendulumKill" ? "pendulum" : kind == "FallDamage" || kind == "FanKill" ? "fall" : "death";
		Assert.Contains(Host.Sounds, s => s.EndsWith(": " + sound));
		// The quickest death time is only recorded outside Continue, Limbo and level 9. It starts
		// at 1000, so any real time replaces it.
		bool quick = scene != "Continue" && scene != "Limbo" && level != 9;
		Assert.Equal(quick ? died : 1000, PlayerPrefs.GetFloat("quickestDeathTime"), 2);
		Assert.Equal(level == 9 ? died : 0, PlayerPrefs.GetFloat("longestHellmodeTime"), 2);

		// The seed is set before routing, so random choices are fixed: Continue at level 3 goes to
		// 1 with seed 1 and to 0 with seed 2.
		UnityEngine.Random.seed = seed;
		// Waits until the log holds two scene-load lines.
		Assert.True(Host.RunUntil(() => Host.Log.Count(l => l.StartsWith("[scene] loaded")) == 2, 20));
		Assert.Equal(next, Application.loadedLevel);
		// The Continue Level pref is 1 only when routed to scene 6.
		Assert.Equal(next == 6 ? 1 : 0, PlayerPrefs.GetInt("Continue Level"));
		Assert.Equal(scene == "Continue" && next == 1 ? 1 : 0, GameStats.totalContinues);
		Assert.Equal(scene == "Continue" && next == 0 ? 1 : 0, PlayerPrefs.GetInt("EndGameStats"));
		Assert.False(h.timerDeath);
	}

	[Fact]
	public void LinesQueuedTogetherShowInTurnScaresHideThemFadesCallBackOnce() {
		Rig.Scene("Dungeon", 1, () => {
			new GameObject("Map Camera", typeof(Camera), typeof(Animation), typeof(MapCam));
			new GameObject("Map Edge", typeof(MeshRenderer));
			GameObject painting = Rig.InFront(new GameObject("Painting04", typeof(Query)));
			painting.transform.parent = new GameObject("Wall").transform;
			painting.GetComponent<Query>().queryText = new[] { "A strange painting" };
			GameObject hall = new GameObject("HellsHallway");
			new GameObject("Spotlight", typeof(Light)).transform.parent = hall.transform;
			RandomScare scare = new GameObject("Scares", typeof(RandomScare)).GetComponent<RandomScare>();
			scare.randomScareSound = scare.whispers = new[] { Clip("whisper") };
		});
		// Interactions (the painting looked at) and MapCam (the map asked for on the elevator) in one frame.
		Rig.Player.GetComponent<Interactions>().onElevator = true;
		// Both buttons in one frame queue the painting line and the elevator map line together.
		Input.Hold("Fire1"); Input.Hold("Map");
		Host.Step();
		Input.Release("Fire1"); Input.Release("Map");
		var shown = new List<KeyValuePair<float, string>>();
		Host.RunUntil(() => {
			string l = Line();
			if (l != null && (shown.Count == 0 || shown.Last().Value != l)) shown.Add(new KeyValuePair<float, string>(Time.time, l));
			return false;
		}, 17);
		Assert.Equal(new[] { "A strange painting", "Wait until you get off the elevator..." }, shown.Select(s => s.Value));
		// The second line appears 8 s after the first, and nothing is left by 17 s.
		Assert.Equal(8, shown[1].Key - shown[0].Key, 1);
		Assert.Null(Line());

		// Level 1's scare with seed 1 is Whispers: 5 s dark, lines hidden.
		Rig.Player.GetComponent<Interactions>().onElevator = false;
		Rig.Manager.GetComponent<QueryDisplay>().foundNotes.Add("thought");
		Rig.Manager.GetComponent<TextDisplay>().foundNotes.Add("OBJECTIVE");
		Host.Run(1);
		Assert.True(Shows("thought") && Shows("OBJECTIVE"));
		UnityEngine.Random.seed = 1;
		// A 0.01 s timer makes the scare fire during the next second.
		GameObject.Find("Scares").GetComponent<RandomScare>().randomScareTimer = 0.01f;
		Host.Run(1);
		Assert.True(RandomScare.randomScareInProgress);
		// While a scare runs, the note lines are hidden; they come back when it ends 5 s later.
		Assert.Null(Line());
		Host.Run(5);
		Assert.False(RandomScare.randomScareInProgress);
		Assert.True(Shows("thought") && Shows("OBJECTIVE"));

		// A death's black fade (2 s wait, 5 s long) lowers the music once, at its end.
		MusicControl.volDown = false;
		Rig.Player.GetComponent<Health>().Attack(100);
		// 2 s wait plus 5 s fade is 7 s, so the volume is not yet down at 6.9 s but is at 7.1 s.
		Host.Run(6.9f);
		Assert.False(MusicControl.volDown);
		Host.Run(0.2f);
		Assert.True(MusicControl.volDown);
		MusicControl.volDown = false;
		Host.Run(2);
		// It is not lowered again after being reset.
		Assert.False(MusicControl.volDown);
	}

	[Fact]
	public void EscapePausesAndHidesTheOverlaysQuitQuits() {
		Rig.Scene("Dungeon", 4, () => {
			new GameObject("Map Camera", typeof(Camera), typeof(Animation), typeof(MapCam));
			new GameObject("Map Edge", typeof(MeshRenderer));
			new GameObject("Timer", typeof(Timer)).GetComponent<Timer>().startTimer = true;
			Rig.Player.GetComponent<Interactions>().crosshair3 = new Texture2D(1, 1) { name = "crosshair" };
		});
		Inventory.artifact = 1;
		Host.Step();
		// Inventory.artifact = 1 and the running Timer make all four overlays draw.
		string[] overlays = { "Button \"FILM FOUND", "Button \"Press M for Map", "Button \"Time Left", "Texture \"crosshair" };
		Func<int> showing = () => overlays.Count(o => Host.Drawn.Any(d => d.StartsWith(o)));
		Assert.Equal(4, showing());

		Tap("escape");
		Assert.Equal(0, showing());
		Assert.True(Shows("Quit the game?"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Cursor.visible);
		float t = Time.time;
		Vector3 at = Rig.Player.transform.position;
		Input.SetAxis("Vertical", 1);
		Host.Run(1);
		// With timeScale 0, a second of frames moves neither the clock nor the player.
		Assert.Equal(t, Time.time);
		Assert.Equal(at, Rig.Player.transform.position);
		Input.SetAxis("Vertical", 0);

		Tap("escape");
		Assert.Equal(4, showing());
		Assert.False(Shows("Quit the game?"));
		Assert.Equal(1, Time.timeScale);
		// Unpausing restores the overlays and the time scale and locks the cursor again.
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

		Tap("escape");
		PlayerPrefs.SetInt("totalDeaths", 7);
		PlayerPrefs.Save();
		GameStats.ResetStats();
		GUI.Click("Quit");
		Host.Step();
		Assert.True(Host.QuitRequested);
		Host.Reset();
		// The reset stats were saved, so after Host.Reset the stored total reads 0.
		Assert.Equal(0, PlayerPrefs.GetInt("totalDeaths"));
	}

	[Fact]
	public void ALoadWhileThePauseMenuIsOpenLeavesTheNextSceneRunning() {
		Rig.Scene("Dungeon", 2, () => new GameObject("Music Control", typeof(AudioSource), typeof(MusicControl)));
		Host.Run(1);
		Rig.Player.GetComponent<Health>().Attack(100);
		Assert.True(Host.RunUntil(() => MusicControl.volDown, 20));
		Tap("escape");
		Assert.Equal(0, Time.timeScale);
		// The pause opened after the death does not stop scene 6 from loading, and the load puts
		// timeScale back to 1.
		Assert.True(Host.RunUntil(() => Application.loadedLevel == 6, 20));
		Assert.Equal(1, Time.timeScale);
	}
}
