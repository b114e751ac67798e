/*
 * Tests the look-and-use handling of Interactions. Player resets the static game state, builds the
 * scene with crosshair textures named use, query and plain, and steps one extra frame. Helpers
 * build doors and chests with the children, animations and clips that the components look up. The
 * checks read the crosshair texture name and the labels from Host.Drawn, and also Host.Sounds,
 * Host.Animations and GameStats counters. The counters are compared with their earlier values,
 * because they are static and persist across tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

/// <summary>Look and use, doors and chests, through Interactions as the player's rig joins it.</summary>
public class UseTests : World {
	/// <summary>
	/// The texture is named so that the crosshair draw record carries that name between quotes.
	/// </summary>
	internal static Texture2D Tex(string n) { return new Texture2D(1, 1) { name = n }; }
	/// <summary>A usable object as the scenes hold them: a child of something (Interactions reads the hit's parent).</summary>
	internal static GameObject Part(string name, params Type[] c) { var g = new GameObject(name, c); g.transform.parent = new GameObject("Holder").transform; return g; }
	internal static void Anims(GameObject g, float length, params string[] clips) {
		var a = g.GetComponent<Animation>(); a.playAutomatically = false;
		foreach (string c in clips) { string[] p = c.Split('@'); a.AddClip(p[0], length, p.Skip(1).ToArray()); }
	}
	/// <summary>
	/// Moves the whole hierarchy to x = 10 + 3i, z 10. For example, i 0 goes to (10, 0, 10) and i 1
	/// to (13, 0, 10), which keeps parked objects apart and away from the player.
	/// </summary>
	internal static GameObject Away(GameObject g, int i) { g.transform.root.position = new Vector3(10 + 3 * i, 0, 10); return g; }
	internal static void Click() { Input.Hold("Fire1"); Host.Step(); Input.Release("Fire1"); Host.Step(); }
	/// <summary>The inner voice's lines: the one on screen (drawn at "Query Display", y 0.35) and those waiting.</summary>
	internal static List<string> Said() {
		// A label counts as on screen when its record contains ",393,". Its text is taken from
		// between the first pair of quotes, and the queued foundNotes are added after it.
		return Host.Drawn.Where(d => d.StartsWith("Label") && d.Contains(",393,")).Select(d => d.Split('"')[1]).Concat(Rig.Manager.GetComponent<QueryDisplay>().foundNotes).ToList();
	}
	internal static void Clear() {
		// Statics survive from test to test, so each setup clears the overlay flags, the scare and
		// heart flags, and the inventory counts.
		NoteCam.theNote = NoteCam.timeout = NewspaperCam.theNewspaper = NewspaperCam.newsTimeout = MapCam.theMap = false;
		RandomScare.randomScareInProgress = HeartRate.heartFast = false;
		Inventory.candles = Inventory.notes = Inventory.artifact = Inventory.newspaper = Inventory.skulls = 0;
	}
	/// <summary>
	/// Returns null when nothing is drawn at the crosshair rectangle, and throws if more than one
	/// draw is found there.
	/// </summary>
	static string Crosshair() { return Host.Drawn.Where(d => d.Contains("at (622,342,37,37)")).Select(d => d.Split('"')[1]).SingleOrDefault(); }

	internal static void Player(int level, string scene, Action build) {
		Clear();
		Rig.Scene(scene, level, () => {
			var use = Rig.Player.GetComponent<Interactions>();
			use.crosshair1 = Tex("use"); use.crosshair2 = Tex("query"); use.crosshair3 = Tex("plain");
			Rig.Player.GetComponent<Health>().painSounds = new[] { Clip("ouch") };
			build();
		});
		Host.Step();
	}

	[Fact]
	public void LookingShowsTheCrosshairAndAQueryIsSaidOnce() {
		GameObject painting = null, candle = null;
		Player(1, "Dungeon", () => {
			painting = Rig.InFront(Part("Painting01", typeof(Query)));
			painting.GetComponent<Query>().queryText = new[] { "A painting..." };
			candle = Part("Candle Item", typeof(ItemPickup));
		});
		Assert.Equal("query", Crosshair());
		Click(); Click();
		Assert.Equal(new[] { "A painting..." }, Said()); // once, and the query is complete
		Assert.Equal("plain", Crosshair());
		painting.SetActive(false);
		Rig.InFront(candle); Host.Step();
		Assert.Equal("use", Crosshair());
		// Each overlay hides the crosshair.
		var quit = Rig.Manager.GetComponent<QuitGame>();
		// Each overlay is raised and lowered through its own static flag, or through the exitMenu
		// field of QuitGame.
		foreach (Action<bool> overlay in new Action<bool>[] { b => RandomScare.randomScareInProgress = b, b => quit.exitMenu = b,
			b => MapCam.theMap = b, b => NewspaperCam.theNewspaper = b, b => NoteCam.theNote = b }) {
			overlay(true); Host.Step();
			Assert.Null(Crosshair());
			overlay(false); Host.Step();
			Assert.Equal("use", Crosshair());
		}
	}

	/// <summary>
	/// The door holds two dial children with renderers, and a Dust sibling sits beside it in the
	/// holder. The three scare clips fire their events at 0.5 s.
	/// </summary>
	static GameObject MetalDoor(bool mimic) {
		var d = Part("Door", typeof(Door), typeof(Animation), typeof(AudioSource), typeof(ParticleSystem), typeof(BoxCollider));
		d.tag = "Door";
		foreach (string n in new[] { "Dial01", "Dial02" }) new GameObject(n, typeof(MeshRenderer)).transform.parent = d.transform;
		new GameObject("Dust", typeof(ParticleSystem)).transform.parent = d.transform.parent;
		Anims(d, 1, "metal-door-unlocking", "metal-door-open", "metal-door-close", "metal-door-bangs@0.5:DoorBang", "metal-door-spikes@0.5:DoorSpikes", "metal-door-scream@0.5:DoorScream");
		d.GetComponent<AudioSource>().clip = Clip("unlocking", 3);
		var door = d.GetComponent<Door>();
		door.openDoorSound = new[] { Clip("open") }; door.closeDoorSound = Clip("close");
		door.bangDoorSound = Clip("bang"); door.spikeDoorSound = Clip("spike"); door.screamDoorSound = Clip("scream"); door.mimic = mimic;
		return d;
	}

	[Fact]
	public void MetalDoorsUnlockWhileHeldThenOpenAndClose() {
		GameObject a = null, b = null;
		// b is parked away but still given the use layer, ready to be moved in front later.
		Player(2, "Dungeon", () => { a = Rig.InFront(MetalDoor(false)); b = Away(MetalDoor(true), 0); b.layer = Rig.UseLayer; });
		var use = Rig.Player.GetComponent<Interactions>();
		Door door = a.GetComponent<Door>();
		Transform dial = a.transform.Find("Dial01");
		int doors = GameStats.totalDoors;
		Input.Hold("Fire1"); Host.Run(0.5f);
		Assert.True(dial.gameObject.activeSelf && a.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.5f / door.lockCounter, dial.GetComponent<Renderer>().material.GetFloat("_Cutoff"), 2);
		// Letting go early loses the progress.
		Input.Release("Fire1"); Host.Step();
		Assert.Equal(0, use.lockCounterTimer);
		Assert.False(dial.gameObject.activeSelf || a.GetComponent<AudioSource>().isPlaying);
		Input.Hold("Fire1");
		Assert.True(Host.RunUntil(() => door.unlocked, door.lockCounter + 0.1f));
		Assert.InRange(use.lockCounterTimer, door.lockCounter, door.lockCounter + 0.05f);
		Assert.Equal(doors + 1, GameStats.totalDoors);
		Assert.False(dial.gameObject.activeSelf);
		Host.Step();
		Assert.True(door.open);
		Assert.True(Host.RunUntil(() => !door.open, 1.1f));
		Input.Release("Fire1"); Host.Step();
		Assert.Contains("Door: open", Host.Sounds); Assert.Contains("Door: close", Host.Sounds);
		// A mimic door scares once the scare timer has run out, then unlocks like the others.
		a.SetActive(false); Rig.InFront(b); use.doorScareTimer = 0;
		Input.Hold("Fire1"); Host.Step();
		Assert.True(b.GetComponent<Door>().doorScare);
		Assert.Contains("Door: " + new[] { "metal-door-bangs", "metal-door-spikes", "metal-door-scream" }[b.GetComponent<Door>().mimicOption], Host.Animations);
		Assert.InRange(use.doorScareTimer, 480, 600);
		Assert.True(Host.RunUntil(() => b.GetComponent<Door>().unlocked, 4));
		Input.Release("Fire1"); Host.Step();
		Assert.Equal(doors + 2, GameStats.totalDoors);
	}

	/// <summary>
	/// The open and close clips sit on the parent "Pivot", not on the door object itself.
	/// </summary>
	static GameObject WoodDoor(int room, bool locked) {
		var pivot = new GameObject("Pivot", typeof(Animation));
		Anims(pivot, 1, "wood-door-open", "wood-door-close");
		var d = new GameObject("Wood Door Main", typeof(Door), typeof(AudioSource), typeof(BoxCollider));
		d.transform.parent = pivot.transform;
		var door = d.GetComponent<Door>();
		door.roomNumber = room; door.locked = locked;
		door.openDoorSound = new[] { Clip("creak") }; door.closeDoorSound = Clip("shut"); door.lockedDoorSound = Clip("rattle");
		return d;
	}

	[Fact]
	public void HotelDoorsOpenAndCloseOrSayTheyAreLockedOnce() {
		GameObject locked = null, room = null, lift = null;
		Player(1, "Main", () => {
			locked = Rig.InFront(WoodDoor(305, true)); room = Away(WoodDoor(312, false), 0);
			lift = Away(Part("Elevator Door", typeof(Door), typeof(Animation), typeof(BoxCollider)), 1);
			Anims(lift, 1, "elevator-door-open", "elevator-door-close");
			lift.GetComponent<Door>().elevatorOpenDoorSound = Clip("ding"); lift.GetComponent<Door>().elevatorCloseDoorSound = Clip("dong");
		});
		Assert.Equal("use", Crosshair());
		Click(); Click();
		Assert.Single(Said());
		Assert.False(locked.GetComponent<Door>().open);
		Assert.Equal("plain", Crosshair());
		locked.SetActive(false);
		foreach (GameObject d in new[] { room, lift }) {
			Rig.InFront(d); Click();
			Assert.True(d.GetComponent<Door>().open);
			Host.Run(1); Click();
			Assert.False(d.GetComponent<Door>().open);
			Host.Run(1);
			d.transform.position += Vector3.right * 5;
		}
		Assert.Equal(new[] { "Pivot: wood-door-open", "Pivot: wood-door-close", "Elevator Door: elevator-door-open", "Elevator Door: elevator-door-close" }, Host.Animations.Where(s => s.Contains("door")));
		// A forced-closed elevator door does not answer.
		lift.GetComponent<Door>().ElevatorForceDoorClose();
		Rig.InFront(lift); Click();
		Assert.False(lift.GetComponent<Door>().open);
	}

	/// <summary>
	/// An option of −1 gives a plain chest; an option of 0 or more gives a mimic with that
	/// mimicOption. The Echo volume starts at 0 so its rise can be measured.
	/// </summary>
	static GameObject MakeChest(int option) {
		var c = Part("Chest", typeof(Chest), typeof(Animation), typeof(AudioSource), typeof(ParticleSystem), typeof(BoxCollider));
		c.tag = "Chest";
		foreach (string n in new[] { "Dial01", "Dial02", "SpikeChest", "Dust" }) new GameObject(n, typeof(MeshRenderer)).transform.parent = c.transform;
		var k = new GameObject("Knocking", typeof(AudioSource)); k.transform.parent = c.transform;
		var e = new GameObject("Echo", typeof(AudioSource)); e.transform.parent = k.transform; e.GetComponent<AudioSource>().volume = 0;
		Anims(c, 1, "chest-unlocking", "chest-open", "chest-shock@0.3:ChestShock", "chest-shake", "chest-scare", "chest-spike");
		c.GetComponent<AudioSource>().clip = Clip("chest unlocking", 3);
		var ch = c.GetComponent<Chest>();
		ch.unlockChestSound = Clip("unlocked"); ch.openChestSound = Clip("lid"); ch.chestScareSound2 = Clip("scare");
		ch.chestScareSound4 = Clip("shock"); ch.chestScareSound5 = Clip("vanish"); ch.chestScareSound6 = Clip("spikes");
		if (option >= 0) { ch.mimic = true; ch.mimicOption = option; }
		return c;
	}

	[Fact]
	public void ChestsUnlockWhileHeldOpenOnceAndMimicsAct() {
		var chests = new GameObject[6];
		Player(4, "Dungeon", () => { for (int i = 0; i < 6; i++) chests[i] = Away(MakeChest(i - 1), i); });
		var use = Rig.Player.GetComponent<Interactions>();
		var health = Rig.Player.GetComponent<Health>();
		for (int i = 0; i < 6; i++) {
			// The previous chest's holder is hidden so that only the current chest can be hit by
			// the player's look.
			if (i > 0) chests[i - 1].transform.parent.gameObject.SetActive(false);
			Rig.InFront(chests[i]); Host.Step();
			Host.Sounds.Clear(); Host.Animations.Clear();
			var ch = chests[i].GetComponent<Chest>();
			var echo = chests[i].transform.Find("Knocking/Echo").GetComponent<AudioSource>();
			int found = GameStats.totalChests, hp = health.health;
			Input.Hold("Fire1"); Host.Run(i == 1 ? 0.9f : 0.5f);
			if (i == 1) Assert.True(ch.unlocked); // option 0 unlocks early, before its lockCounter (1 or 2 s)
			if (i == 3) Assert.InRange(echo.volume, 0.4f / ch.lockCounter, 0.5f / ch.lockCounter); // option 2 knocks louder as the hold goes on
			Input.Release("Fire1"); Host.Step();
			if (i == 3) Assert.True(echo.volume == 0 && use.lockCounterTimer == 0 && Host.Animations.Contains("Chest: chest-shake"));
			Input.Hold("Fire1"); Host.Run(3.5f); Input.Release("Fire1"); Host.Step();
			if (i == 4) {
				// option 3 vanishes in a puff before it unlocks
				Assert.False(ch.unlocked || chests[i].GetComponent<Collider>().enabled || chests[i].transform.Find("Dial01").gameObject.activeSelf);
				Assert.True(chests[i].transform.Find("Dust").gameObject.activeSelf);
				Assert.Contains("vanish", Host.Sounds.Last());
				continue;
			}
			Assert.True(ch.unlocked && ch.open && ch.playOnce);
			Assert.False(chests[i].GetComponent<Collider>().enabled);
			Assert.Equal(found + 1, GameStats.totalChests);
			Assert.Single(Host.Sounds, s => s.EndsWith("lid"));
			Assert.Contains(i == 1 ? "Chest: chest-scare" : "Chest: chest-open", Host.Animations);
			if (i == 1) Assert.Contains(Host.Sounds, s => s.EndsWith("scare"));
			if (i == 2) Assert.Single(Host.Sounds, s => s.EndsWith("shock"));
			Assert.Equal(i == 5 ? hp - 10 : hp, health.health);
		}
	}
}
