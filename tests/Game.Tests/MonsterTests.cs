using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stands in for the attack clips' "Hit" curve: up while one of the attack states is on.</summary>
public class HitCurve : MonoBehaviour {
	void Update() { Animator a = GetComponent<Animator>(); a.SetFloat("Hit", new[] { "Attack", "PunchRight", "PunchLeft", "SwipeRight", "SwipeLeft" }.Any(a.GetBool) ? 1 : 0); }
}

public class MonsterTests : World {
	static GameObject Child(GameObject p, string path, params Type[] c) {
		foreach (string n in path.Split('/').Take(path.Count(ch => ch == '/'))) p = p.transform.Find(n) != null ? p.transform.Find(n).gameObject : ScareTests.Child(p, n);
		return ScareTests.Child(p, path.Split('/').Last(), c);
	}
	static GameObject Monster(string name, Vector3 at, Type ai) {
		GameObject m = new GameObject(name, typeof(CharacterController), typeof(Animator), typeof(AIPath), typeof(AudioSource), typeof(HitCurve));
		m.transform.parent = new GameObject("Monsters").transform;
		m.transform.position = at;
		m.GetComponent<AIPath>().target = Rig.Player.transform;
		m.AddComponent(ai);
		return m;
	}
	static Health Dungeon(int level, Action build) {
		Rig.Scene("Dungeon", level, () => {
			Rig.Player.AddComponent<MeshRenderer>();
			Rig.Player.transform.parent = new GameObject("Player").transform;
			Rig.Player.GetComponent<Health>().painSounds = ScareTests.Clips("pain");
			build();
		});
		return Rig.Player.GetComponent<Health>();
	}
	static void Look(float yaw) { Input.SetAxis("Mouse X", yaw / 15); Host.Step(); Input.SetAxis("Mouse X", 0); }
	static void Spark() { Input.Hold("c"); Host.Step(); Input.Release("c"); Host.Step(); }

	static MaryAI Mary(Vector3 at) {
		GameObject m = Monster("Mary", at, typeof(MaryAI));
		MaryAI mary = m.GetComponent<MaryAI>();
		mary.myLayerMask = 1 | 1 << Rig.UseLayer;
		mary.maryScreams = ScareTests.Clips("scream"); mary.footsteps = ScareTests.Clips("step");
		m.GetComponent<AudioSource>().clip = AudioClip.Create("chase", 10000, 1, 1000, false);
		Child(m, "Border", typeof(MeshRenderer));
		Child(m, "Camera", typeof(Camera), typeof(AudioSource), typeof(MarySight));
		Child(m, "mary02:Body", typeof(AudioSource));
		return mary;
	}
	internal static GameObject Wall(Vector3 at) {
		GameObject wall = new GameObject("BrickWall", typeof(AudioSource), typeof(ParticleSystem), typeof(BrickWall));
		wall.transform.parent = new GameObject("Secret").transform;
		wall.transform.position = at;
		wall.layer = Rig.UseLayer;
		wall.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.4f);
		wall.GetComponent<BrickWall>().bricksFallSound = ScareTests.Clips("fall").Concat(ScareTests.Clips("fall2")).ToArray();
		wall.GetComponent<BrickWall>().brickScrapeSound = ScareTests.Clips("scrape");
		for (int i = 0; i < 2; i++) {
			GameObject b = Child(wall, "Brick", typeof(Rigidbody), typeof(Brick));
			b.transform.localPosition = new Vector3(i - 0.5f, 0, 0);
			b.GetComponent<Rigidbody>().isKinematic = true; b.GetComponent<Rigidbody>().useGravity = false;
			b.AddComponent<BoxCollider>().size = new Vector3(0.9f, 1.9f, 0.3f);
			b.layer = Rig.UseLayer;
		}
		return wall;
	}
	static Door MetalDoor(Vector3 at) {
		GameObject d = new GameObject("Door", typeof(AudioSource), typeof(ParticleSystem), typeof(Animation));
		d.transform.parent = new GameObject("Doorway").transform;
		d.transform.position = at;
		d.layer = Rig.UseLayer;
		d.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
		Child(d, "Dial01"); Child(d, "Dial02");
		Animation a = d.GetComponent<Animation>();
		a.playAutomatically = false;
		a.AddClip("metal-door-bash", 2, "2:DoorBashOpen"); a.AddClip("metal-door-open", 1); a.AddClip("metal-door-close", 1);
		Door door = d.AddComponent<Door>();
		door.openDoorSound = ScareTests.Clips("open");
		return door;
	}

	static string Trace(params Component[] cs) {
		return Time.time.ToString("0.00") + " player " + Rig.Player.GetComponent<Health>().health + (Rig.Player.GetComponent<Health>().dead ? " DEAD" : "") + " | " + string.Join(" | ", cs.Select(c => c.name + (c.gameObject.activeInHierarchy ? "" : "(off)") + " at " + c.transform.position + " d=" + (c.transform.position - Rig.Player.transform.position).magnitude.ToString("0.00") + " move=" + c.GetComponent<AIPath>().canMove + " sp=" + c.GetComponent<AIPath>().speed + " cc=" + c.GetComponent<CharacterController>().enabled + " " + string.Join(",", c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(bool) || f.FieldType == typeof(float)).Select(f => f.Name + "=" + f.GetValue(c)))));
	}
	static void Watch(float seconds, Action each, params Component[] cs) {
		for (int i = 0; i < seconds * 4; i++) { Host.Run(0.25f); if (each != null) each(); Console.WriteLine(Trace(cs)); }
	}

	[Fact]
	public void ExploreOthers() {
		GirlAI girl = null, girl2 = null;
		Health health = Dungeon(6, () => {
			foreach (string n in new[] { "Girl02Mesh", "Girl02ShortDressMesh" }) new GameObject(n, typeof(SkinnedMeshRenderer));
			new GameObject("Girl Light", typeof(Light));
			foreach (float z in new[] { 2.5f, -2.5f }) {
				GameObject g = Monster("Girl", new Vector3(0, 1, z), typeof(GirlAI));
				Child(g, "Border", typeof(MeshRenderer), typeof(BoxCollider));
				GirlAI ai = g.GetComponent<GirlAI>();
				ai.myLayerMask = 1; ai.shock1Sound = ScareTests.Clips("shock1"); ai.shock2Sound = ScareTests.Clips("shock2"); ai.shock3Sound = ScareTests.Clips("shock3");
				if (girl == null) girl = ai; else girl2 = ai;
			}
		});
		girl.girlAction = 0; girl2.girlAction = 0;
		Host.Echo = true;
		Console.WriteLine("=== girl");
		Watch(3, null, girl, girl2);
		Console.WriteLine("=== turn");
		Look(180);
		Watch(3, null, girl, girl2);
	}

	[Fact]
	public void ExploreCandle() {
		foreach (bool lit in new[] { false, true }) {
			Host.Reset();
			Component lady = null, baby = null, shadow = null, mist = null, ghost = null;
			Health health = Dungeon(6, () => {
				GameObject l = Monster("GhostLady", new Vector3(1.5f, 1, 1.5f), typeof(GhostLady));
				l.AddComponent<MeshRenderer>();
				foreach (string n in new[] { "GhostFaceCover", "GhostBody", "GhostDress" }) Child(l, n, typeof(SkinnedMeshRenderer));
				lady = l.GetComponent<GhostLady>();
				GameObject b = Monster("Baby", new Vector3(-3, 1, 3), typeof(Baby));
				b.GetComponent<CharacterController>().radius = 0.2f;
				Baby bb = b.GetComponent<Baby>(); bb.babyScream = ScareTests.Clips("scream")[0]; bb.babyExplode = ScareTests.Clips("boom")[0];
				bb.bloodExplode = Host.Prefab(new GameObject("Blood"));
				new GameObject("Spawner").AddComponent<Spawner>().enabled = false;
				baby = bb;
				GameObject s = Monster("ShadowCorpse", new Vector3(0, 1, -4), typeof(ShadowCorpse));
				s.AddComponent<ParticleSystem>(); s.AddComponent<MeshRenderer>(); Child(s, "baseMesh", typeof(SkinnedMeshRenderer));
				shadow = s.GetComponent<ShadowCorpse>();
				mist = Monster("Mist", new Vector3(6, 1, -6), typeof(MistAI)).GetComponent<MistAI>();
				GameObject g = Monster("Ghost", new Vector3(-8, 1, -8), typeof(GhostAI));
				g.GetComponent<AIPath>().speed = 1;
				Child(Child(g, "model", typeof(AudioSource)), "mesh");
				ghost = g.GetComponent<GhostAI>();
				Child(new GameObject("GhostDeathCamera"), "Camera").SetActive(false);
			});
			Rig.Camera.Find("Candle").GetComponent<Candle>().candleLight = lit;
			Host.Echo = true;
			Console.WriteLine("=== lit " + lit);
			Watch(12, () => { if (Time.time > 6 && Time.time < 6.3f) Spark(); }, lady, baby, shadow, mist, ghost);
			Host.Echo = false;
		}
	}

	[Fact]
	public void ExploreMary() {
		MaryAI mary = null; Door door = null; GameObject wall = null;
		Health health = Dungeon(1, () => {
			mary = Mary(new Vector3(0, 1, 9));
			door = MetalDoor(new Vector3(0, 1, 6)); door.unlocked = true;
			wall = Wall(new Vector3(0, 1, 3));
		});
		Host.Echo = true;
		Console.WriteLine(string.Join(",", Host.Animations));
		for (int i = 0; i < 80; i++) {
			Host.Run(0.25f);
			Console.WriteLine(string.Join(",", Host.Animations)); Host.Animations.Clear();
			Collider bc = wall.transform.GetChild(0).GetComponent<Collider>(); Bounds bb = bc.bounds; bb.center += Vector3.down * 0.01f;
			Console.WriteLine("overlaps: " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c != bc && c.bounds.Intersects(bb)).Select(c => c.name + c.bounds.min + c.bounds.max) + " self " + bb.min + bb.max));
			Console.WriteLine(Time.time + " mary=" + mary.transform.position + " act=" + mary.maryAction + " blocked=" + mary.blocked + " door open=" + door.open + " wall=" + wall.GetComponent<Collider>().enabled + " brick=" + wall.transform.GetChild(0).position + wall.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic + wall.transform.GetChild(0).GetComponent<Rigidbody>().velocity + " health=" + health.health);
		}
	}
}
