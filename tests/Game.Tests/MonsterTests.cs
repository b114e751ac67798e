/*
 * Tests the monster behaviours. Each test builds a Dungeon scene at some level and places monsters
 * made by Monster<T> and Child. Those builders add the child objects and components the monster
 * scripts look up by path. The test then drives frames with Host.Step, Run and RunUntil and
 * asserts on player health, Animator bools, active states and shared static flags. Look and Spark
 * send one frame of input and then set it back to neutral, so later frames see no input. Timers
 * such as searchTimer, maryFlashTimer and deadSkeletonTimer are written directly to skip long
 * waits, so each assert depends on the steps before it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Plays the attack clips' "Hit" curve (the stand-in Animator only keeps parameters): up while an attack state is on.</summary>
public class HitCurve : MonoBehaviour {
	/// <summary>
	/// Recomputed every frame, so Hit drops back to 0 on the first frame after all five bools
	/// clear. Any(a.GetBool) tests each name as a bool parameter.
	/// </summary>
	void Update() { Animator a = GetComponent<Animator>(); a.SetFloat("Hit", new[] { "Attack", "PunchRight", "PunchLeft", "SwipeRight", "SwipeLeft" }.Any(a.GetBool) ? 1 : 0); }
}

public class MonsterTests : World {
	/// <summary>
	/// Always a one-element array of a mono clip at 1000 samples per second, so the sample count is
	/// length * 1000. For example, Clips("chase", 10) gives 10000 samples, which is 10 s; the int
	/// cast drops any fraction of a sample.
	/// </summary>
	internal static AudioClip[] Clips(string name, float length = 1) { return new[] { AudioClip.Create(name, (int)(length * 1000), 1, 1000, false) }; }
	/// <summary>The object at a path under p ("a/b"), made where missing, given the components.</summary>
	internal static GameObject Child(GameObject p, string path, params Type[] c) {
		// Walks one segment per loop. Find gets a single name here, so it only looks among the
		// direct children of the current object.
		foreach (string n in path.Split('/')) {
			Transform t = p.transform.Find(n);
			// A missing segment is made at the parent's local origin, so a created path sits
			// exactly on its root.
			if (t == null) { t = new GameObject(n).transform; t.parent = p.transform; t.localPosition = Vector3.zero; }
			p = t.gameObject;
		}
		// Components go only on the last object of the path. Calling again with the same path and
		// types adds them a second time.
		foreach (Type t in c) p.AddComponent(t);
		return p;
	}
	/// <summary>A monster in a group, moving through AIPath toward the player.</summary>
	static T Monster<T>(string name, float x, float z, float speed = 1) where T : Component {
		// Each call makes its own "Monsters" root, so two monsters never share a parent.
		GameObject m = Child(new GameObject("Monsters"), name, typeof(CharacterController), typeof(Animator), typeof(AIPath), typeof(AudioSource), typeof(HitCurve), typeof(MeshRenderer), typeof(ParticleSystem));
		m.transform.position = new Vector3(x, 1, z);
		// Rig.Player must already exist here, which is why Monster is only called from Dungeon's
		// build callback; Dungeon touches the player before build runs.
		m.GetComponent<AIPath>().target = Rig.Player.transform;
		m.GetComponent<AIPath>().speed = speed;
		// The monster script is added last, after the AIPath target and speed are set, so its
		// Awake already finds them.
		return m.AddComponent<T>();
	}
	/// <summary>The Dungeon; the player has a renderer (Mary's eyes) and, like everything the monsters' rays hit, a parent.</summary>
	internal static Health Dungeon(int level, Action build) {
		// The renderer and the new parent are put on the player before build, so anything build
		// places can rely on them.
		Rig.Scene("Dungeon", level, () => {
			Rig.Player.AddComponent<MeshRenderer>();
			Rig.Player.transform.parent = new GameObject("Player").transform;
			build();
		});
		return Rig.Player.GetComponent<Health>();
	}
	/// <summary>
	/// Mouse X is yaw / 15 for a single frame, matching the 15 degrees per unit per frame in
	/// PlayerTests. Look(180) sends 12 and turns the player half round; the axis is then zeroed so
	/// the turn does not repeat.
	/// </summary>
	static void Look(float yaw) { Input.SetAxis("Mouse X", yaw / 15); Host.Step(); Input.SetAxis("Mouse X", 0); }
	/// <summary>
	/// "c" is held for exactly one frame. The two extra frames after the release let the flash take
	/// effect before the test asserts.
	/// </summary>
	static void Spark() { Input.Hold("c"); Host.Step(); Input.Release("c"); Host.Step(2); }
	static Interactions Use { get { return Rig.Player.GetComponent<Interactions>(); } }
	/// <summary>
	/// Checks activeSelf of the child, not activeInHierarchy, so a disabled parent does not change
	/// the answer.
	/// </summary>
	static bool On(Component c, string path) { return c.transform.Find(path).gameObject.activeSelf; }

	static MaryAI Mary(float z) {
		MaryAI mary = Monster<MaryAI>("Mary", 0, z);
		// Bit 0 (value 1) plus the bit for Rig.UseLayer, so Mary's rays see both layers.
		mary.myLayerMask = 1 | 1 << Rig.UseLayer;
		mary.maryScreams = mary.footsteps = Clips("scream");
		// A 10 s chase clip keeps the AudioSource playing through the later isPlaying check.
		mary.GetComponent<AudioSource>().clip = Clips("chase", 10)[0];
		Child(mary.gameObject, "Border", typeof(MeshRenderer));
		Child(mary.gameObject, "Camera", typeof(Camera), typeof(AudioSource), typeof(MarySight));
		Child(mary.gameObject, "mary02:Body", typeof(AudioSource));
		return mary;
	}

	[Fact]
	public void MaryBashesADoorSmashesAWallThenSeesChasesAndHits() {
		MaryAI mary = null; Door door = null; GameObject wall = null; AudioSource alarm = null;
		Health health = Dungeon(1, () => {
			mary = Mary(9);
			// The door stands at z 6, between Mary at z 9 and the player, and is turned 90 degrees
			// to face the path.
			GameObject d = TrapTests.Used(new GameObject("Door", typeof(AudioSource), typeof(ParticleSystem), typeof(Animation)), new Vector3(0.9f, 1, 6), new Vector3(2, 2, 0.2f));
			d.transform.rotation = Quaternion.Euler(0, 90, 0);
			Child(d, "Dial01"); Child(d, "Dial02");
			Animation a = d.GetComponent<Animation>();
			a.playAutomatically = false;
			a.AddClip("metal-door-bash", 2, "2:DoorBashOpen"); a.AddClip("metal-door-open", 1); a.AddClip("metal-door-close", 1);
			door = d.AddComponent<Door>();
			door.unlocked = true;
			// The wall at z 3 shares the door's rotation, so it is the second barrier on the same
			// line.
			wall = TrapTests.Wall(new Vector3(-1, 1, 3));
			wall.transform.rotation = d.transform.rotation;
			alarm = new GameObject("Alert", typeof(AudioSource), typeof(AlertControl)).GetComponent<AudioSource>();
			alarm.clip = Clips("alert", 10)[0];
		});
		// Takes away the parent Dungeon gave the player, after the scene is built.
		Rig.Player.transform.parent = null;
		// Action 7 while blocked is the bashing state, asserted before the door opens.
		Assert.True(Host.RunUntil(() => mary.blocked && mary.maryAction == 7, 10));
		Assert.False(door.open);
		Assert.True(Host.RunUntil(() => door.open && !mary.blocked, 3));
		Assert.True(Host.RunUntil(() => !wall.GetComponent<Collider>().enabled, 10));
		// Every loose piece of the smashed wall falls under gravity.
		Assert.All(wall.GetComponentsInChildren<Rigidbody>(), b => Assert.True(b.useGravity && !b.isKinematic));
		Assert.False(AlertControl.alert);
		Assert.True(Host.RunUntil(() => AlertControl.alert, 10));
		// The alert fires once she is 1.2 to 2.5 units from the player.
		Assert.InRange(Vector3.Distance(mary.transform.position, Rig.Player.transform.position), 1.2f, 2.5f);
		Host.Step();
		// One frame after the alert, the alarm and the chase clip play and the music is lowered.
		Assert.True(alarm.isPlaying && mary.GetComponent<AudioSource>().isPlaying && MusicControl.musicDown);
		Assert.True(Host.RunUntil(() => health.health < 100, 3));
		Assert.InRange(mary.maryAction, 2, 5);
		Host.Step(2);
		mary.running = true; // a second full hit in the same swing would end it
		// RunUntil returns false here, meaning for 0.5 s she stays in an action of 2 or more and
		// keeps running.
		Assert.False(Host.RunUntil(() => mary.maryAction < 2 || !mary.running, 0.5f));
		Assert.True(Host.RunUntil(() => health.dead, 5));
		// Checks that no null reference was logged during the whole chase.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("System.NullReferenceException"));
	}

	[Fact]
	public void MaryLeavesUnseenAfterHerSearchAndShowsInAFlashOnlyWithinReach() {
		MaryAI mary = null; MaryFlash near = null, far = null;
		Dungeon(1, () => {
			mary = Mary(5);
			near = Child(new GameObject("Near"), "Flash", typeof(MaryFlash)).GetComponent<MaryFlash>();
			far = Child(new GameObject("Far"), "Flash", typeof(MaryFlash)).GetComponent<MaryFlash>();
			foreach (MaryFlash f in new[] { near, far }) Child(f.gameObject, "Border", typeof(MeshRenderer)).SetActive(false);
			near.transform.position = new Vector3(1, 1, 1); far.transform.position = new Vector3(-2.5f, 1, 1);
		});
		// Set to true here, to false at 124, and back to true at 136.
		Rig.Player.GetComponent<FPSWalkerEnhanced>().onStairs = true;
		Host.Run(1);
		Assert.Equal(0, mary.maryAction);
		// A fresh flash timer was drawn between 180 and 240.
		Assert.InRange(Use.maryFlashTimer, 180, 240);
		// Cutting searchTimer and maryFlashTimer skips the waits that come before she leaves and
		// before the next flash.
		mary.searchTimer = 0.1f;
		Use.maryFlashTimer = 0;
		HeartRate.heartShock = false;
		Host.Run(1);
		Assert.True(mary.gameObject.activeSelf);
		Spark();
		// Only the MaryFlash placed nearer the origin shows its border, and the flash also sets
		// the heart shock flag.
		Assert.True(On(near, "Border") && HeartRate.heartShock);
		Assert.False(On(far, "Border"));
		Host.Run(1.2f);
		Assert.False(On(near, "Border"));
		// The timer was restarted at 180 to 240 by the flash and has since run down about 1.2 s,
		// hence the lower bound of 178.
		Assert.InRange(Use.maryFlashTimer, 178, 240);
		Look(180);
		// Looking away after her search has ended makes her leave at once.
		Assert.False(mary.gameObject.activeSelf);
		Assert.True(MusicControl.musicUp && !AlertControl.alert);
		// Spikes are placed at z 3, between the player and Mary at z 5, while onStairs is false.
		GameObject spikes = TrapTests.Used(new GameObject("Spikes"), new Vector3(0, 1, 3), new Vector3(2, 2, 0.2f));
		Rig.Player.GetComponent<FPSWalkerEnhanced>().onStairs = false;
		Look(180);
		mary.gameObject.SetActive(true);
		mary.searchTimer = 0.1f;
		// With the spikes there she leaves within 5 s. With them gone (129 to 133) she is still
		// active a frame after reappearing.
		Assert.True(Host.RunUntil(() => !mary.gameObject.activeSelf, 5));
		spikes.SetActive(false);
		Look(180);
		mary.gameObject.SetActive(true);
		Host.Step();
		Assert.True(mary.gameObject.activeSelf);
		Look(180);
		Assert.True(Host.RunUntil(() => AlertControl.alert, 5));
		Rig.Player.GetComponent<FPSWalkerEnhanced>().onStairs = true;
		mary.searchTimer = 0.1f;
		Look(180);
		// Walks forward one second with onStairs set, then waits up to 12 s for her to leave.
		Input.SetAxis("Vertical", 1);
		Host.Run(1);
		Input.SetAxis("Vertical", 0);
		Assert.True(Host.RunUntil(() => !mary.gameObject.activeSelf, 12));
	}

	static DeadSkeletonAI DeadSkeleton(float x, float z, float speed) {
		DeadSkeletonAI s = Monster<DeadSkeletonAI>("DeadSkeleton", x, z, speed);
		Child(s.gameObject, "model/sub02", typeof(MeshRenderer));
		// The prefix ends in '/', so it joins directly with the shoulder and neck paths below.
		string spine = "mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/";
		foreach (string side in new[] { "Left", "Right" })
			Child(s.gameObject, spine + string.Format("mixamorig:{0}Shoulder/mixamorig:{0}Arm/mixamorig:{0}ForeArm/mixamorig:{0}Hand/mixamorig:{0}HandIndex1", side), typeof(ParticleSystem));
		GameObject eyes = Child(s.gameObject, spine + "mixamorig:Neck/mixamorig:Head/DeadSkeletonEyes", typeof(AudioSource));
		foreach (string l in new[] { "Spotlight", "light", "light 1", "light 2" }) Child(eyes, l, typeof(Light));
		foreach (string l in new[] { "Cone", "Cone 1" }) Child(eyes, l, typeof(MeshRenderer));
		Child(eyes, "Head Particles", typeof(ParticleSystem));
		Child(s.gameObject, "Drone", typeof(AudioSource), typeof(Light));
		Child(s.gameObject, "Fly", typeof(AudioSource));
		// The first mask covers only bit 0; the second covers only the use layer.
		s.myLayerMask = 1; s.myLayerMask2 = 1 << Rig.UseLayer;
		s.shockSound = s.shockMusic = s.hurtSound = s.alertSound = Clips("bones");
		s.alertLightOn15 = Color.red;
		return s;
	}
	static bool Anim(Component s, string state) { return s.GetComponent<Animator>().GetBool(state); }

	[Fact]
	public void DeadSkeletonWakesNearWalksStrikesAndIsBlindedByACloseFlash() {
		DeadSkeletonAI first = null, second = null;
		Health health = Dungeon(1, () => {
			// Both wait at z 2.5, 1.2 apart on x, but only the first one wakes at 177.
			first = DeadSkeleton(0, 2.5f, 0.5f);
			second = DeadSkeleton(1.2f, 2.5f, 0.5f);
			first.listening = second.listening = true;
		});
		Rig.Player.transform.parent = null;
		Host.Run(1);
		Assert.False(Anim(first, "Scare") || Anim(second, "Scare"));
		// Zeroing the cooldown lets a wake happen within the next two frames.
		Use.deadSkeletonTimer = 0;
		Host.Step(2);
		Assert.True(Anim(first, "Scare") && Use.deadSkeletonAwake);
		Assert.False(Anim(second, "Scare"));
		Vector3 at = first.transform.position;
		Host.Run(4.5f);
		// After waking it stays in place for at least 4.5 s, then walks by the 6 s mark.
		Assert.Equal(at, first.transform.position);
		Host.Run(1.5f);
		Assert.True(Anim(first, "Walk"));
		Spark();
		// The first flash does not blind it; the second one at 189 does.
		Assert.False(Anim(first, "Blind"));
		Assert.True(Host.RunUntil(() => health.health < 100, 5));
		// The strike takes exactly 35 and sets the player's Burning particles playing.
		Assert.Equal(65, health.health);
		Assert.True(Rig.Player.transform.Find("Burning").GetComponent<ParticleSystem>().isPlaying);
		Spark();
		Assert.True(Anim(first, "Blind"));
		Assert.Equal(65, first.health);
		Host.Run(5);
		// While blinded it does no further damage over 5 s.
		Assert.Equal(65, health.health);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("System.NullReferenceException"));
	}

	[Fact]
	public void OnLevel9AFlashKillsASkeletonABossTakesTwoAndSkullsSetTheirPace() {
		DeadSkeletonAI normal = null, boss = null;
		// Set before the scene is built, so the level 9 setup reads 15 skulls.
		Inventory.skulls = 15;
		Dungeon(9, () => {
			normal = DeadSkeleton(-0.7f, 1.3f, 1);
			boss = DeadSkeleton(0.7f, 1.3f, 1);
			normal.forceAwake = boss.forceAwake = boss.bossSkeleton = true;
		});
		Rig.Player.GetComponent<Health>().godMode = true;
		Host.Run(5.2f);
		// After 5.2 s the boss moves at speed 2 instead of the 1 it was built with, and its
		// "light" is red.
		Assert.Equal(2, boss.GetComponent<AIPath>().speed);
		Assert.Equal(Color.red, boss.GetComponentsInChildren<Light>().First(l => l.name == "light").color);
		Spark();
		Assert.True(Anim(normal, "Dead"));
		// One flash kills the normal skeleton and takes the boss to 30 health. The shared
		// deadSkeletonAwake flag is false afterwards.
		Assert.False(Anim(boss, "Dead") || Use.deadSkeletonAwake);
		Assert.Equal(30, boss.health);
		Host.Run(11);
		Spark();
		// A second flash 11 s later kills the boss.
		Assert.True(Anim(boss, "Dead"));
	}

	[Fact]
	public void StandingSkeletonMovesOnlyWhileLookedAwayAndShocksUpClose() {
		SkeletonAI s = null;
		Health health = Dungeon(2, () => {
			s = Monster<SkeletonAI>("Skeleton", 0, 3);
			// Faces back toward the player.
			s.transform.rotation = Quaternion.Euler(0, 180, 0);
			Child(s.gameObject, "model/sub02", typeof(MeshRenderer));
			Child(s.gameObject, "Border", typeof(Query));
			s.myLayerMask = 1; s.shock1Sound = Clips("crack");
		});
		// These are set after the scene build, so they override whatever the Skeleton script set
		// up.
		s.dummySkeleton = false; s.awake = true; s.GetComponent<AIPath>().enabled = true;
		Host.Run(2);
		// While watched it stays at z 3 for 2 s.
		Assert.Equal(3, s.transform.position.z);
		Look(180);
		Host.Run(1);
		Assert.True(s.transform.position.z < 2.5f);
		// Looking away lets it close in to under 1.2; health stays at 100 until the player turns
		// back.
		Assert.True(Host.RunUntil(() => s.transform.position.z < 1.2f, 5));
		Assert.Equal(100, health.health);
		Look(180);
		Host.Step();
		// Turning to face it up close costs 50 in one frame.
		Assert.Equal(50, health.health);
	}

	[Fact]
	public void DeadSkeletonCooldownPausesWhileMaryOrTheGhostIsThere() {
		GameObject ghost = null;
		// An active object named "Ghost" in the scene is what the cooldown checks for.
		Dungeon(1, () => ghost = new GameObject("Ghost"));
		Use.deadSkeletonTimer = 10;
		Host.Run(1);
		// With the ghost present the cooldown does not run at all.
		Assert.Equal(10, Use.deadSkeletonTimer);
		ghost.SetActive(false);
		Host.Run(2);
		// With the ghost gone, 2 s take the timer from 10 to about 8.
		Assert.InRange(Use.deadSkeletonTimer, 7.9f, 8.1f);
		Use.deadSkeletonAwake = true;
		Host.Run(1);
		// The awake flag also stops the timer.
		Assert.InRange(Use.deadSkeletonTimer, 7.9f, 8.1f);
	}

	[Fact]
	public void GirlBehindScaresOnlyWithoutCandleAndHerLungeHurts() {
		GirlAI girl = null;
		Health health = Dungeon(3, () => {
			// Scene-level meshes and the light the girl script finds by name.
			foreach (string n in new[] { "Girl02Mesh", "Girl02ShortDressMesh" }) new GameObject(n, typeof(SkinnedMeshRenderer));
			new GameObject("Girl Light", typeof(Light)).GetComponent<Light>().enabled = false;
			girl = Monster<GirlAI>("Girl", 0, -2.5f);
			Child(girl.gameObject, "Border", typeof(MeshRenderer), typeof(BoxCollider));
			girl.myLayerMask = 1; girl.shock1Sound = girl.shock2Sound = girl.shock3Sound = Clips("shock");
		});
		girl.girlAction = 0;
		Candle candle = Rig.Camera.Find("Candle").GetComponent<Candle>();
		candle.candleLight = true;
		// Turning round faces the girl, who stands behind at z -2.5.
		Look(180);
		Host.Run(1);
		// With the candle lit, the girl light stays off after 1 s.
		Assert.False(GameObject.Find("Girl Light").GetComponent<Light>().enabled);
		candle.candleLight = false;
		Host.Step();
		// Without the candle, the next frame puts her in action 3.
		Assert.Equal(3, girl.girlAction);
		Assert.True(Host.RunUntil(() => !girl.gameObject.activeSelf, 1));
		// Her lunge takes 10 and she is gone within a second.
		Assert.Equal(90, health.health);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CandleLightDecidesWhatTheGhostLadyBabyAndShadowCorpseDo(bool lit) {
		GhostLady lady = null; Baby baby = null; ShadowCorpse shadow = null;
		Health health = Dungeon(6, () => {
			// Speed 0 keeps the lady in place at 1.2, 1.2.
			lady = Monster<GhostLady>("GhostLady", 1.2f, 1.2f, 0);
			foreach (string n in new[] { "GhostFaceCover", "GhostBody", "GhostDress" }) Child(lady.gameObject, n, typeof(SkinnedMeshRenderer));
			baby = Monster<Baby>("Baby", -0.8f, 0.8f);
			baby.GetComponent<CharacterController>().radius = 0.2f;
			baby.babyScream = baby.babyExplode = Clips("baby")[0];
			baby.bloodExplode = Host.Prefab(new GameObject("Blood"));
			// The Spawner is disabled so it spawns nothing while babyIndex is read.
			new GameObject("Spawner").AddComponent<Spawner>().enabled = false;
			shadow = Monster<ShadowCorpse>("ShadowCorpse", 0, -2.5f);
			Child(shadow.gameObject, "baseMesh", typeof(SkinnedMeshRenderer));
		});
		Rig.Camera.Find("Candle").GetComponent<Candle>().candleLight = lit;
		Host.Run(2);
		// With the candle lit, the lady's body and the corpse mesh are hidden.
		Assert.Equal(!lit, lady.transform.Find("GhostBody").GetComponent<Renderer>().enabled);
		Assert.Equal(!lit, shadow.transform.Find("baseMesh").GetComponent<Renderer>().enabled);
		Assert.Equal(lit ? 4 : 1, lady.ghostLadyAction);
		Assert.Equal(lit ? 3 : 0, baby.babyAction);
		Host.Run(6);
		// baby == null uses Unity's overloaded equality, which is true once the object has been
		// destroyed.
		Assert.Equal(lit, baby == null);
		Assert.Equal(lit ? -1 : 0, GameObject.Find("Spawner").GetComponent<Spawner>().babyIndex);
		// Lit, exactly 25 health is left; unlit, anything from 0 to 50.
		Assert.InRange(health.health, lit ? 25 : 0, lit ? 25 : 50);
	}

	[Fact]
	public void GhostShowsOnlyInTheFlashAndKillsOnContactMistHurtsOnce() {
		GhostAI ghost = null; MistAI mist = null;
		Health health = Dungeon(4, () => {
			ghost = Monster<GhostAI>("Ghost", -3, 3);
			Child(ghost.gameObject, "model", typeof(AudioSource));
			Child(ghost.gameObject, "model/mesh");
			// The death camera starts inactive; GameObject.Find at 325 only finds active objects,
			// so a hit there means the death turned it on.
			Child(new GameObject("GhostDeathCamera"), "Camera").SetActive(false);
			mist = Monster<MistAI>("Mist", 4, -4);
		});
		Host.Run(1);
		Assert.False(On(ghost, "model/mesh"));
		Spark();
		// The mesh shows only during the flash and is off again 0.5 s later.
		Assert.True(On(ghost, "model/mesh"));
		Host.Run(0.5f);
		Assert.False(On(ghost, "model/mesh"));
		Assert.True(Host.RunUntil(() => health.dead, 5));
		Assert.NotNull(GameObject.Find("GhostDeathCamera/Camera"));
		// The mist deactivates within 10 s of the ghost death.
		Assert.True(Host.RunUntil(() => !mist.gameObject.activeSelf, 10));
	}
}
