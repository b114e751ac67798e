/*
 * Tests the traps and hazards in a Dungeon scene that MonsterTests.Dungeon builds. Dungeon returns
 * the player's Health, which the tests read for damage and death. The helpers place objects on
 * Rig.UseLayer, each under a parent group of its own, so that Interactions on the player can see
 * them. Timed traps are forced by setting the timers on Interactions and seeding
 * UnityEngine.Random so that Random.Range(0, 3) gives a chosen roll.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests : World {
	/// <summary>An object of the player's use layer, in a group of its own, with a box collider.</summary>
	internal static GameObject Used(GameObject go, Vector3 at, Vector3 size) {
		// The group is named after the object, "<name> Group". The hazard tests re-parent this
		// group under place/Trap, so the hazard's ancestors end in the place object.
		go.transform.parent = new GameObject(go.name + " Group").transform;
		go.transform.position = at;
		go.layer = Rig.UseLayer;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}
	/// <summary>A brick wall: its collider on the far side (layer 0), two kinematic bricks on the use layer.</summary>
	internal static GameObject Wall(Vector3 at) {
		// Used sets the wall's layer and collider, and this helper then overrides both. The wall
		// moves to layer 0 with its collider centre 0.35 m behind, so only the bricks are on the
		// use layer.
		GameObject wall = Used(new GameObject("BrickWall", typeof(AudioSource), typeof(ParticleSystem), typeof(BrickWall)), at, new Vector3(2, 2, 0.2f));
		wall.layer = 0;
		wall.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.35f);
		BrickWall b = wall.GetComponent<BrickWall>();
		b.bricksFallSound = MonsterTests.Clips("fall").Concat(MonsterTests.Clips("fall2")).ToArray();
		b.brickScrapeSound = MonsterTests.Clips("scrape");
		// The two bricks sit at local z −0.15 and 0.1 and are both renamed "Brick". They are
		// kinematic and without gravity, so they stay in place until a push releases them.
		foreach (float z in new[] { -0.15f, 0.1f }) {
			GameObject brick = MonsterTests.Child(wall, "Brick" + z, typeof(Rigidbody), typeof(Brick));
			brick.name = "Brick";
			brick.transform.localPosition = new Vector3(0, 0, z);
			brick.layer = Rig.UseLayer;
			brick.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.2f);
			brick.GetComponent<Rigidbody>().isKinematic = true; brick.GetComponent<Rigidbody>().useGravity = false;
		}
		return wall;
	}
	/// <summary>
	/// A click: Fire1 is held for one frame and released on the next.
	/// </summary>
	static void Tap() { Input.Hold("Fire1"); Host.Step(); Input.Release("Fire1"); Host.Step(); }
	/// <summary>Steps a frame in which Random.Range(0, 3) rolls the given value.</summary>
	static void Roll(int roll) { int s = 0; while (new System.Random(s).Next(0, 3) != roll) s++; UnityEngine.Random.seed = s; Host.Step(); }

	[Fact]
	public void BladeTeasesOrDropsOnThePlayerInItsTriggerAndANoDropFreesTheNextTry() {
		Blade blade = null;
		Health health = MonsterTests.Dungeon(1, () => {
			blade = Used(new GameObject("Guillotine", typeof(MeshRenderer), typeof(AudioSource), typeof(Animation)), new Vector3(0, 1.3f, 0.2f), new Vector3(1, 2, 1)).AddComponent<Blade>();
			blade.GetComponent<BoxCollider>().isTrigger = true;
			blade.GetComponent<AudioSource>().clip = AudioClip.Create("drop", 1000, 1, 1000, false);
			Animation a = blade.GetComponent<Animation>();
			a.playAutomatically = false;
			// The strings after the clip length are animation events in the form "time:Method".
			a.AddClip("guillotine", 2, "0.5:BladeHit", "1:RaiseBlade", "2:ResetBlade");
			a.AddClip("guillotine-tease", 1, "1:ResetBlade");
		});
		Interactions use = Rig.Player.GetComponent<Interactions>();
		Animation a = blade.GetComponent<Animation>();
		Host.Run(1);
		Assert.False(use.bladeInprogress);
		use.doorBladeTimer = 2;
		Roll(0);
		Assert.False(use.bladeInprogress || a.isPlaying);
		Roll(2);
		Assert.True(a.IsPlaying("guillotine-tease"));
		Assert.InRange(use.doorBladeTimer, 90, 120);
		Assert.True(Host.RunUntil(() => !use.bladeInprogress, 1.1f));
		Assert.False(health.dead);
		use.doorBladeTimer = 0;
		Roll(1);
		Assert.True(a.IsPlaying("guillotine") && blade.GetComponent<AudioSource>().isPlaying);
		Host.Run(0.6f);
		Assert.True(health.dead);
		Assert.Contains("ThePlayer: player-death-sudden", Host.Animations);
		Assert.InRange(use.doorBladeTimer, 179, 240);
	}

	[Fact]
	public void BrickWallPushedTwiceCollapsesAndCountsASecretWall() {
		GameObject wall = null;
		MonsterTests.Dungeon(1, () => wall = Wall(new Vector3(0, 1.8f, 0.7f)));
		int walls = GameStats.totalSecretWalls;
		Rigidbody[] bricks = wall.GetComponentsInChildren<Rigidbody>();
		Tap();
		Assert.False(bricks[0].isKinematic);
		Assert.True(bricks[1].isKinematic);
		Host.Run(1);
		Tap();
		Assert.True(bricks[1].isKinematic);
		Host.Run(2);
		Assert.True(wall.GetComponent<BrickWall>().bricksFall);
		Tap();
		Assert.False(bricks[1].isKinematic);
		Assert.False(wall.GetComponent<Collider>().enabled);
		Assert.True(wall.GetComponent<BrickWall>().fallOnce);
		Assert.Equal(walls + 1, GameStats.totalSecretWalls);
		Host.Run(1);
		// After a second the released bricks have fallen below 0.5, onto the floor whose top is at
		// 0.
		Assert.True(bricks.All(b => b.transform.position.y < 0.5f));
	}

	[Theory]
	[InlineData("Spikes", "Hall", 50)]
	[InlineData("Spikes02", "Hall", 0)]
	[InlineData("pendulum-blade", "Hall", 0)]
	[InlineData("Sawblade", "Hall", 0)]
	[InlineData("crusher-blade01", "Hall", 90)]
	[InlineData("crusher-blade01", "HellsHallway", 100)]
	[InlineData("Coal", "Hall", 50)]
	public void WalkingIntoAHazardHurtsOrKills(string hazard, string place, int left) {
		Health health = MonsterTests.Dungeon(1, () => {
			GameObject h = Used(new GameObject(hazard), new Vector3(0, 1, 1), new Vector3(1, 2, 0.5f));
			h.transform.parent.parent = MonsterTests.Child(new GameObject(place), "Trap").transform;
		});
		Input.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Assert.Equal(left, health.health);
		Assert.Equal(left == 0, health.dead);
	}

	[Fact]
	public void CrusherDoorKillsCloseButSendsBackInTheHellsHallway() {
		DoorCrusher crusher = null, hallway = null;
		Health health = MonsterTests.Dungeon(1, () => {
			foreach (string place in new[] { "Hall", "HellsHallway" }) {
				DoorCrusher c = MonsterTests.Child(new GameObject(place), "Crushers/Crusher", typeof(AudioSource), typeof(DoorCrusher)).GetComponent<DoorCrusher>();
				c.transform.position = new Vector3(0, 1, 0.3f);
				if (crusher == null) crusher = c; else hallway = c;
			}
		});
		// One frame runs before any message is sent.
		Host.Step();
		hallway.SendMessage("doorCrush");
		Assert.True(RandomScare.teleportBackTrigger);
		Assert.Equal(100, health.health);
		crusher.SendMessage("doorAttack");
		Assert.True(health.dead);
	}

	[Fact]
	public void FireJetBurnsOnlyInItsBurst() {
		GameObject fire = null;
		Health health = MonsterTests.Dungeon(1, () => {
			fire = new GameObject("Firewall", typeof(ParticleSystem), typeof(AudioSource), typeof(Firewall));
			fire.AddComponent<BoxCollider>().isTrigger = true;
			// The trigger starts disabled, so the player standing inside it is not burned before a
			// burst.
			fire.GetComponent<BoxCollider>().enabled = false;
			fire.transform.position = new Vector3(0, 1, 0);
			MonsterTests.Child(fire, "Light", typeof(Light)).GetComponent<Light>().enabled = false;
		});
		// Stops at the first frame in which health drops below 100, and fails if that has not
		// happened within 26 s.
		Assert.True(Host.RunUntil(() => health.health < 100, 26));
		Assert.InRange(Time.time, 15, 25);
		Assert.True(fire.GetComponentInChildren<Light>().enabled && fire.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Rig.Player.transform.Find("Burning").GetComponent<ParticleSystem>().isPlaying);
		Host.Run(1.1f);
		Assert.False(fire.GetComponent<Collider>().enabled || fire.GetComponentInChildren<Light>().enabled);
	}
}
