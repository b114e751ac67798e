/*
 * Tests RandomScare by building a Dungeon scene that holds the objects the scare looks up by name.
 * Each test forces the scare by zeroing its timer and seeding UnityEngine.Random so that a chosen
 * roll comes up on the next frame. The checks read static flags such as
 * RandomScare.randomScareInProgress, and the strings that Host records for what was drawn and
 * played. Scene must run first, because the seed that Fire sets only holds for the frame that Fire
 * then steps.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScareTests : World {
	/// <summary>The Dungeon with what RandomScare's blackout and teleport look up: the arrows, HellsHallway far off (its floor lower) with its exit.</summary>
	static RandomScare Scene(int level) {
		RandomScare scare = null;
		// The scare is assigned inside the build callback, so it is already set when Dungeon
		// returns.
		MonsterTests.Dungeon(level, () => {
			MonsterTests.Child(new GameObject("Arrow"), "Part");
			GameObject hall = new GameObject("HellsHallway");
			hall.transform.position = new Vector3(200, 0, 0);
			// The floor is 1 m lower, under x 200, so that a player teleported to the hallway
			// lands on it rather than falling.
			Rig.Floor(new Vector3(200, -1, 0), 20);
			MonsterTests.Child(hall, "Spotlight", typeof(Light));
			MonsterTests.Child(hall, "Beachball Bouncing", typeof(Animation)).GetComponent<Animation>().AddClip("beachball-bounce", 2);
			// Exit is a trigger 3 m ahead of the hall at floor height, so a player walking forward
			// after the teleport runs into it.
			GameObject exit = MonsterTests.Child(hall, "Exit", typeof(TeleportBack));
			exit.transform.localPosition = new Vector3(0, -0.5f, 3);
			exit.AddComponent<BoxCollider>().isTrigger = true;
			new GameObject("HellsHallway Sound", typeof(AudioSource));
			new GameObject("HellsHallway Singing", typeof(AudioSource));
			scare = new GameObject("Random Scare").AddComponent<RandomScare>();
			scare.randomScareSound = MonsterTests.Clips("sting"); scare.teleportGiggle = MonsterTests.Clips("giggle");
		});
		return scare;
	}

	/// <summary>
	/// Tries seeds 0, 1, 2 and upward until the first Next(0, max) of System.Random equals roll. It
	/// loops forever if roll is outside 0..max-1.
	/// </summary>
	static int SeedFor(int roll, int max) { int s = 0; while (new System.Random(s).Next(0, max) != roll) s++; return s; }
	static bool Shown(string line) { return Host.Drawn.Any(d => d.StartsWith("Label \"" + line)); }
	/// <summary>
	/// Only the rectangle is matched, so this detects any draw at the crosshair's spot, whatever
	/// texture it uses.
	/// </summary>
	static bool Crosshair { get { return Host.Drawn.Any(d => d.Contains("at (622,342,37,37)")); } }
	/// <summary>Lets the scare fire on the next frame with the given roll of Random.Range(0, max).</summary>
	static void Fire(RandomScare scare, int roll, int max) { scare.randomScareTimer = 0; UnityEngine.Random.seed = SeedFor(roll, max); Host.Step(); }

	[Fact]
	public void ScareComesAfterItsTimeOnlyWhileNothingElseRunsHidesTheLinesAndPutsThemBackOnce() {
		RandomScare scare = Scene(1);
		Assert.InRange(scare.randomScareTimer, 240, 360);
		GameObject mary = new GameObject("Mary");
		scare.randomScareTimer = 1;
		Host.Run(2);
		Assert.Equal(1, scare.randomScareTimer);
		mary.SetActive(false);
		Host.Run(0.5f);
		Assert.InRange(scare.randomScareTimer, 0.4f, 0.6f);
		scare.randomScareTimer = 9;
		Rig.Manager.GetComponent<QueryDisplay>().foundNotes.Add("Where am I?");
		Host.Run(1);
		Assert.True(Shown("Where am I?") && Crosshair);
		Fire(scare, 0, 5);
		Host.Run(0.2f);
		Assert.True(RandomScare.randomScareInProgress);
		Assert.False(Shown("Where am I?") || Crosshair);
		Assert.Equal(0.02f, Camera.main.farClipPlane);
		Assert.False(Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.True(Rig.Player.transform.Find("Music").GetComponent<AudioSource>().mute);
		Host.Run(5);
		Assert.False(RandomScare.randomScareInProgress);
		Assert.True(Shown("Where am I?") && Crosshair);
		Assert.Equal(1000, Camera.main.farClipPlane);
		Assert.True(Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled);
		Assert.False(Rig.Player.transform.Find("Music").GetComponent<AudioSource>().mute);
		Fire(scare, 0, 5);
		Host.Run(1);
		Assert.False(RandomScare.randomScareInProgress);
	}

	[Fact]
	public void OnLevel6RollThreeTeleportsToTheHellsHallwayAndItsExitBringsThePlayerBack() {
		RandomScare scare = Scene(6);
		Vector3 home = Rig.Player.transform.position;
		Fire(scare, 3, 12);
		Assert.True(RandomScare.randomScareInProgress && GameObject.Find("Arrow/Part") == null);
		Assert.Equal(new Vector2(200, 0), new Vector2(Rig.Player.transform.position.x, Rig.Player.transform.position.z));
		Assert.True(GameObject.Find("HellsHallway/Spotlight").GetComponent<Light>().enabled);
		Assert.False(GameObject.Find("HellsHallway Sound").GetComponent<AudioSource>().mute);
		Assert.Equal(-1999.65f, GameObject.Find("Query Display").transform.position.y, 2);
		Input.SetAxis("Vertical", 1);
		Assert.True(Host.RunUntil(() => !RandomScare.randomScareInProgress, 3));
		Input.SetAxis("Vertical", 0);
		Assert.True((home - Rig.Player.transform.position).magnitude < 0.1f);
		Assert.False(GameObject.Find("HellsHallway/Spotlight").GetComponent<Light>().enabled);
		Assert.True(GameObject.Find("Arrow/Part") != null);
		Assert.Equal(0.35f, GameObject.Find("Query Display").transform.position.y);
		Assert.Contains(Host.Sounds, s => s.EndsWith("giggle"));
	}
}
