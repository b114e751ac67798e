/*
 * Builds the hotel floor of the Main scene in code at a chosen level, then checks what the level
 * code does with it. The checks cover the wake-up, which rooms and lights stay active, and the key
 * and prompt lines. They also cover the doors, triggers and projector that set each level's scare
 * flag and free the lift, and how the room objects answer clicks. O finds or creates objects by
 * slash path, so Hotel's base floor and each test's extra builder can share parents. Go moves the
 * player along x onto triggers, and Click aims at an object and fires. The scare and film flags
 * set in PlayerPrefs before Hotel decide which setup a level runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hotel floor (Main with ThePlayer02): the wake-up, each level's setup and scares, the room objects.</summary>
public class HotelTests : World {
	/// <summary>
	/// The clip has s*1000 samples at 1000 Hz, so it lasts s seconds: 2 by default, 3 for the TV
	/// video.
	/// </summary>
	static AudioClip Clip(string n, float s = 2) { return AudioClip.Create(n, (int)(s * 1000), 1, 1000, false); }
	static QueryDisplay Q { get { return Rig.Manager.GetComponent<QueryDisplay>(); } }
	static TextDisplay T { get { return Rig.Manager.GetComponent<TextDisplay>(); } }
	/// <summary>
	/// GameObject.Find returns only active objects, so Active is false for an object that exists
	/// but is switched off.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	/// <summary>Finds or makes the object at a path, adding the components it lacks; a new source gets a clip named after its object.</summary>
	static GameObject O(string path, params Type[] types) { return O(null, path, types); }
	/// <summary>
	/// Walks the path one name at a time. At the root, a leading slash limits GameObject.Find to
	/// top-level objects; below it, FindChild looks only among direct children. A missing step is
	/// created under the current parent at zero local position. A second call with the same path
	/// returns the same object and adds no duplicate components.
	/// </summary>
	static GameObject O(Transform t, string path, params Type[] types) {
		foreach (string n in path.Split('/')) {
			GameObject f = t == null ? GameObject.Find("/" + n) : t.FindChild(n) ? t.FindChild(n).gameObject : null;
			if (f == null) { f = new GameObject(n); f.transform.parent = t; f.transform.localPosition = Vector3.zero; }
			t = f.transform;
		}
		foreach (Type ty in types) if (t.GetComponent(ty) == null) {
			Component c = t.gameObject.AddComponent(ty);
			// Host.Sounds entries read as object then clip, so a source's own sound shows as "Room
			// 313 Audio: Room 313 Audio".
			if (c is AudioSource) ((AudioSource)c).clip = Clip(t.name);
		}
		return t.gameObject;
	}
	static GameObject Trigger(string path, float x, params Type[] types) {
		GameObject g = O(path, types);
		// Triggers sit along x at height 1, where Go puts the player; the Exit Blocker is at -5.
		g.transform.position = new Vector3(x, 1, 0);
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g;
	}
	static Animation Anim(string path, params string[] clips) {
		Animation a = O(path, typeof(Animation)).GetComponent<Animation>();
		a.playAutomatically = false;
		foreach (string c in clips) a.AddClip(c, 1);
		return a;
	}
	static Door WoodDoor(string parent, int room) {
		Anim(parent + "/Pivot", "wood-door-open", "wood-door-close", "wood-door-open-whisper");
		Door d = O(parent + "/Pivot/Wood Door Main", typeof(AudioSource), typeof(MeshCollider), typeof(Door)).GetComponent<Door>();
		// Every wood door starts locked with its room number, so any door that opens in a test was
		// unlocked by the level code.
		d.roomNumber = room; d.locked = true;
		d.openDoorSound = new[] { Clip("door-open") }; d.lockedDoorSound = Clip("door-locked");
		return d;
	}
	/// <summary>
	/// A material whose movie texture lasts 3, used for the TV's video and its static.
	/// </summary>
	static Material Movie(string n) { Material m = new Material { name = n }; m.mainTexture = new MovieTexture { name = n, duration = 3 }; return m; }

	/// <summary>Loads Main at a level with what Interactions' Start looks up on the floor, plus extra; the displays keep their lines for reading.</summary>
	static void Hotel(int level, Action extra = null) {
		Rig.Scene("Main", level, () => {
			// These rooms all start active; the asserts then read which of them the level switched
			// off.
			foreach (string r in new[] { "313", "304", "311", "302", "306", "308" }) O("Room " + r);
			O("Room 307/Curtains/___DUMMY_Curtains/Tulle", typeof(AudioSource));
			O("Room 307/Shower", typeof(Query)).GetComponent<Query>().queryText = new[] { "Someone was just in here..." };
			O("RockingChair/bear", typeof(AudioSource)); O("RockingChair", typeof(AudioSource));
			O("306 Audio", typeof(AudioSource)); O("Room 306/306 Trigger"); O("Room 306/light-rays");
			foreach (string n in new[] { "Hallway Fire", "Pillar Fire 01", "Pillar Fire 02", "Pillar Fire 03" }) O(n, typeof(AudioSource));
			foreach (string n in new[] { "Lights", "Lights Off", "Hallway Ball" }) O(n);
			for (int i = 1; i <= 4; i++) {
				O("Hallway Pictures/Picture " + i, typeof(RandomPainting)).GetComponent<RandomPainting>().cryingPainting = new Texture { name = "crying" };
				O("Hallway Pictures/Picture " + i + "/Mesh/Frame/Painting01", typeof(MeshRenderer));
				O("Hallway Pictures/Picture " + i + "/Mesh/Frame", typeof(AudioSource));
			}
			O("Set/Static", typeof(MeshRenderer), typeof(AudioSource)); O("Set/Static/Spotlight", typeof(Light)).GetComponent<Light>().enabled = false;
			TV tv = O("Set/TV", typeof(TV), typeof(ParticleSystem), typeof(BoxCollider)).GetComponent<TV>();
			// The video and level-4 video share one material, and their sound is a 3-second clip
			// to match the movie's duration.
			tv.tvOn = tv.tvOn04 = Movie("video"); tv.tvStatic = Movie("static"); tv.tvOff = new Material();
			tv.vid01Sound = tv.vid04Sound = Clip("video", 3);
			// This object's BoxCollider is the one LiftFree reads.
			O("Elevator Door", typeof(Animation), typeof(BoxCollider), typeof(Door));
			Trigger("Exit Blocker", -5, typeof(ExitBlocker));
			if (extra != null) extra();
		});
		Q.enabled = false; T.enabled = false;
	}
	static void Projector() {
		O("Cinema/Projector Screen", typeof(MeshRenderer));
		Transform p = O("Cinema/Projector", typeof(AudioSource), typeof(FilmProjector), typeof(Animation)).transform;
		p.GetComponent<AudioSource>().loop = true;
		O(p, "Projector Spotlight", typeof(Light), typeof(AudioSource)); O(p, "Projector Spotlight/Cone", typeof(MeshRenderer)); O(p, "Projector Spotlight/Dust", typeof(ParticleSystem));
		foreach (string r in new[] { "Reel 01/a", "Reel 02/a", "Mesh/Film Group/a" }) O(p, r, typeof(MeshRenderer));
	}
	/// <summary>
	/// Aims the player at g and presses then releases Fire1 over two steps. It then moves g 90 up,
	/// so g no longer sits in front of the player for the next Click.
	/// </summary>
	static void Click(GameObject g) { Rig.InFront(g); Input.Hold("Fire1"); Host.Step(); Input.Release("Fire1"); Host.Step(); g.transform.position = new Vector3(0, 90, 0); }
	static void Go(float x) { Rig.Player.transform.position = new Vector3(x, 1.1f, 0); Host.Step(2); }
	/// <summary>
	/// True when the Elevator Door's collider is enabled; each test expects it off before the
	/// level's scare is done and on after.
	/// </summary>
	static bool LiftFree { get { return GameObject.Find("Elevator Door").GetComponent<Collider>().enabled; } }

	[Fact]
	public void FloorTwoWakesAfterTheFadeAndTheGirlRunFreesTheLift() {
		// Level2Scare at 0 selects the first-visit setup; the girl run is expected to set it to 1.
		PlayerPrefs.SetInt("Level2Scare", 0);
		Hotel(2, () => {
			WoodDoor("Room 313/Wood Door", 313); WoodDoor("Room 312/Wood Door", 312);
			Trigger("GirlRun Trigger", 5, typeof(GirlRun));
			O("Room 313 Audio", typeof(AudioSource)); Anim("Beachball", "beachball"); Anim("GirlRunGroup", "girl-run"); O("GirlPray02");
		});
		AudioSource alarm = GameObject.Find("Alarm").GetComponent<AudioSource>();
		Assert.True(alarm.isPlaying);
		Assert.False(Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled);
		// A 7.5 run covers the wake-up: by then the alarm has stopped and walking is enabled
		// again.
		Host.Run(7.5f);
		Assert.False(alarm.isPlaying);
		Assert.True(Rig.Player.GetComponent<FPSWalkerEnhanced>().enabled);
		// The first text line spans two lines; the second names the room key.
		Assert.Contains("\n", T.foundNotes[0]);
		Assert.Equal("YOU HAVE THE KEY TO ROOM 313", T.foundNotes[1]);
		Assert.True(Active("Room 313") && Active("Room 306") && !Active("Room 304") && !Active("Room 306/306 Trigger"));
		// Cleared so the counts below hold only lines from this point on.
		Q.foundNotes.Clear();

		Go(-5); // the lift is blocked while room 313 is unseen
		Assert.Equal("What is in Room 313 I wonder...", Q.foundNotes.Single());
		Assert.False(LiftFree);
		Go(0);
		Door d312 = GameObject.Find("Room 312/Wood Door/Pivot/Wood Door Main").GetComponent<Door>();
		Click(d312.gameObject); // locked: a line and the locked sound, no opening
		Assert.False(d312.open);
		// Two lines: the Exit Blocker's prompt and the locked door's.
		Assert.Equal(2, Q.foundNotes.Count);
		Assert.Contains("Wood Door Main: door-locked", Host.Sounds);

		Door d313 = GameObject.Find("Room 313/Wood Door/Pivot/Wood Door Main").GetComponent<Door>();
		// WoodDoor locked this door, so the level setup is what unlocked 313.
		Assert.False(d313.locked);
		Click(d313.gameObject);
		Assert.True(d313.open);
		Assert.Contains("Room 313 Audio: Room 313 Audio", Host.Sounds);
		// X 5 is the GirlRun Trigger.
		Go(5);
		Assert.Contains("GirlRunGroup: girl-run", Host.Animations);
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Scare"));
		Assert.True(LiftFree);
	}

	static readonly string[] Recovery = { "I'm...", "...", "Why won't this end...", "I've been having the same nightmare...", "What a terrible dream...", "Oh my god..." };

	[Theory]
	[InlineData(1, 0)]
	[InlineData(1, 1)]
	[InlineData(0, 0)]
	[InlineData(7, 0)]
	public void EachLevelSetsUpItsFloorOrClosesItOnceTheScareIsDone(int level, int scare) {
		PlayerPrefs.SetInt("Level" + level + "Scare", scare);
		Hotel(level);
		Host.Run(7.5f);
		bool seven = level == 7;
		// With level 0 the Level pref reads 100 and no line is said.
		Assert.Equal(level == 0 ? 100 : level, PlayerPrefs.GetInt("Level"));
		Assert.False(Active("Room 313") || Active("Room 304") || Active("Room 302"));
		// Level 7 keeps rooms 306 and 308 and the fire active, switches off Lights and lights the
		// static spotlight; every other case does the reverse.
		Assert.Equal(seven, Active("Room 306") && Active("Room 308") && Active("Hallway Fire"));
		Assert.Equal(!seven, Active("Lights"));
		Assert.Equal(seven, GameObject.Find("Set/Static/Spotlight").GetComponent<Light>().enabled);
		Assert.Equal(seven ? "GO BACK DOWN TO HELL" : null, T.foundNotes.ElementAtOrDefault(1));
		string first = Q.foundNotes.FirstOrDefault();
		if (level == 0) Assert.Null(first);
		else if (scare == 1) Assert.Contains(first, Recovery);
		else Assert.Equal(seven ? "I need to go back down..." : "What a strange dream...", first);
	}

	[Fact]
	public void Room304OpensWhisperingAndArmsTheLightsOff() {
		PlayerPrefs.SetInt("Level3Scare", 0);
		Hotel(3, () => {
			WoodDoor("Room 304/Wood Door", 304);
			O("Room 304 Audio", typeof(AudioSource));
			Trigger("LightsOff Trigger", 5, typeof(LightsOff)); Trigger("Ritual Trigger", 40, typeof(RitualTrigger));
			O("LightsOff Blocker 01", typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			O("LightsOff Blocker 02", typeof(BoxCollider)).GetComponent<Collider>().enabled = false;
			// The lamp is made by hand under the existing top-level Lights, and O then fills it in
			// by paths relative to the lamp.
			GameObject lamp = new GameObject("Ceiling Lamp"); lamp.transform.parent = GameObject.Find("/Lights").transform;
			foreach (string c in new[] { "Point light", "Spot light", "$$$DUMMY.lamp/Line151" }) O(lamp.transform, "Pivot/Lamp/" + c);
			O(lamp.transform, "Pivot/Lamp", typeof(AudioSource));
		});
		Host.Run(7.5f);
		Assert.Equal("YOU HAVE THE KEY TO ROOM 304", T.foundNotes[1]);
		Go(-5);
		Assert.Contains("I should check out Room 304 before I go down...", Q.foundNotes);
		Assert.False(LiftFree);
		Go(0);
		Door d = GameObject.Find("Room 304/Wood Door/Pivot/Wood Door Main").GetComponent<Door>();
		Click(d.gameObject);
		Assert.Contains("Pivot: wood-door-open-whisper", Host.Animations);
		Assert.Contains("Room 304 Audio: Room 304 Audio", Host.Sounds);
		// Opening 304 arms the LightsOff trigger before the player reaches it at x 5.
		Assert.True(GameObject.Find("LightsOff Trigger").GetComponent<LightsOff>().lightsOffTrigger);
		Go(5);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Scare"));
		Assert.True(LiftFree);
		// The lamp's point light inactive, the camera's Light off and the first blocker on
		// together show the lights-off scare ran.
		Assert.False(Active("Lights/Ceiling Lamp/Pivot/Lamp/Point light"));
		Assert.False(Rig.Camera.FindChild("Light").GetComponent<Light>().enabled);
		Assert.True(GameObject.Find("LightsOff Blocker 01").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void FloorFiveAlwaysHasOneCryingPaintingAndTheFilmFreesTheLift() {
		PlayerPrefs.SetInt("Level4Film", 1); PlayerPrefs.SetInt("Level5Scare", 0);
		// Ten seeds give ten separate random draws, and Single fails if any draw leaves zero or
		// several children named Crying Painting.
		for (int seed = 1; seed <= 10; seed++) {
			UnityEngine.Random.seed = seed;
			Hotel(5, () => {
				Projector();
				O("House/Projector Camera/Film", typeof(MeshRenderer)).GetComponent<Renderer>().material.mainTexture = new MovieTexture { duration = 30 };
				// House/Set starts inactive; running the film is expected to switch it on.
				O("House/Set").SetActive(false);
			});
			Host.Run(7.5f);
			// Cast<Transform> walks the direct children of Hallway Pictures.
			Transform crying = GameObject.Find("Hallway Pictures").transform.Cast<Transform>().Single(c => c.name == "Crying Painting");
			Assert.Equal("crying", crying.FindChild("Mesh/Frame/Painting01").GetComponent<Renderer>().material.mainTexture.name);
		}
		// The loop ends on seed 10's load, which the rest of the test keeps using.
		Assert.Equal("FIND A WAY TO VIEW THE FILM", T.foundNotes[1]);
		Assert.True(Active("Hallway Ball"));
		Go(-5);
		Assert.Contains("I haven't viewed the film yet...", Q.foundNotes);
		Go(0);
		Click(GameObject.Find("Cinema/Projector")); // fits the reel
		Assert.Contains("The film seems to fit perfectly...", Q.foundNotes);
		Assert.False(LiftFree);
		Click(GameObject.Find("Cinema/Projector")); // runs it
		Assert.True(Active("House/Set") && GameObject.Find("Cinema/Projector Screen").GetComponent<Renderer>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Level5Scare"));
		Assert.True(LiftFree);
	}

	[Fact]
	public void FloorSixProjectorTakesOnlyTheFloorFiveFilm() {
		PlayerPrefs.SetInt("Level4Film", 1);
		// Each film state loads a fresh floor. With Level5Film at 0, the two clicks give only the
		// line about film lying around. With 1, they set Level6Scare and switch the ghost on.
		foreach (int film in new[] { 0, 1 }) {
			PlayerPrefs.SetInt("Level5Film", film); PlayerPrefs.SetInt("Level6Scare", 0);
			// The ghost starts inactive, so Active shows whether the projector turned it on.
			Hotel(6, () => { Projector(); O("Ghost Hallway/Ghost").SetActive(false); });
			Host.Run(7.5f);
			Click(GameObject.Find("Cinema/Projector"));
			Click(GameObject.Find("Cinema/Projector"));
			Assert.Equal(film == 0, Q.foundNotes.Contains("There must be some film lying around..."));
			Assert.Equal(film, PlayerPrefs.GetInt("Level6Scare"));
			Assert.Equal(film == 1, Active("Ghost Hallway/Ghost"));
		}
	}

	[Fact]
	public void RoomObjectsWorkWhenUsed() {
		// Both flags are reset so this run's clicks on the lamp and the mirror are the first.
		PlayerPrefs.SetInt("LampScare01", 0); PlayerPrefs.SetInt("MirrorScare01", 0);
		Hotel(2, () => {
			O("Radio", typeof(AudioSource), typeof(Radio)); O("Toilet", typeof(AudioSource), typeof(Toilet));
			O("Basin/Sink", typeof(AudioSource), typeof(Sink)); O("Basin/Sink/simple_sin_002/Water", typeof(ParticleSystem));
			O("Bedside/lamp", typeof(Light), typeof(ParticleSystem)).GetComponent<Light>().enabled = false;
			O("Bedside/Lamp", typeof(Lamp));
			Anim("Draw1", "draw1-open", "draw1-close").gameObject.AddComponent<Draw>();
			O("Mirror", typeof(MeshRenderer), typeof(AudioSource), typeof(MirrorHands));
		});
		Host.Run(7.5f);
		Q.foundNotes.Clear();
		// Each object is clicked once in this order, and Click moves each one 90 up afterwards.
		foreach (string n in new[] { "Set/TV", "Radio", "Toilet", "Basin/Sink", "Draw1", "Mirror", "Room 307/Shower", "Bedside/Lamp" }) Click(GameObject.Find(n));
		Assert.True(GameObject.Find("Set/Static/Spotlight").GetComponent<Light>().enabled);
		Assert.True(GameObject.Find("Radio").GetComponent<AudioSource>().isPlaying && GameObject.Find("Toilet").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("Basin/Sink/simple_sin_002/Water").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(GameObject.Find("Draw1").GetComponent<Draw>().draw1Open);
		// Only the Mirror and the Shower's Query add lines; the other objects only play, light or
		// move.
		Assert.Equal(new[] { "Can't really see myself...", "Someone was just in here..." }, Q.foundNotes);
		Assert.True(GameObject.Find("Room 307/Shower").GetComponent<Query>().queryComplete);
		// Level 2's first lamp, with none lit, is the lamp scare: it stays dark.
		Assert.Equal(1, PlayerPrefs.GetInt("LampScare01"));
		Assert.False(GameObject.Find("Bedside/lamp").GetComponent<Light>().enabled);
		// A second click on the radio stops it.
		Click(GameObject.Find("Radio"));
		Assert.False(GameObject.Find("Radio").GetComponent<AudioSource>().isPlaying);
	}
}
