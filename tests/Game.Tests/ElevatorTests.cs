using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>The Dungeon's lifts as the scene holds them: the car ("Elevator") and the pieces around it that the scripts look up.</summary>
public static class Lift {
	static AudioClip Clip(string name, float length = 1) { return AudioClip.Create(name, (int)(length * 1000), 1, 1000, false); }

	/// <summary>A lift whose car stands at the given height, its floor and its trigger (ElevatorTrigger) inside.</summary>
	public static Elevator Make(string name, Vector3 at, float carY, bool entrance, bool exit) {
		Transform root = Dungeon.Make(name, null, at).transform;
		GameObject car = Dungeon.Make("Elevator", root, new Vector3(at.x, carY, at.z), typeof(AudioSource), typeof(ParticleSystem));
		car.GetComponent<AudioSource>().clip = Clip("elevator-hum", 5);
		Dungeon.Make("Car Floor", car.transform, new Vector3(at.x, carY - 0.5f, at.z), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(2, 1, 2);
		GameObject trigger = Dungeon.Make("Elevator Trigger", car.transform, new Vector3(at.x, carY + 1, at.z), typeof(BoxCollider), typeof(ElevatorTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<BoxCollider>().size = new Vector3(1.8f, 2, 1.8f);
		Dungeon.Make("Elevator Base Trigger", car.transform, car.transform.position, typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
		Dungeon.Path(root, "ShadowCorpseIdle/Corpse");
		Dungeon.Path(root, "Fall Trigger", typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
		Dungeon.Path(root, "Bottom/Sides Smoke", typeof(ParticleSystem));
		Elevator e = car.AddComponent<Elevator>();
		e.elevatorEntrance = entrance; e.elevatorExit = exit;
		e.doorOpen = Clip("door-open"); e.doorClose = Clip("door-close"); e.suddenStop = Clip("sudden-stop");
		return e;
	}
	/// <summary>What the arrival ride's random stops use: body bags in the shaft (seen from a car stopped at 4), the tunnel whisper, Mary crawling.</summary>
	public static void Scares(Elevator e) {
		Transform root = e.transform.parent;
		e.metalStress = Clip("metal-stress"); e.elevatorTwang = Clip("twang"); e.drop = Clip("drop"); e.dropCrash = Clip("crash");
		foreach (string bag in new[] { "BodyBag01", "BodyBag02" }) {
			Transform b = Dungeon.Make(bag, root, root.position + new Vector3(bag == "BodyBag01" ? -0.5f : 0.5f, 6, 3)).transform;
			Dungeon.Path(b, "Mesh", typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
			GameObject chain = Dungeon.Path(b, "Chain", typeof(MeshRenderer), typeof(AudioSource));
			chain.GetComponent<Renderer>().enabled = false; chain.GetComponent<AudioSource>().clip = Clip("chain");
			if (bag == "BodyBag01") {
				Dungeon.Path(b, "Point light", typeof(Light)).GetComponent<Light>().enabled = false;
				GameObject mary = Dungeon.Path(b, "MaryElevatorTrigger", typeof(MeshRenderer));
				mary.GetComponent<Renderer>().enabled = false;
				mary.AddComponent<MaryElevatorTrigger>().shockSound = Clip("shock");
			}
			foreach (Transform c in b) c.gameObject.SetActive(false);
		}
		Dungeon.Make("Look Trigger", root, root.position + new Vector3(0, 6, 3), typeof(MeshRenderer), typeof(ElevatorLookTrigger));
		Dungeon.Path(root, "Top/Sides Tunnels/Side05", typeof(AudioSource)).GetComponent<AudioSource>().clip = Clip("whisper");
		Dungeon.Path(root, "Top/Sides Tunnels/MaryCrawlScare", typeof(Animation)).GetComponent<Animation>().AddClip("mary-crawl", 5);
		Dungeon.Path(root, "Top/Sides Tunnels/MaryCrawlScare/MaryCrawl/Body").SetActive(false);
	}
	/// <summary>The exit lift: the bar blocker beside the car, the car's lights and its wheel (within reach of a player standing in the car, facing +z).</summary>
	public static Elevator Exit(Vector3 at) {
		Elevator e = Make("Exit", at, at.y + 0.2f, false, true);
		Transform car = e.transform;
		Dungeon.Make("Exit Bar Blocker", car.parent, at + new Vector3(0, 1, -1.5f), typeof(AudioSource), typeof(ExitBarBlocker)).GetComponent<AudioSource>().clip = Clip("bar");
		foreach (string n in new[] { "On", "Off" }) Dungeon.Path(car, n + "/Point light", typeof(Light));
		GameObject wheel = Dungeon.Path(car, "Elevator Wheel Group/Elevator Wheel", typeof(AudioSource), typeof(Animation), typeof(Query));
		wheel.transform.position = car.position + new Vector3(0, 1.8f, 0.6f);
		wheel.layer = Rig.UseLayer;
		wheel.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		wheel.GetComponent<AudioSource>().clip = Clip("wheel-unlock", 10);
		wheel.GetComponent<Animation>().AddClip("elevator-wheel-unlock", 1); wheel.GetComponent<Animation>().AddClip("elevator-wheel-turn", 1);
		wheel.GetComponent<Query>().queryText = new[] { "It won't budge..." };
		wheel.AddComponent<ElevatorSwitch>();
		foreach (string n in new[] { "Dial01", "Dial02" }) Dungeon.Path(car, "Elevator Wheel Group/" + n, typeof(MeshRenderer));
		return e;
	}
}

public class ElevatorTests : World {
	static string Lines() { return string.Join(" | ", Host.Drawn.Where(d => d.StartsWith("Label"))); }
	[Fact]
	public void Scratch() {
		Host.Echo = false;
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int seed = 1; seed < 200 && seen.Count < 5; seed++) {
			Host.Reset();
			PlayerPrefs.DeleteAll();
			Elevator lift = null;
			Rig.Scene("Dungeon", 2, () => {
				Random.seed = seed;
				Dungeon.Generators();
				new GameObject("DynamicMap");
				Rig.Manager.AddComponent<Timer>();
				lift = Lift.Make("Elevator Entrance", Vector3.zero, 8, true, false);
				Lift.Scares(lift);
				Rig.Player.transform.position = new Vector3(0, 9.1f, 0);
			});
			float stopAt = -1;
			Host.RunUntil(() => { if (stopAt < 0 && lift.transform.position.y == 4) stopAt = Time.time; return lift.transform.position.y == 0.2f; }, 60);
			if (stopAt < 0) continue;
			Host.Run(2);
			string kind = Host.Log.Any(l => l.Contains("shock")) ? "mary" : Host.Log.Any(l => l.Contains("twang")) ? "drop" : Host.Log.Any(l => l.Contains("whisper")) ? "whisper" : Host.Animations.Any(a => a.Contains("crawl")) ? "crawl" : "stop";
			if (!seen.Add(kind)) continue;
			Console.WriteLine(kind);
			Console.WriteLine("seed " + seed + " stop " + stopAt + " arrive " + Time.time + " y " + lift.transform.position.y + " health " + Rig.Player.GetComponent<Health>().health + " flags " + string.Join("", Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("ElevatorScare0" + i))));
			Console.WriteLine("   " + string.Join("; ", Host.Log.Where(l => !l.Contains("elevator-hum") && !l.Contains("no clip"))));
		}
	}
}
