/*
 * Tests the audio components. Each test builds a scene through Rig.Scene, whose callback attaches
 * a component and its named clips. It then advances simulated time with Host.Run or Host.Step and
 * reads AudioSource state, AudioListener.volume, static flags and Host.Sounds entries of the form
 * "Object: clip". Clip names identify what played, so each helper names its clips distinctly.
 * Static flags such as MusicControl.musicUp are set directly to drive the components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

public class SoundTests : World {
	/// <summary>
	/// Builds three clips named prefix1, prefix2 and prefix3, so a test can tell them apart and
	/// check that none repeats within a run of three.
	/// </summary>
	static List<AudioClip> Clips(string prefix) { return Enumerable.Range(1, 3).Select(i => Clip(prefix + i)).ToList(); }

	/// <summary>
	/// Puts MusicControl on the player's "Music" child. Its own clip, "inspector", is played at
	/// volume 0.5 when no ambience applies. The returned source is read after the scene's first
	/// frame.
	/// </summary>
	static AudioSource Music(string scene, int level) {
		MusicControl m = null;
		Rig.Scene(scene, level, () => {
			m = Rig.Player.transform.FindChild("Music").gameObject.AddComponent<MusicControl>();
			m.GetComponent<AudioSource>().clip = Clip("inspector", 600);
			m.GetComponent<AudioSource>().volume = 0.5f;
			m.horrorAmbience = Clip("horror", 600); m.hallwayAmbience = Clip("hallway", 600); m.level04Ambience = Clip("level04", 600);
			m.level06Ambience = Clip("level06", 600); m.level07Ambience = Clip("level07", 600); m.undergroundTunnelAmbience = Clip("tunnel", 600);
		});
		return m.GetComponent<AudioSource>();
	}

	[Fact]
	public void AmbienceTrackPerSceneAndLevelFadesAndListenerFallsOnDeath() {
		// Each entry is a scene, a level and the expected clip. Dungeon level 0 keeps the default
		// "inspector" clip. The assertion puts scene and level into both strings, so a failure
		// message names the case.
		var tracks = new[] { ("Main", 3, "hallway"), ("Main", 7, "hallway"), ("Dungeon", 2, "horror"), ("Dungeon", 5, "level04"),
			("Dungeon", 6, "level06"), ("Dungeon", 7, "level07"), ("End", 8, "tunnel"), ("Dungeon", 0, "inspector") };
		foreach (var (scene, level, track) in tracks) {
			AudioSource a = Music(scene, level);
			Assert.Equal(scene + level + " " + track, scene + level + " " + a.clip.name);
			Assert.True(a.isPlaying);
		}
		// The hotel floor brings the listener in per second, elsewhere per frame.
		Music("Main", 3);
		// The range around 0.01 after one second fits a rise of 0.01 a second.
		Host.Run(1);
		Assert.InRange(AudioListener.volume, 0.005f, 0.015f);
		AudioSource music = Music("Dungeon", 7);
		// The expected 0.8 is 0.5 + 0.003 × 100 frames, which is 50 frames a second over 2 s. The
		// listener has reached 1 by then.
		Host.Run(2);
		Assert.InRange(AudioListener.volume, 1, 1.02f);
		Assert.InRange(music.volume, 0.79f, 0.81f); // musicUp: 0.5 + 0.003 a frame
		MusicControl.musicUp = false; MusicControl.musicDown = true;
		// A second of musicDown takes 0.8 to 0.65: 50 frames at 0.003 each.
		Host.Run(1);
		Assert.InRange(music.volume, 0.64f, 0.66f);
		// A fall kills the player: the listener falls 0.01 a frame, to silence.
		Rig.Player.GetComponent<Health>().FallDamage(1000);
		// From 1, half a second at 0.01 a frame is 25 frames, which leaves 0.75. After 1.6 s more,
		// 105 frames in all, the volume reaches or passes 0.
		Host.Run(0.5f);
		Assert.InRange(AudioListener.volume, 0.74f, 0.78f);
		Host.Run(1.6f);
		Assert.True(AudioListener.volume <= 0);
	}

	[Fact]
	public void HeartbeatRisesRacesDecaysAndShocksOncePerFiveSeconds() {
		HeartRate heart = null;
		Rig.Scene("Dungeon", 2, () => {
			heart = Rig.Player.transform.FindChild("Heartbeat").gameObject.AddComponent<HeartRate>();
			heart.fastBreathingSound = Clip("breathing");
			Rig.Camera.GetComponent<AudioSource>().clip = Clip("tension", 600);
			Rig.Player.transform.FindChild("Music").gameObject.AddComponent<MusicControl>();
		});
		AudioSource beat = heart.GetComponent<AudioSource>(), tension = Rig.Camera.GetComponent<AudioSource>();
		Host.Run(3);
		Assert.InRange(beat.volume, 0.009f, 0.011f); // 0.005 a second
		Assert.Equal(1, beat.pitch);
		HeartRate.heartFast = true;
		Host.Step(3);
		Assert.Equal(2, beat.pitch, 2);
		Assert.Equal(1, heart.heartVol, 1);
		HeartRate.heartFast = false;
		Host.Run(10);
		Assert.Equal(1.5f, beat.pitch, 2); // 0.05 a second down
		Host.Run(11);
		Assert.Equal(1, beat.pitch);
		for (int i = 0; i < 2; i++) { HeartRate.heartShock = true; Host.Step(); }
		Assert.Equal(1.5f, heart.heartPitch, 2);
		Assert.False(HeartRate.heartShock);
		Assert.Single(Host.Sounds, s => s.EndsWith("breathing"));
		Host.Run(5);
		HeartRate.heartShock = true; Host.Step();
		Assert.Equal(2, Host.Sounds.Count(s => s.EndsWith("breathing")));
		// The tension track faded out; with the ambience down and a calm heart it comes back.
		Assert.False(tension.isPlaying);
		// The calm heart, followed by musicDown, restarts the camera's tension track and fades it
		// in from near 0.
		Host.Run(15);
		MusicControl.musicDown = true;
		Host.Run(2);
		Assert.True(tension.isPlaying);
		Assert.InRange(tension.volume, 0.005f, 0.015f);
	}

	[Fact]
	public void AlertFadesInWhileRaisedThenMutesAndStops() {
		AudioSource a = null;
		Rig.Scene("Dungeon", 2, () => { a = new GameObject("Alert", typeof(AudioSource)).GetComponent<AudioSource>(); a.clip = Clip("alert", 60); a.gameObject.AddComponent<AlertControl>(); });
		Assert.Equal(0, a.volume);
		AlertControl.alert = true;
		Host.Run(10);
		Assert.True(a.isPlaying && !a.mute);
		Assert.InRange(a.volume, 0.095f, 0.105f);
		AlertControl.alert = false;
		Host.Run(5);
		Assert.True(a.isPlaying);
		Host.Run(6);
		Assert.False(a.isPlaying);
		Assert.True(a.mute);
	}

	[Theory]
	[InlineData("Dungeon", 1, "r d")]
	[InlineData("Dungeon", 4, "r c d")]
	[InlineData("Dungeon", 6, "r b")]
	[InlineData("Main", 7, "r c b")]
	public void RandomSoundsCoughsDripsAndDustOnTheirLevelsWithoutRepeats(string scene, int level, string expected) {
		ParticleSystem drips = null, dust = null;
		Rig.Scene(scene, level, () => {
			var r = new GameObject("Random Sounds", typeof(AudioSource)).AddComponent<RandomSounds>();
			r.timerTrigger = 60; r.allSounds = Clips("r");
			new GameObject("Cough").AddComponent<Coughing>().allSounds = Clips("c");
			drips = new GameObject("Drips", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			drips.gameObject.AddComponent<BloodDrips>().allSounds = Clips("b");
			dust = new GameObject("Dust", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			dust.gameObject.AddComponent<Dust>().allSounds = Clips("d");
		});
		Host.Run(800);
		// Takes the clip name after ": " and keeps only two-character names such as "r2". This
		// drops the Main scene's "alarm" and any other long name.
		var played = Host.Sounds.Select(s => s.Split(": ")[1]).Where(s => s.Length == 2).ToList();
		Assert.Equal(expected, string.Join(" ", "rcbd".Where(k => played.Any(p => p[0] == k))));
		foreach (char k in expected.Where(char.IsLetter)) {
			var mine = played.Where(p => p[0] == k).ToList();
			Assert.True(mine.Count >= 3, k + " played " + mine.Count);
			// Each run of three consecutive plays in a group must hold all three clips, so no clip
			// repeats before the other two have played.
			for (int i = 0; i + 3 <= mine.Count; i += 3) Assert.Equal(3, mine.Skip(i).Take(3).Distinct().Count());
		}
		Assert.Equal(expected.Contains('b'), drips.isPlaying);
		Assert.Equal(expected.Contains('d'), dust.isPlaying);
	}

	[Theory]
	[InlineData("Dungeon", 1, "giant", 0.2f)]
	[InlineData("Dungeon", 3, "fast", 0.2f)]
	[InlineData("Dungeon", 4, "child", 0)]
	[InlineData("Dungeon", 5, "quake", 10.2f)]
	[InlineData("Main", 7, "quake", 10.2f)]
	[InlineData("End", 8, "train", 0)]
	[InlineData("Main", 2, null, 0)]
	public void FootstepsQuakesAndTrainsShakeTheCameraPerLevel(string scene, int level, string sound, float shake) {
		ParticleSystem dust = null;
		Rig.Scene(scene, level, () => {
			RoomShake rs = new GameObject("Room Shake", typeof(ParticleSystem)).AddComponent<RoomShake>();
			dust = rs.GetComponent<ParticleSystem>();
			rs.giantSteps = Clip("giant"); rs.fastSteps = Clip("fast"); rs.childSteps = new[] { Clip("child1"), Clip("child2") }; rs.earthquake = Clip("quake"); rs.train = Clip("train");
		});
		Shake sh = Rig.Camera.GetComponent<Shake>();
		Vector3 rest = Rig.Camera.localPosition;
		float most = 0, moved = 0, heard = -1;
		// Runs at most 380 s at 50 frames a second, or stops 25 s after the first sound at the
		// origin, where Room Shake sits.
		for (int i = 0; i < 50 * 380 && (heard < 0 || Time.time < heard + 25); i++) {
			Host.Step();
			if (heard < 0 && Host.Sounds.Any(s => s.StartsWith("at (0.0, 0.0, 0.0)"))) heard = Time.time;
			most = Mathf.Max(most, sh.shake);
			moved = Mathf.Max(moved, (Rig.Camera.localPosition - rest).magnitude);
			// Whenever the shake has moved the camera, the walk animation must be off.
			if (Rig.Camera.localPosition != rest) Assert.False(Rig.Camera.GetComponent<Animation>().enabled);
		}
		// "alarm" and "no clip" entries are skipped, and a trailing 1 or 2 is trimmed so that
		// child1 and child2 both count as "child".
		Assert.Equal(sound, Host.Sounds.Select(s => s.Split(": ")[1]).Where(s => s != "alarm" && s != "no clip").Select(s => s.TrimEnd('1', '2')).FirstOrDefault());
		Assert.Equal(shake, most, 2);
		Assert.Equal(sound != null, dust.isPlaying);
		Assert.InRange(moved, shake > 0 ? 0.01f : 0, 0.05f);
		Host.Step();
		Assert.Equal(rest, Rig.Camera.localPosition);
		Assert.True(Rig.Camera.GetComponent<Animation>().enabled);
	}

	[Fact]
	public void SteamBurstsNearThePlayerOneAtATimeAndFenceSteamOnItsTimer() {
		var pipes = new List<GameObject>();
		ParticleSystem fenceSteam = null;
		Rig.Scene("Dungeon", 2, () => {
			Rig.Player.GetComponent<FPSWalkerEnhanced>().walkSpeed = 1;
			new GameObject("Steam Timer").AddComponent<RandomSteamTimer>();
			foreach (float x in new[] { -0.5f, 0.5f }) {
				GameObject s = new GameObject("Pipe" + x, typeof(MeshRenderer), typeof(AudioSource));
				s.GetComponent<AudioSource>().clip = Clip("hiss", 3);
				Child(s, "Steam", typeof(ParticleSystem));
				// A mask of 1 covers only layer 0.
				s.AddComponent<Steam>().myLayerMask = 1;
				s.transform.position = new Vector3(x, 1.9f, 2);
				pipes.Add(s);
			}
			GameObject fence = new GameObject("Fence", typeof(AudioSource));
			fence.GetComponent<AudioSource>().clip = Clip("fence hiss", 3);
			fenceSteam = Child(fence, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			fenceSteam.loop = false;
			GameObject trigger = Child(fence, "Trigger", typeof(MeshRenderer));
			trigger.AddComponent<BoxCollider>().isTrigger = true; trigger.GetComponent<BoxCollider>().size = new Vector3(3, 3, 3);
			trigger.AddComponent<FenceSteam>();
			fence.transform.position = new Vector3(0, 1, 1.5f);
		});
		Interactions use = Rig.Player.GetComponent<Interactions>();
		Assert.True(use.onFenceSteam);
		float first = use.fenceSteamTimer, burst = -1, cleared = -1;
		var fences = new List<float>();
		while (cleared < 0 && Time.time < 600) {
			float timer = use.fenceSteamTimer;
			bool up = RandomSteamTimer.RandomSteamBool;
			Host.Step();
			if (use.fenceSteamTimer > timer + 1) { fences.Add(Time.time); Assert.InRange(use.fenceSteamTimer, 180, 240); }
			if (!up && RandomSteamTimer.RandomSteamBool && burst < 0) burst = Time.time;
			if (up && !RandomSteamTimer.RandomSteamBool) cleared = Time.time;
		}
		Assert.InRange(fences[0], first, first + 0.1f);
		Assert.True(fences.Count >= 2);
		Assert.Equal(fences.Count, Host.Sounds.Count(s => s == "Fence: fence hiss"));
		Assert.InRange(burst, 120, 200);
		Assert.InRange(cleared - burst, 359.9f, 360.1f);
		// While the shared flag was up, no other pipe burst.
		Assert.Single(Host.Sounds, s => s.EndsWith(": hiss"));
		Assert.Single(pipes, p => p.transform.FindChild("Steam").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(HeartRate.heartShock);
	}
}
