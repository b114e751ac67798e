/*
 * Runs the lift ("Elevator") scripts through whole rides: the level 2 exit that needs the key, the
 * hotel lift that loads the Dungeon when its fade ends, the level 4 countdown that starts on
 * arrival, and the level 9 Hellmode waves. Lift builds a car with its floor, trigger and the
 * nearby objects. Arrival wraps Rig.Scene to stand the player in an entrance car at the start
 * height. Tests move the player, hold and release Fire1 through Input, run time through Host, and
 * read on-screen text through Lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

public class ElevatorTests : World {
	/// <summary>
	/// Joins every drawn entry that starts with "Label" using " | ", so Assert.Contains can search
	/// one string for a message.
	/// </summary>
	static string Lines() { return string.Join(" | ", Host.Drawn.Where(d => d.StartsWith("Label"))); }

	/// <summary>A lift: the car ("Elevator") at its height with its floor and trigger, and what the car looks up around it.</summary>
	static Elevator Lift(Vector3 at, float carY, bool entrance, bool exit) {
		Transform root = new GameObject("Lift").transform;
		// The car takes its height from carY, not from at.y.
		GameObject car = Dungeon.Make("Elevator", root, new Vector3(at.x, carY, at.z), typeof(AudioSource), typeof(ParticleSystem));
		car.GetComponent<AudioSource>().clip = Clip("elevator-hum", 5);
		// The 2×1×2 floor box is centred 0.5 below the car, so its top sits exactly at the car's
		// height.
		Dungeon.Make("Car Floor", car.transform, car.transform.position - new Vector3(0, 0.5f, 0), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(2, 1, 2);
		// The trigger spans from carY to carY + 2, so a player 1.1 to 1.8 above the car is inside
		// it.
		BoxCollider trigger = Dungeon.Make("Elevator Trigger", car.transform, car.transform.position + Vector3.up, typeof(BoxCollider), typeof(ElevatorTrigger)).GetComponent<BoxCollider>();
		trigger.isTrigger = true; trigger.size = new Vector3(1.8f, 2, 1.8f);
		Dungeon.Path(car.transform, "Elevator Base Trigger", typeof(BoxCollider));
		// "Fall Trigger" is the only name starting with 'F' and gets a BoxCollider; the others get
		// a ParticleSystem.
		foreach (string n in new[] { "ShadowCorpseIdle/Corpse", "Fall Trigger", "Bottom/Sides Smoke" }) Dungeon.Path(root, n, n[0] == 'F' ? typeof(BoxCollider) : typeof(ParticleSystem));
		// Elevator is added last, so every child it could look up already exists.
		Elevator e = car.AddComponent<Elevator>();
		e.elevatorEntrance = entrance; e.elevatorExit = exit;
		e.doorOpen = Clip("door-open"); e.doorClose = Clip("door-close");
		return e;
	}
	/// <summary>The Dungeon with the arrival car at its start height and the player standing in it.</summary>
	static Elevator Arrival(int level, Action extra) {
		Elevator lift = null;
		Rig.Scene("Dungeon", level, () => {
			Dungeon.Generators();
			new GameObject("DynamicMap");
			Rig.Manager.AddComponent<Timer>();
			// The level 4 car starts 8 below the floor; on every other level it starts 8 above.
			lift = Lift(Vector3.zero, level == 4 ? -8 : 8, true, false);
			Rig.Player.transform.position = lift.transform.position + new Vector3(0, 1.1f, 0);
			extra();
		});
		return lift;
	}

	[Fact]
	public void ExitFromLevel2RefusesWithoutTheKeyThenRidesToTheHotelAsLevel3() {
		Elevator exit = null;
		ElevatorSwitch wheel = null;
		// Starting with a quickest time of 1000 lets the much shorter run replace it.
		PlayerPrefs.SetFloat("quickestDungeonTime", 1000);
		Rig.Scene("Dungeon", 2, () => {
			Dungeon.Generators();
			new GameObject("DynamicMap");
			Dungeon.Spawner(0, 0);
			Dungeon.Tagged("ExitSwitch", new Vector3(0, 1.9f, 0.6f));
			// This car is at x 20, 0.2 up, and its trigger spans y 0.2 to 2.2.
			exit = Lift(new Vector3(20, 0, 0), 0.2f, false, true);
			Transform car = exit.transform;
			Dungeon.Path(car.parent, "Exit Bar Blocker", typeof(AudioSource), typeof(ExitBarBlocker));
			foreach (string n in new[] { "On", "Off" }) Dungeon.Path(car, n + "/Point light", typeof(Light));
			GameObject w = Dungeon.Path(car, "Elevator Wheel Group/Elevator Wheel", typeof(AudioSource), typeof(Animation), typeof(Query), typeof(BoxCollider));
			foreach (string n in new[] { "Dial01", "Dial02" }) Dungeon.Path(car, "Elevator Wheel Group/" + n, typeof(MeshRenderer));
			w.transform.position = car.position + new Vector3(0, 1.8f, 0.6f);
			w.layer = Rig.UseLayer;
			w.GetComponent<AudioSource>().clip = Clip("wheel-unlock", 10);
			w.GetComponent<Query>().queryText = new[] { "It won't budge..." };
			wheel = w.AddComponent<ElevatorSwitch>();
		});
		// The switch that the Spawner put in front of the player powers the lift.
		Input.Hold("Fire1"); Host.Step(2); Input.Release("Fire1"); Host.Step();
		Assert.True(GameObject.Find("Exit Bar Blocker").GetComponent<ExitBarBlocker>().exitOpen);
		Assert.True(exit.transform.FindChild("On/Point light").GetComponent<Light>().enabled);
		// Into the lift without the key: refused, and the wheel won't turn.
		Rig.Player.transform.position = new Vector3(20, 1.3f, 0);
		Host.Run(2);
		Assert.Contains("YOU CAN'T LEAVE WITHOUT ANOTHER KEY", Lines());
		Input.Hold("Fire1"); Host.Run(1); Input.Release("Fire1"); Host.Step();
		Assert.Contains("It won't budge...", Rig.Manager.GetComponent<QueryDisplay>().foundNotes);
		Assert.False(wheel.unlocked);
		// With the key, the held wheel unlocks after its 4-7 s and the car rides out with the player.
		Inventory.artifact = 1; Inventory.newspaper = 1;
		Input.Hold("Fire1");
		// The car rising above its start height is the sign that the wheel unlocked; 8 seconds
		// covers the 4 to 7 s hold.
		Assert.True(Host.RunUntil(() => exit.transform.position.y > 0.2f, 8));
		Assert.True(wheel.unlocked);
		Input.Release("Fire1");
		Assert.Equal(Rig.Player.transform.parent, exit.transform.FindChild("Elevator Trigger"));
		// Loaded level 1 is the hotel, and the saved level is expected to move on to 3.
		Assert.True(Host.RunUntil(() => Application.loadedLevel == 1, 25));
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Newspaper"));
		Assert.Equal(0, Inventory.artifact + Inventory.newspaper);
		Assert.Equal(Time.time, PlayerPrefs.GetFloat("longestDungeonTime"), 0);
		Assert.Equal(PlayerPrefs.GetFloat("longestDungeonTime"), PlayerPrefs.GetFloat("quickestDungeonTime"));
	}

	[Fact]
	public void HotelLiftPreloadsTheDungeonAndSwitchesWhenItsFadeEnds() {
		Elevator lift = null;
		// The Dungeon scene is registered with a marker object, so finding the marker proves that
		// this scene was loaded.
		Host.Scene("Dungeon", () => new GameObject("Dungeon Marker"));
		Rig.Scene("Main", 1, () => {
			// What Interactions' opening on floor 1 looks up.
			foreach (string room in new[] { "Room 313", "Room 304", "Room 311", "Room 302", "Room 306", "Room 308" }) new GameObject(room);
			Dungeon.Path(new GameObject("Room 307").transform, "Curtains/___DUMMY_Curtains/Tulle", typeof(AudioSource));
			new GameObject("RockingChair", typeof(AudioSource));
			GameObject door = Dungeon.Make("Elevator Door", null, new Vector3(0, 1, 1.5f), typeof(BoxCollider), typeof(Animation), typeof(Door));
			door.GetComponent<Animation>().AddClip("elevator-door-close", 1);
			door.GetComponent<Animation>().playAutomatically = false;
			lift = Lift(new Vector3(0, 0, 3), 0.7f, false, false);
			lift.elevatorHotelEntrance = true;
		});
		// The car is 0.7 up, so at 1.8 the player is inside its trigger (0.7 to 2.7).
		Rig.Player.transform.position = new Vector3(0, 1.8f, 3);
		Assert.True(Host.RunUntil(() => lift.transform.position.y < 0.5f, 5));
		Assert.True(Host.RunUntil(() => Application.loadedLevel == 2, 25));
		// The switch to the Dungeon is expected between 23 and 24.5 seconds.
		Assert.InRange(Time.time, 23, 24.5f);
		Assert.NotNull(GameObject.Find("Dungeon Marker"));
	}

	[Fact]
	public void Level4ArrivalStartsACountdownThatChimesTicksAndBurnsThePlayerAtZero() {
		Arrival(4, () => {
			Rig.Manager.GetComponent<Timer>().chimeSound = Clip("chime");
			Rig.Manager.GetComponent<Timer>().countdownSound = Clip("tick");
		});
		Time.timeScale = 10;
		// Three seconds at ten times speed covers about 30 s of level time, and "9:59" is expected
		// between 20 and 21 s.
		Assert.True(Host.RunUntil(() => Host.Drawn.Any(d => d.StartsWith("Button \"9:59\"")), 3));
		Assert.InRange(Time.timeSinceLevelLoad, 20, 21);
		Assert.Contains("ESCAPE FLOOR 4 BEFORE IT BURNS", Lines());
		Assert.Equal(1.2f, Rig.Player.transform.position.y, 1);
		Health health = Rig.Player.GetComponent<Health>();
		// Zero is expected at 619 to 620 s, so the countdown spans about 600 s of level time from
		// its first display.
		Assert.True(Host.RunUntil(() => health.dead, 61));
		Assert.InRange(Time.timeSinceLevelLoad, 619, 620);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Button \"0:00\""));
		Assert.True(health.timerDeath);
		Assert.True(Rig.Player.transform.FindChild("Burning").GetComponent<ParticleSystem>().isPlaying);
		// The whole countdown is expected to give nine chimes and five ticks.
		Assert.Equal(9, Host.Sounds.Count(s => s.EndsWith(": chime")));
		Assert.Equal(5, Host.Sounds.Count(s => s.EndsWith(": tick")));
	}

	[Fact]
	public void HellmodeWavesWakeTheDeadWithABossThenSpawnFacingTheirPoint() {
		Spawner sp = null;
		// Ten skulls are expected to show as the "10" counter.
		Inventory.skulls = 10;
		Arrival(9, () => {
			sp = Dungeon.Spawner(0, 0);
			Dungeon.Tagged("DeadSkeletonSpawn", new Vector3(10, 0, 10), 90);
			Dungeon.Tagged("DeadSkeletonSpawn", new Vector3(-10, 0, 10), 200);
		});
		Time.timeScale = 10;
		Host.Step();
		Assert.Contains("COLLECT AS MANY SKULLS AS YOU CAN", Lines());
		Func<DeadSkeletonAI[]> risen = () => sp.GetComponentsInChildren<DeadSkeletonAI>().Where(d => d.forceAwake).ToArray();
		// The first wave is expected at 60 to 60.5 s, with one risen skeleton, and that one the
		// boss.
		Assert.True(Host.RunUntil(() => risen().Length > 0, 7));
		Assert.InRange(Time.timeSinceLevelLoad, 60, 60.5f);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Button \"1:00\""));
		Assert.Contains(Host.Drawn, d => d.StartsWith("Button \"10\""));
		Assert.True(Assert.Single(risen()).bossSkeleton);
		Assert.Contains("A GREATER EVIL HAS ENTERED THE DUNGEON", Lines());
		Host.Run(2);
		Assert.Equal(2, risen().Length);
		// After two more seconds both points' dead skeletons have risen and the waiting list is
		// empty.
		Assert.Empty(sp.deadSkeletonsList);
		Host.Run(2);
		DeadSkeletonAI spawned = risen().Last();
		Assert.Equal(3, risen().Length);
		Assert.False(spawned.bossSkeleton);
		// A newly spawned skeleton faces the yaw of its point: 90 for the point at x 10 and 200
		// for the one at x -10.
		Assert.Equal(spawned.transform.position.x > 0 ? 90 : 200, spawned.transform.eulerAngles.y, 1);
	}
}
