using System;
using UnityEngine;

/// <summary>
/// The player and "Game Manager" as the scenes hold them, on a floor, for the tests.
/// </summary>
public static class Rig {
	public static GameObject Player;
	public static Transform Camera;
	public static GameObject Manager;
	/// <summary>The layer of the objects Interactions looks at; the player's masks see it.</summary>
	public const int UseLayer = 8;

	public static AudioClip Clip(string name, float length = 1) { return AudioClip.Create(name, (int)(length * 1000), 1, 1000, false); }

	/// <summary>Sets Level, builds the scene's standard contents and what build adds, loads it and runs one frame.</summary>
	public static GameObject Scene(string scene, int level, Action build = null) {
		PlayerPrefs.SetInt("Level", level);
		Host.Scene(scene, () => {
			Floor(Vector3.zero, 100);
			Manager = new GameObject("Game Manager", typeof(QueryDisplay), typeof(TextDisplay), typeof(QuitGame), typeof(NoteDisplay), typeof(Inventory));
			new GameObject("Query Display").transform.position = new Vector3(0.5f, 0.35f, 0);
			new GameObject("Text Display").transform.position = new Vector3(0.5f, 0.65f, 0);
			if (scene == "Main") new GameObject("Alarm", typeof(AudioSource)).GetComponent<AudioSource>().clip = Clip("alarm", 30);
			Player = MakePlayer(scene == "Main" || scene == "End" ? "ThePlayer02" : "ThePlayer");
			if (build != null) build();
		});
		Host.Load(Host.Scenes.FindIndex(s => s.Key == scene));
		Host.Step();
		return Player;
	}

	/// <summary>A floor as the rooms hold one: a child of its room.</summary>
	public static GameObject Floor(Vector3 at, float size) {
		GameObject floor = new GameObject("Floor");
		floor.transform.parent = new GameObject("Room").transform;
		floor.transform.position = at + new Vector3(0, -0.5f, 0);
		floor.AddComponent<BoxCollider>().size = new Vector3(size, 1, size);
		return floor;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject MakePlayer(string name) {
		GameObject player = new GameObject(name, typeof(CharacterController), typeof(AudioSource), typeof(Animation));
		player.tag = "Player";
		player.GetComponent<Animation>().AddClip("player-death", 3);
		player.GetComponent<Animation>().AddClip("player-death-sudden", 1);
		player.transform.position = new Vector3(0, 1.1f, 0);
		player.AddComponent<FPSWalkerEnhanced>();
		Health health = player.AddComponent<Health>();
		Interactions use = player.AddComponent<Interactions>();
		use.myLayerMask = 1 << UseLayer;
		foreach (string child in new[] { "Burning", "Dust", "Ember", "Fog" }) Child(player, child, typeof(ParticleSystem));
		foreach (string child in new[] { "Fall Scream", "Music", "Heartbeat", "Grinding" }) Child(player, child, typeof(AudioSource));

		GameObject cam = Child(player, "Main Camera", typeof(Camera), typeof(AudioSource), typeof(Animation), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0.8f, 0);
		cam.GetComponent<Animation>().AddClip("player-walk", 1).wrapMode = WrapMode.Loop;
		cam.AddComponent<SmoothMouseLook>();
		cam.AddComponent<Shake>().camTransform = cam.transform;
		cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		cam.AddComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled = false;
		Child(cam, "Candle", typeof(AudioSource)).AddComponent<Candle>();
		Child(cam, "Flash", typeof(Light)).AddComponent<CameraFlash>();
		Child(cam, "Light", typeof(Light));
		Camera = cam.transform;
		health.heartRate = Child(player, "Heart Rate", typeof(AudioSource));
		health.painSounds = new[] { Clip("pain") };
		return player;
	}

	/// <summary>Puts an object in front of the camera, within Interactions' reach, on the layer it sees, with a collider.</summary>
	public static GameObject InFront(GameObject go, float distance = 0.6f) {
		go.transform.position = Camera.position + Camera.forward * distance;
		go.layer = UseLayer;
		if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		return go;
	}
}
