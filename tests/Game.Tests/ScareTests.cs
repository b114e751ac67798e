using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScareTests : World {
	internal static AudioClip[] Clips(string name) { return new[] { AudioClip.Create(name, 1000, 1, 1000, false) }; }
	internal static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
	static GameObject Group(string name) { GameObject g = new GameObject(name); Child(g, "Part").SetActive(false); return g; }

	/// <summary>The Dungeon with what RandomScare looks up: HellsHallway (far off, its floor lower), the arrows, the burning group, the visions.</summary>
	static RandomScare Scene(int level) {
		RandomScare scare = null;
		Rig.Scene("Dungeon", level, () => {
			Rig.Player.GetComponent<Health>().painSounds = Clips("pain");
			GameObject hall = new GameObject("HellsHallway");
			hall.transform.position = new Vector3(200, 0, 0);
			Rig.Floor(new Vector3(200, -1, 0), 20);
			Child(hall, "Spotlight", typeof(Light));
			Child(hall, "Beachball Bouncing", typeof(Animation)).GetComponent<Animation>().AddClip("beachball-bounce", 2).wrapMode = WrapMode.Loop;
			GameObject back = Child(hall, "Exit", typeof(TeleportBack));
			back.transform.localPosition = new Vector3(0, -0.5f, 3);
			back.AddComponent<BoxCollider>().isTrigger = true;
			new GameObject("HellsHallway Sound", typeof(AudioSource));
			new GameObject("HellsHallway Singing", typeof(AudioSource));
			foreach (string g in new[] { "Arrow", "Burning Group", "HellVision", "TortureVision", "TVVision", "RockingChairVision", "SacrificeVision", "BabyVision" }) Group(g);
			foreach (string g in new[] { "MaryScare", "YoungMaryScare" }) Child(Group(g), "Camera", typeof(Camera)).SetActive(false);
			Child(Child(Group("TrainVision"), "Tunnels"), "Train", typeof(Animation)).GetComponent<Animation>().AddClip("train", 5);
			scare = new GameObject("Random Scare").AddComponent<RandomScare>();
			scare.randomScareSound = Clips("sting"); scare.whispers = Clips("whisper"); scare.burning = Clips("burn");
			scare.teleportGiggle = Clips("giggle"); scare.maryScareSound = Clips("mary"); scare.hellSound = Clips("hell");
			scare.praySound = Clips("pray"); scare.babySound = Clips("baby"); scare.trainSound = Clips("train");
		});
		return scare;
	}

	static int SeedFor(int roll, int max) { int s = 0; while (new System.Random(s).Next(0, max) != roll) s++; return s; }

	[Fact]
	public void Explore() {
		for (int roll = 0; roll < 12; roll++) {
			Host.Reset();
			RandomScare scare = Scene(7);
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Where am I?");
			Host.Run(2);
			scare.randomScareTimer = 0;
			UnityEngine.Random.seed = SeedFor(roll, 12);
			Host.Log.Clear();
			Host.Echo = true;
			Console.WriteLine("=== roll " + roll);
			for (int i = 0; i < 30; i++) {
				Host.Run(0.25f);
				Console.WriteLine(Time.time + " inprog=" + RandomScare.randomScareInProgress + " far=" + Camera.main.farClipPlane + " flash=" + Camera.main.transform.Find("Flash").GetComponent<Light>().intensity + " walk=" + Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled + " pos=" + Rig.Player.transform.position + " health=" + Rig.Player.GetComponent<Health>().health + " q=" + GameObject.Find("Query Display").transform.position.y + " drawn=" + string.Join(" | ", Host.Drawn.Where(d => !d.StartsWith("Texture \"none"))));
			}
			Host.Echo = false;
		}
	}
}
