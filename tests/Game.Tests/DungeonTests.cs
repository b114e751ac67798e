/*
 * Builds the Dungeon scene's objects in code and checks what the level scripts do to them. Each
 * test passes a setup callback to Rig.Scene that creates objects through the Dungeon helpers, then
 * inspects the result, sometimes after Host.Step or Host.Run. Dungeon.Path creates or reuses
 * children along a '/'-separated path, so a script that looks an object up by path finds it. Make,
 * Tagged, ItemSpawn, Spawner, ExitBar and Generators all build on Make and Path. The tests cover
 * generator choice per level, spawn-point room clearing, the lift and secret room hiding objects
 * that overlap them, the Spawner's placement and the per-level monster respawn timers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Dungeon scene's pieces that the level scripts look up by name.</summary>
public static class Dungeon {
	/// <summary>
	/// Layer index for the border colliders; the spawn and lift tests set their masks to 1 &lt;&lt;
	/// BorderLayer, so those masks contain this layer alone.
	/// </summary>
	public const int BorderLayer = 9;

	/// <summary>
	/// The parent is set before the position, so `at` is always a world position whatever the
	/// parent; a null parent leaves the object at the scene root.
	/// </summary>
	public static GameObject Make(string name, Transform parent, Vector3 at, params Type[] types) {
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent;
		go.transform.position = at;
		return go;
	}
	/// <summary>Creates the children along a '/' path (at the parent's place) and adds the types to the last.</summary>
	public static GameObject Path(Transform t, string path, params Type[] types) {
		// Each segment is looked up under the current transform and created only when missing, so
		// shared prefixes reuse the same nodes. For example, "Knocking" followed by
		// "Knocking/Echo" gives one Knocking node with an Echo child.
		foreach (string part in path.Split('/')) {
			Transform c = t.FindChild(part);
			// New nodes sit at the parent's local origin, so every node in the chain shares the
			// start transform's position.
			if (c == null) { c = new GameObject(part).transform; c.parent = t; c.localPosition = Vector3.zero; }
			t = c;
		}
		// Components go only on the last segment, and the intermediate nodes stay bare.
		foreach (Type type in types) t.gameObject.AddComponent(type);
		return t.gameObject;
	}
	/// <summary>
	/// Makes a root object named "&lt;tag&gt; Point", tagged with the tag and turned yaw degrees
	/// about the y axis; the spawn tests use these as points.
	/// </summary>
	public static GameObject Tagged(string tag, Vector3 at, float yaw = 0) {
		GameObject go = Make(tag + " Point", null, at);
		go.tag = tag;
		go.transform.eulerAngles = new Vector3(0, yaw, 0);
		return go;
	}
	/// <summary>
	/// Passes a new named object with the given components to Host.Prefab and returns whatever
	/// Host.Prefab gives back.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types) { return Host.Prefab(new GameObject(name, types)); }
	/// <summary>A dead skeleton with the bones, eyes and lights its AI looks up.</summary>
	static GameObject DeadSkeleton() {
		// DeadSkeletonAI is added only after every child path has been built, so the hierarchy is
		// complete when that component is attached.
		GameObject go = new GameObject("DeadSkeleton", typeof(CharacterController), typeof(Animator), typeof(AIPath), typeof(AudioSource), typeof(ParticleSystem));
		// The trailing '/' lets each bone chain be appended directly to make one full path.
		string spine = "mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/";
		Path(go.transform, "model/sub02", typeof(MeshRenderer));
		// The side name fills every {0}, so the left chain ends in "mixamorig:LeftHandIndex1" and
		// the right one in "mixamorig:RightHandIndex1".
		foreach (string s in new[] { "Left", "Right" })
			Path(go.transform, spine + string.Format("mixamorig:{0}Shoulder/mixamorig:{0}Arm/mixamorig:{0}ForeArm/mixamorig:{0}Hand/mixamorig:{0}HandIndex1", s), typeof(ParticleSystem));
		Transform eyes = Path(go.transform, spine + "mixamorig:Neck/mixamorig:Head/DeadSkeletonEyes", typeof(AudioSource)).transform;
		// The type is picked from the first letter: "Cone" and "Cone 1" get a MeshRenderer, "Head
		// Particles" gets a ParticleSystem, and the spotlight and the three lights get a Light.
		foreach (string n in new[] { "Spotlight", "light", "light 1", "light 2", "Cone", "Cone 1", "Head Particles" })
			Path(eyes, n, n[0] == 'C' ? typeof(MeshRenderer) : n[0] == 'H' ? typeof(ParticleSystem) : typeof(Light));
		Path(go.transform, "Drone", typeof(AudioSource), typeof(Light));
		Path(go.transform, "Fly", typeof(AudioSource));
		go.AddComponent<DeadSkeletonAI>();
		return Host.Prefab(go);
	}
	public static ItemSpawner ItemSpawn(Transform parent, string path) {
		// Path returns the last node, so the tag and the ItemSpawner go on the spawn point itself,
		// not on any object along the way.
		GameObject spawn = Path(parent, path);
		spawn.tag = "ItemSpawn";
		ItemSpawner s = spawn.AddComponent<ItemSpawner>();
		// Both lists hold two freshly made named prefabs each.
		s.itemList = new[] { Prefab("LootGold"), Prefab("LootBag") };
		s.lootList = new[] { Prefab("Candle"), Prefab("Paper") };
		return s;
	}
	/// <summary>The Spawner, its prefabs (a chest with its dials, knocking and item spawn) and the monsters it places, inactive as the scene holds them.</summary>
	public static Spawner Spawner(int skeletons, int chests) {
		Spawner sp = new GameObject("Spawner").AddComponent<Spawner>();
		sp.totalSkeletons = skeletons; sp.totalChests = chests;
		sp.skeleton = Prefab("Skeleton");
		// One dead skeleton prefab fills both Spawner fields.
		sp.deadSkeleton = sp.deadSkeletonPrefab = DeadSkeleton();
		GameObject chest = new GameObject("Chest", typeof(BoxCollider), typeof(AudioSource), typeof(Animation), typeof(ParticleSystem));
		chest.GetComponent<Animation>().AddClip("chest-shake", 1);
		foreach (string n in new[] { "Dial01", "Dial02" }) Path(chest.transform, n, typeof(MeshRenderer));
		// Path reuses the Knocking node for the second entry, so both Knocking and its Echo child
		// end up with an AudioSource.
		foreach (string n in new[] { "Knocking", "Knocking/Echo" }) Path(chest.transform, n, typeof(AudioSource));
		// Each chest carries its own item spawn point, and the placement test later expects it to
		// hold loot.
		ItemSpawn(chest.transform, "Spawn Item");
		chest.AddComponent<Chest>();
		sp.chest = Host.Prefab(chest);
		sp.ExitSwitchPrefab = Prefab("Exit Switch", typeof(BoxCollider), typeof(Animation));
		sp.ExitSwitchPrefab.layer = Rig.UseLayer;
		// Each artifact prefab is named after the artifact and has a Mesh/Point light child plus a
		// child with the same name; the placement test finds the placed artifact through that
		// child name.
		sp.artifactList = new[] { "Key", "Film", "Arm", "Skull" }.Select(n => { GameObject a = Prefab(n, typeof(ItemPickup), typeof(Query)); Path(a.transform, "Mesh/Point light", typeof(Light)); Path(a.transform, n); return a; }).ToArray();
		sp.babyPrefab = Prefab("Baby");
		// Index 0 holds the plain skull and index 1 the gold skull.
		sp.skullHellmodePrefab = new[] { Prefab("Skull", typeof(ItemPickup)), Prefab("Gold Skull", typeof(ItemPickup)) };
		// Each name is both a public Spawner field and, capitalised, the object's name: "girl"
		// becomes "Girl" and "shadowCorpse" becomes "ShadowCorpse". If Spawner has no such field,
		// GetField returns null and the SetValue call throws.
		foreach (string n in new[] { "girl", "mary", "ghost", "mist", "shadowCorpse", "ghostLady" }) {
			GameObject m = new GameObject(char.ToUpper(n[0]) + n.Substring(1));
			// The monsters start inactive, and GameObject.Find skips inactive objects, so the
			// respawn test only finds the ones that were switched on.
			m.SetActive(false);
			typeof(Spawner).GetField(n).SetValue(sp, m);
		}
		return sp;
	}
	/// <summary>The exit's bar blocker and the car lights it switches, for scenes without the whole exit lift.</summary>
	public static ExitBarBlocker ExitBar() {
		Transform exit = new GameObject("Exit").transform;
		// This makes Elevator/On/Point light and Elevator/Off/Point light, each with a Light.
		foreach (string n in new[] { "On", "Off" }) Path(exit, "Elevator/" + n + "/Point light", typeof(Light));
		return Path(exit, "Exit Bar Blocker", typeof(AudioSource), typeof(ExitBarBlocker)).GetComponent<ExitBarBlocker>();
	}
	public static GameObject[] Generators() {
		new GameObject("Level Generator Select", typeof(LevelGeneratorSelect));
		// Indices 0 to 7 are named Level{i}Generator, so 3 gives "Level3Generator", and index 8 is
		// "HellmodeGenerator". The level test's picked column refers to these array indices.
		return Enumerable.Range(0, 9).Select(i => new GameObject(i < 8 ? "Level" + i + "Generator" : "HellmodeGenerator", typeof(RuntimeGeneratorBehaviour))).ToArray();
	}
}

public class DungeonTests : World {
	static GameObject Solid(string name, Vector3 at, int layer = 0) {
		GameObject go = Dungeon.Make(name, null, at, typeof(BoxCollider));
		go.layer = layer;
		return go;
	}
	/// <summary>
	/// Unity only raises trigger events when one of the two objects has a Rigidbody; making it
	/// kinematic keeps the box in place.
	/// </summary>
	static GameObject Trigger(string name, Vector3 at, Vector3 size) {
		GameObject go = Dungeon.Make(name, null, at, typeof(BoxCollider), typeof(Rigidbody));
		go.GetComponent<BoxCollider>().isTrigger = true; go.GetComponent<BoxCollider>().size = size;
		go.GetComponent<Rigidbody>().isKinematic = true;
		return go;
	}

	/// <summary>
	/// Each case pairs a level with the generator index it expects: 2 gives 2, 9 gives 8
	/// (HellmodeGenerator), 100 gives 0 and 8 gives 1.
	/// </summary>
	[Theory]
	[InlineData(2, 2)]
	[InlineData(9, 8)]
	[InlineData(100, 0)]
	[InlineData(8, 1)]
	public void EachLevelPicksItsGeneratorAndASpawnPointClearsTheRoomItsRaysTouch(int level, int picked) {
		Transform east = null, west = null;
		GameObject[] generators = null;
		Rig.Scene("Dungeon", level, () => {
			generators = Dungeon.Generators();
			Dungeon.Make("Spawn Point", null, new Vector3(10, 0.5f, 10)).AddComponent<SpawnCollide>().myLayerMask = 1 << Dungeon.BorderLayer;
			east = new GameObject("Room East").transform; west = new GameObject("Room West").transform;
			// The east border is 0.8 units from the spawn point at x 10 and the west one is 3
			// units away. Only the east room is expected to lose its other children, so the
			// distance decides which room counts as touched.
			Solid("Spawn Border", new Vector3(10.8f, 0.5f, 10), Dungeon.BorderLayer).transform.parent = east;
			Solid("Spawn Border", new Vector3(7, 0.5f, 10), Dungeon.BorderLayer).transform.parent = west;
			foreach (Transform room in new[] { east, west }) foreach (string n in new[] { "Spawn Chest", "Locker", "Exit Switch Spawn" }) Dungeon.Path(room, n);
		});
		// The chosen generator is expected to be renamed "Generator" and to point to itself
		// through levelGenerator.
		Assert.Equal(generators[picked], GameObject.Find("Generator"));
		Assert.Equal(generators[picked], generators[picked].GetComponent<RuntimeGeneratorBehaviour>().levelGenerator);
		// Exactly one of the nine generators is expected to stay active.
		Assert.Equal(new[] { picked }, Enumerable.Range(0, 9).Where(i => generators[i].activeSelf));
		Assert.Equal(new[] { "Spawn Border" }, east.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
		Assert.All(west.Cast<Transform>(), c => Assert.True(c.gameObject.activeSelf));
	}

	[Fact]
	public void LiftAndSecretRoomHideWhatIntrudes() {
		GameObject door = null, ceiling = null, stairs = null;
		Transform secret = null;
		Rig.Scene("Dungeon", 2, () => {
			Dungeon.Generators();
			// The bounds run from x 18.5 to 21.5 and y 0 to 2, and their mask contains only the
			// border layer.
			Trigger("Lift Bounds", new Vector3(20, 1, 0), new Vector3(3, 2, 3)).AddComponent<ElevatorCollision>().myLayerMask = 1 << Dungeon.BorderLayer;
			// The 1-unit door box centred at x 21.8 spans 21.3 to 22.3, so it overlaps the bounds
			// and is expected to be hidden right away.
			door = Solid("Door", new Vector3(21.8f, 1, 0), Dungeon.BorderLayer);
			ceiling = Solid("RoomCeiling", new Vector3(20, 2, 0));
			// The stairs are expected to turn to 180° after three steps and to be hidden after two
			// more.
			stairs = Dungeon.Make("RoomFloorInside", null, new Vector3(20, 0, 1.2f));
			Dungeon.Path(stairs.transform, "Stairs/Stairs Border", typeof(BoxCollider));
			secret = new GameObject("Secret").transform;
			// The check trigger at x 40 overlaps Side02 at x 40.5, which is what is expected to
			// collapse the secret room.
			Trigger("Check", new Vector3(40, 1, 0), Vector3.one).AddComponent<SecretRoomCollision>().transform.parent = secret;
			foreach (string n in new[] { "Bottom", "Steps", "Door Floor", "Door", "BrickWallFloor", "Secret Room Small" }) Dungeon.Path(secret, n);
			// This wall starts inactive and is expected to come back on.
			Dungeon.Path(secret, "NoSecret/Wall").SetActive(false);
			Solid("Side02", new Vector3(40.5f, 1, 0));
		});
		Assert.False(door.activeSelf);
		Host.Step(3);
		Assert.False(ceiling.activeSelf);
		Assert.True(stairs.activeSelf);
		Assert.Equal(180, stairs.transform.eulerAngles.y, 1);
		Host.Step(2);
		Assert.False(stairs.activeSelf);
		Assert.Equal(new[] { "Check", "NoSecret" }, secret.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
		Assert.True(secret.FindChild("NoSecret/Wall").gameObject.activeSelf);
	}

	[Theory]
	[InlineData(2, "Key")]
	[InlineData(5, "Film")]
	public void SpawnerPlacesEachThingOnceAtItsPoints(int level, string artifact) {
		Spawner sp = null;
		ExitBarBlocker bar = null;
		Rig.Scene("Dungeon", level, () => {
			Dungeon.Generators();
			bar = Dungeon.ExitBar();
			sp = Dungeon.Spawner(3, 3);
			// The points sit at x 0, 10, 20, 30 and 40 with yaw 45·i, so the expected skeleton yaw
			// is (x/10·45 + 90) mod 360; for example, x 30 gives 135 + 90 = 225.
			for (int i = 0; i < 5; i++) Dungeon.Tagged("SkeletonSpawn", new Vector3(10 * i, 0.3f, 20), 45 * i);
			// The chest points are 10 units up, but the chests are expected at y 0.
			for (int i = 0; i < 4; i++) Dungeon.Tagged("ChestSpawn", new Vector3(10 * i, 10, -20), 90 * i);
			for (int i = 0; i < 2; i++) Dungeon.Tagged("DeadSkeletonSpawn", new Vector3(10 * i, 0.4f, 30));
			for (int i = 0; i < 3; i++) Dungeon.Tagged("Newspaper", new Vector3(-10 * i, 1, -30)).AddComponent<MeshRenderer>().gameObject.AddComponent<BoxCollider>();
			if (level == 2) for (int i = 0; i < 2; i++) Dungeon.Tagged("ExitSwitch", new Vector3(-10 * i, 1, -40), 30);
			// Path returns "Spawn Item", and its parent's parent is Cabinet, so the Draw goes on
			// Cabinet, two levels above the spawn point.
			Dungeon.ItemSpawn(new GameObject("Room").transform, "Cabinet/Draw1/Spawn Item").transform.parent.parent.gameObject.AddComponent<Draw>();
		});
		Host.Step();
		Transform[] skeletons = sp.transform.Cast<Transform>().Where(t => t.name == "Skeleton").ToArray();
		// Three skeletons on five points, with each x used at most once.
		Assert.Equal(3, skeletons.Select(t => t.position.x).Distinct().Count());
		Assert.All(skeletons, t => { Assert.Equal(0, t.position.y); Assert.Equal((t.position.x / 10 * 45 + 90) % 360, t.eulerAngles.y, 1); });
		Assert.Equal(new[] { 0f, 10f }, sp.deadSkeletonsList.Select(d => d.transform.position.x));
		// On levels below 4, the dead skeletons are expected to have their AIPath disabled.
		Assert.All(sp.deadSkeletonsList, d => Assert.Equal(level < 4, !d.GetComponent<AIPath>().enabled));
		Chest[] chests = sp.GetComponentsInChildren<Chest>();
		Assert.Equal(3, chests.Select(c => c.transform.position).Where(p => p.y == 0).Distinct().Count());
		Assert.Single(chests.Where(c => c.mimic));
		GameObject found = GameObject.Find("Artifact Item");
		Assert.Equal("ItemSpawn", found.transform.parent.tag);
		Assert.NotNull(found.transform.FindChild(artifact));
		Transform holder = found.transform.parent.parent;
		// The holder is the spawn point's parent: for a chest that is the Chest itself; for the
		// drawer it is Draw1, whose parent Cabinet holds the Draw.
		Assert.True(holder.name == "Chest" ? holder.GetComponent<Chest>().artifactChest : holder.parent.GetComponent<Draw>().artifactChest);
		// Of the three newspapers, exactly one is expected to stay both visible and collidable.
		Assert.Single(GameObject.FindGameObjectsWithTag("Newspaper").Where(n => n.GetComponent<Renderer>().enabled && n.GetComponent<Collider>().enabled));
		Assert.All(GameObject.FindGameObjectsWithTag("ItemSpawn"), p => Assert.NotEmpty(p.transform.Cast<Transform>().Where(t => t.name != "Artifact Item")));
		GameObject exitSwitch = GameObject.Find("ExitSwitch");
		Assert.Equal(level == 2, exitSwitch != null);
		if (exitSwitch) Assert.Equal(exitSwitch.transform.parent.position, exitSwitch.transform.position);
		// Only level 2 has switch points, and there the exit bar is expected to stay closed until
		// the switch is used.
		Assert.Equal(level != 2, bar.exitOpen);
	}

	[Theory]
	[InlineData(6, 121, "Girl,Mary,ShadowCorpse,Baby")]
	[InlineData(3, 101, "Girl,GhostLady")]
	[InlineData(9, 11, "SkullHellmode")]
	public void RespawnTimersBringTheLevelsMonsters(int level, float seconds, string expected) {
		Rig.Scene("Dungeon", level, () => {
			Dungeon.Generators();
			Dungeon.ExitBar();
			Dungeon.Spawner(0, 0);
			Dungeon.Tagged("GirlSpawn", new Vector3(-10, 0, 30));
			Dungeon.Tagged("DeadSkeletonSpawn", new Vector3(5, 0, 30));
			for (int i = 0; i < 3; i++) Dungeon.Tagged("MarySpawn", new Vector3(10 + 10 * i, 0.3f, 0));
		});
		// With the time scale at 10, Host.Run gets seconds / 10; for example, 121 becomes 12.1.
		Time.timeScale = 10;
		Host.Run(seconds / 10);
		string[] names = { "Girl", "Mary", "Ghost", "Mist", "ShadowCorpse", "GhostLady", "Baby", "SkullHellmode", "SkullGoldHellmode" };
		// Found names are joined in the fixed order of the names array, so each expected string
		// has to list them in that order.
		Assert.Equal(expected, string.Join(",", names.Where(n => GameObject.Find(n) != null)));
		// Mary comes at the nearest point more than 15 units from the player; a skull 0.5 up at a dead skeleton's point.
		if (GameObject.Find("Mary")) Assert.Equal(new Vector3(20, 0, 0), GameObject.Find("Mary").transform.position);
		if (level == 9) Assert.Equal(new Vector3(5, 0.5f, 30), GameObject.Find("SkullHellmode").transform.position);
	}
}
