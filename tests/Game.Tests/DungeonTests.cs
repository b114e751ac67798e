using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Builds the Dungeon scene's pieces that the level scripts look up by name.</summary>
public static class Dungeon {
	public const int BorderLayer = 9;
	public static readonly string[] GeneratorNames = { "Level0Generator", "Level1Generator", "Level2Generator", "Level3Generator", "Level4Generator", "Level5Generator", "Level6Generator", "Level7Generator", "HellmodeGenerator" };

	public static GameObject Make(string name, Transform parent, Vector3 at, params Type[] types) {
		GameObject go = new GameObject(name, types);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = at;
		return go;
	}
	/// <summary>Creates the children along a '/' path (local zero) and adds the types to the last.</summary>
	public static GameObject Path(Transform root, string path, params Type[] types) {
		Transform t = root;
		foreach (string part in path.Split('/')) {
			Transform c = t.FindChild(part);
			if (c == null) { c = new GameObject(part).transform; c.parent = t; c.localPosition = Vector3.zero; }
			t = c;
		}
		foreach (Type type in types) t.gameObject.AddComponent(type);
		return t.gameObject;
	}
	public static GameObject Tagged(string tag, Transform parent, Vector3 at, float yaw = 0) {
		GameObject go = Make(tag + " Point", parent, at);
		go.tag = tag;
		go.transform.eulerAngles = new Vector3(0, yaw, 0);
		return go;
	}
	static GameObject Prefab(string name, params Type[] types) { return Host.Prefab(new GameObject(name, types)); }
	/// <summary>A dead skeleton with the bones, eyes and lights its AI looks up.</summary>
	public static GameObject DeadSkeleton() {
		GameObject go = new GameObject("DeadSkeleton", typeof(CharacterController), typeof(Animator), typeof(AIPath), typeof(AudioSource), typeof(ParticleSystem));
		string spine = "mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/";
		Path(go.transform, "model/sub02", typeof(MeshRenderer));
		foreach (string side in new[] { "Left", "Right" })
			Path(go.transform, spine + string.Format("mixamorig:{0}Shoulder/mixamorig:{0}Arm/mixamorig:{0}ForeArm/mixamorig:{0}Hand/mixamorig:{0}HandIndex1", side), typeof(ParticleSystem));
		Transform eyes = Path(go.transform, spine + "mixamorig:Neck/mixamorig:Head/DeadSkeletonEyes", typeof(AudioSource)).transform;
		foreach (string n in new[] { "Spotlight", "light", "light 1", "light 2" }) Path(eyes, n, typeof(Light));
		foreach (string n in new[] { "Cone", "Cone 1" }) Path(eyes, n, typeof(MeshRenderer));
		Path(eyes, "Head Particles", typeof(ParticleSystem));
		Path(go.transform, "Drone", typeof(AudioSource), typeof(Light));
		Path(go.transform, "Fly", typeof(AudioSource));
		go.AddComponent<DeadSkeletonAI>();
		return Host.Prefab(go);
	}
	/// <summary>A chest as Spawner copies it: dials, the knocking, its item spawn.</summary>
	public static GameObject Chest(GameObject[] items, GameObject[] loot) {
		GameObject go = new GameObject("Chest", typeof(BoxCollider), typeof(AudioSource), typeof(Animation), typeof(ParticleSystem));
		go.GetComponent<Animation>().AddClip("chest-shake", 1);
		foreach (string n in new[] { "Dial01", "Dial02" }) Path(go.transform, n, typeof(MeshRenderer));
		Path(go.transform, "Knocking/Echo", typeof(AudioSource));
		go.transform.FindChild("Knocking").gameObject.AddComponent<AudioSource>();
		GameObject spawn = Path(go.transform, "Spawn Item");
		spawn.tag = "ItemSpawn";
		ItemSpawner s = spawn.AddComponent<ItemSpawner>();
		s.itemList = items; s.lootList = loot;
		go.AddComponent<Chest>();
		return Host.Prefab(go);
	}
	/// <summary>The Spawner with its prefabs and the monsters it places (inactive, as the scene holds them).</summary>
	public static Spawner Spawner(int skeletons, int chests) {
		GameObject[] items = { Prefab("LootGold"), Prefab("LootBag") }, loot = { Prefab("Candle"), Prefab("Paper") };
		Spawner sp = new GameObject("Spawner").AddComponent<Spawner>();
		sp.totalSkeletons = skeletons; sp.totalChests = chests;
		sp.skeleton = Prefab("Skeleton");
		sp.deadSkeleton = sp.deadSkeletonPrefab = DeadSkeleton();
		sp.chest = Chest(items, loot);
		sp.ExitSwitchPrefab = Prefab("Exit Switch", typeof(BoxCollider), typeof(Animation));
		sp.ExitSwitchPrefab.layer = Rig.UseLayer;
		sp.ExitSwitchPrefab.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		sp.artifactList = new[] { "Key", "Film", "Arm", "Skull" }.Select(n => { GameObject a = new GameObject(n, typeof(ItemPickup), typeof(Query)); Path(a.transform, "Mesh/Point light", typeof(Light)); return Host.Prefab(a); }).ToArray();
		sp.babyPrefab = Prefab("Baby");
		sp.skullHellmodePrefab = new[] { Prefab("Skull", typeof(BoxCollider), typeof(ItemPickup)), Prefab("Gold Skull", typeof(BoxCollider), typeof(ItemPickup)) };
		foreach (string n in new[] { "Girl", "Mary", "Ghost", "Mist", "ShadowCorpse", "GhostLady" }) {
			GameObject m = new GameObject(n);
			m.SetActive(false);
			typeof(Spawner).GetField(n == "ShadowCorpse" ? "shadowCorpse" : n == "GhostLady" ? "ghostLady" : n.ToLower()).SetValue(sp, m);
		}
		return sp;
	}
	public static void Generators() {
		new GameObject("Level Generator Select", typeof(LevelGeneratorSelect));
		foreach (string n in GeneratorNames) new GameObject(n, typeof(RuntimeGeneratorBehaviour));
	}
}

public class DungeonTests : World {
	[Fact]
	public void Scratch() {
		Host.Echo = true;
		foreach (int level in new[] { 2, 9 }) {
		Host.Reset();
		Spawner sp = null;
		Rig.Scene("Dungeon", level, () => {
			Dungeon.Generators();
			Transform map = new GameObject("DynamicMap").transform;
			sp = Dungeon.Spawner(3, 3);
			for (int i = 0; i < 5; i++) Dungeon.Tagged("SkeletonSpawn", map, new Vector3(10 * i, 0.3f, 20), 45 * i);
			for (int i = 0; i < 4; i++) Dungeon.Tagged("ChestSpawn", map, new Vector3(10 * i, 10, -20), 90 * i);
			for (int i = 0; i < 2; i++) Dungeon.Tagged("DeadSkeletonSpawn", map, new Vector3(10 * i, 0, 30));
			for (int i = 0; i < 2; i++) Dungeon.Tagged("GirlSpawn", map, new Vector3(-10 * i, 0, 30));
			for (int i = 0; i < 3; i++) { GameObject n = Dungeon.Tagged("Newspaper", map, new Vector3(-10 * i, 1, -30)); n.AddComponent<MeshRenderer>(); n.AddComponent<BoxCollider>(); }
			if (level == 2) for (int i = 0; i < 2; i++) Dungeon.Tagged("ExitSwitch", map, new Vector3(-10 * i, 1, -40), 30);
			GameObject floorSpawn = Dungeon.Path(map, "Room A/Items/Spawn Item"); floorSpawn.tag = "ItemSpawn";
			floorSpawn.AddComponent<ItemSpawner>().itemList = sp.chest.GetComponentsInChildren<ItemSpawner>(true)[0].itemList;
			floorSpawn.GetComponent<ItemSpawner>().lootList = sp.chest.GetComponentsInChildren<ItemSpawner>(true)[0].lootList;
			GameObject exit = Dungeon.Make("Exit", map, Vector3.zero);
			Dungeon.Make("Exit Bar Blocker", exit.transform, Vector3.zero, typeof(AudioSource), typeof(ExitBarBlocker));
			foreach (string n in new[] { "On", "Off" }) Dungeon.Path(exit.transform, "Elevator/" + n + "/Point light", typeof(Light));
		});
		Host.Step(3);
		var sw = System.Diagnostics.Stopwatch.StartNew();
		for (int t = 0; t < 13; t++) {
			Host.Run(10);
			Console.WriteLine((t + 1) * 10 + "s: " + string.Join(",", new[] { "Girl", "Mary", "Ghost", "Mist", "ShadowCorpse", "GhostLady", "Baby", "SkullHellmode", "SkullGoldHellmode" }.Where(n => GameObject.Find(n) != null)));
		}
		Console.WriteLine("ms " + sw.ElapsedMilliseconds);
		Console.WriteLine("level " + level);
		Console.WriteLine("skel points: " + string.Join(";", sp.skeletonSpawnPoints.Select(p => p.transform.position)));
		foreach (Transform c in sp.transform) Console.WriteLine("  " + c.name + " at " + c.position + " yaw " + c.eulerAngles.y + (c.GetComponent<Chest>() ? " mimic " + c.GetComponent<Chest>().mimic + " opt " + c.GetComponent<Chest>().mimicOption + " artifact " + c.GetComponent<Chest>().artifactChest + " items " + string.Join(",", c.FindChild("Spawn Item") ? c.FindChild("Spawn Item").Cast<Transform>().Select(t => t.name) : new string[0]) : ""));
		Console.WriteLine("artifact at " + (GameObject.Find("Artifact Item") ? GameObject.Find("Artifact Item").transform.parent.parent.name : "none"));
		Console.WriteLine("newspapers shown " + GameObject.FindGameObjectsWithTag("Newspaper").Count(n => n.GetComponent<Renderer>().enabled));
		Console.WriteLine("exit switch " + (GameObject.Find("ExitSwitch") ? GameObject.Find("ExitSwitch").transform.position + " " + GameObject.Find("ExitSwitch").transform.eulerAngles.y : "none") + " bar open " + GameObject.Find("Exit Bar Blocker").GetComponent<ExitBarBlocker>().exitOpen);
		Console.WriteLine("floor items " + string.Join(",", GameObject.Find("Room A/Items/Spawn Item").transform.Cast<Transform>().Select(t => t.name)));
		}
	}
}
