/*
 * Checks the effect scripts in scenes built by Rig.Scene: hallway lamps and the spark timer kept
 * on the player's Interactions, per-level light colour and wall textures, and a mixed scene
 * covering texture scrolling, flip-book frames, the beachball's bounce, mesh merging and a follow
 * object. Each test builds its objects in the setup callback, then moves time forward with
 * Host.Step, Host.Run or Host.RunUntil. Played sounds are read from Host.Sounds as "object: clip"
 * strings.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;

public class EffectsTests : World {

	/// <summary>
	/// Builds a ceiling with the named lamp under it. The lamp holds an AudioSource, an Animator, a
	/// Sparks particle child and a Pivot whose default looping clip is "lamp-swing", with a looping
	/// "lamp-swing-fast" as well. The ceiling, not the lamp, is moved to `at`, and the mask 1
	/// selects layer 0 only.
	/// </summary>
	static HallwayLamp Lamp(string name, Vector3 at) {
		GameObject ceiling = new GameObject("Ceiling", typeof(MeshRenderer));
		GameObject l = Child(ceiling, name, typeof(AudioSource), typeof(Animator));
		// 2000 samples at 1000 Hz on one channel makes a 2-second clip.
		l.GetComponent<AudioSource>().clip = AudioClip.Create("spark", 2000, 1, 1000, false);
		Child(l, "Sparks", typeof(ParticleSystem));
		Animation an = Child(l, "Pivot", typeof(Animation)).GetComponent<Animation>();
		an.clip = an.AddClip("lamp-swing", 2);
		an.clip.wrapMode = WrapMode.Loop;
		an.AddClip("lamp-swing-fast", 1).wrapMode = WrapMode.Loop;
		ceiling.transform.position = at;
		HallwayLamp h = l.AddComponent<HallwayLamp>();
		h.myLayerMask = 1;
		return h;
	}
	static AnimationState Swing(HallwayLamp h) {
		Animation an = h.transform.FindChild("Pivot").GetComponent<Animation>();
		// Single throws unless exactly one clip is playing, so each call also checks that only one
		// swing is running.
		return an.Cast<AnimationState>().Single(s => an.IsPlaying(s.name));
	}

	[Fact]
	public void LampsSwingPerLevelAndATrapLampSparksOnTheSharedTimer() {
		HallwayLamp ceiling = null, hallway = null;
		Rig.Scene("Main", 6, () => { ceiling = Lamp("Ceiling Lamp", new Vector3(-0.3f, 2.5f, 2)); hallway = Lamp("Hallway Lamp", new Vector3(0.3f, 2.5f, 2)); });
		// On level 6 the "Ceiling Lamp" is expected to use the fast swing at speed 1 to 1.2, and
		// the "Hallway Lamp" the plain swing at 0.5 to 1.5.
		Assert.Equal("lamp-swing-fast", Swing(ceiling).name);
		Assert.InRange(Swing(ceiling).speed, 1, 1.2f);
		Assert.Equal("lamp-swing", Swing(hallway).name);
		Assert.InRange(Swing(hallway).speed, 0.5f, 1.5f);
		// With Level6Scare set, the same level is expected to give the ceiling lamp the plain
		// swing.
		PlayerPrefs.SetInt("Level6Scare", 1);
		Rig.Scene("Main", 6, () => ceiling = Lamp("Ceiling Lamp", Vector3.zero));
		Assert.Equal("lamp-swing", Swing(ceiling).name);

		HallwayLamp trap = null;
		Rig.Scene("Dungeon", 6, () => {
			Rig.Player.GetComponent<FPSWalkerEnhanced>().walkSpeed = 1;
			trap = Lamp("Hallway Lamp", new Vector3(0, 2.5f, 2));
			trap.trapLamp = true;
		});
		Interactions use = Rig.Player.GetComponent<Interactions>();
		// The timer is read before any time passes; the spark must come within ten seconds after
		// that value.
		float wait = use.sparkTimer;
		Assert.True(Host.RunUntil(() => Host.Sounds.Contains("Hallway Lamp: spark"), wait + 10));
		Assert.InRange(Time.time, wait, wait + 10);
		// After the spark, the timer is expected to be reset to between 279 and 360.
		Assert.InRange(use.sparkTimer, 279, 360);
		Assert.True(trap.GetComponent<Animator>().GetBool("sparks"));
		Assert.True(trap.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.True(HeartRate.heartShock);
		// Running to one second short of the new timer value must bring no second spark, and the
		// sparks flag must be off again.
		Host.Run(use.sparkTimer - 1);
		Assert.Single(Host.Sounds, s => s == "Hallway Lamp: spark");
		Assert.False(trap.GetComponent<Animator>().GetBool("sparks"));
		// A lit candle keeps the lamp quiet.
		Rig.Camera.FindChild("Candle").GetComponent<Candle>().candleLight = true;
		Host.Run(60);
		Assert.Single(Host.Sounds, s => s == "Hallway Lamp: spark");
	}

	[Theory]
	[InlineData(1, 255, 0, 0, "L1")]
	[InlineData(5, 0, 255, 0, "L2")]
	[InlineData(6, 0, 0, 255, "L3")]
	[InlineData(7, 128, 128, 128, null)]
	[InlineData(0, 255, 255, 255, null)]
	public void LightColourAndWallTexturesPerLevel(int level, byte r, byte g, byte b, string textures) {
		Light light = null; Renderer wall = null;
		Rig.Scene("Dungeon", level, () => {
			LightChange lc = new GameObject("Light", typeof(Light)).AddComponent<LightChange>();
			light = lc.GetComponent<Light>();
			lc.level1 = new Color32(255, 0, 0, 255); lc.level5 = new Color32(0, 255, 0, 255); lc.level6 = new Color32(0, 0, 255, 255); lc.level7 = new Color32(128, 128, 128, 255);
			WallTexture w = new GameObject("Wall", typeof(MeshRenderer)).AddComponent<WallTexture>();
			wall = w.GetComponent<Renderer>();
			// Each texture is named "L", then the field name's seventh character, then everything
			// after it; a field whose seventh character is '2' and which ends in "_NRM" gives
			// "L2_NRM".
			foreach (var f in typeof(WallTexture).GetFields().Where(f => f.FieldType == typeof(Texture)))
				f.SetValue(w, new Texture { name = "L" + f.Name.Substring(6, 1) + f.Name.Substring(7) });
		});
		// The cast to Color divides each byte by 255, so 128 becomes about 0.502.
		Assert.Equal((Color)new Color32(r, g, b, 255), light.color);
		string[] maps = { "_MainTex", "_BumpMap", "_ParallaxMap" };
		// Levels 1, 5 and 6 expect the L1, L2 or L3 set on the main, bump and parallax slots;
		// levels 7 and 0 expect all three slots empty.
		Assert.Equal(textures == null ? new string[] { null, null, null } : new[] { textures + "_TEX", textures + "_NRM", textures + "_DISP" },
			maps.Select(m => wall.material.GetTexture(m)).Select(t => t ? t.name : null));
	}

	[Fact]
	public void ScrollingFlipBookBeachballMergedMeshAndFixedFollow() {
		Renderer scroll = null, book = null; GameObject ball = null, merged = null, own = null, follow = null;
		Rig.Scene("Dungeon", 3, () => {
			scroll = new GameObject("Water", typeof(MeshRenderer), typeof(TextureRotate)).GetComponent<Renderer>();
			TextureSwapAnimator sw = new GameObject("Screen", typeof(MeshRenderer)).AddComponent<TextureSwapAnimator>();
			sw.frames = Enumerable.Range(0, 3).Select(i => new Texture2D(1, 1) { name = "f" + i }).ToArray();
			book = sw.GetComponent<Renderer>();
			ball = new GameObject("Beachball", typeof(AudioSource), typeof(Animation));
			ball.GetComponent<AudioSource>().clip = AudioClip.Create("bounce", 500, 1, 1000, false);
			ball.AddComponent<BeachballBounce>().girlGiggle = AudioClip.Create("giggle", 500, 1, 1000, false);
			ball.GetComponent<Animation>().clip = ball.GetComponent<Animation>().AddClip("ball", 2, "0.5:Bounce", "1:elevatorBounceShock", "1.5:elevatorBounce");
			merged = new GameObject("Merged");
			merged.AddComponent<MeshMerger>();
			for (int k = 0; k < 2; k++) {
				GameObject part = Child(merged, "Part" + k, typeof(MeshFilter), typeof(MeshRenderer));
				// Each part is a single triangle of three vertices, so the merge should give six
				// indices 0 to 5. Part0's three vertices should be weighted to bone 0 and Part1's
				// to bone 1.
				part.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, normals = new Vector3[3], uv = new Vector2[3], triangles = new[] { 0, 1, 2 } };
				part.GetComponent<Renderer>().sharedMaterial = new Material { name = "mat" + k };
			}
			own = new GameObject("Own", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshMerger));
			own.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[3], normals = new Vector3[3], uv = new Vector2[3], triangles = new[] { 0, 1, 2 } };
			follow = new GameObject("Follow", typeof(FollowPlayer));
		});
		Assert.Equal(new[] { 0, 1, 2 }, own.GetComponent<SkinnedMeshRenderer>().sharedMesh.triangles); // its own renderer gives way
		SkinnedMeshRenderer skin = merged.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, skin.sharedMesh.triangles);
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, skin.sharedMesh.boneWeights.Select(w => w.boneIndex0));
		Assert.Equal(new[] { "Part0", "Part1" }, skin.bones.Select(b => b.name));
		// The merged renderer is expected to take the first part's material.
		Assert.Equal("mat0", skin.material.name);
		Assert.All(merged.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
		// The follow object is expected at this fixed point at once, before any time runs.
		Assert.Equal(new Vector3(20.5f, 50, 20.5f), follow.transform.position);
		Host.Run(0.98f); // t = 1.0
		Assert.Equal(0.01f, scroll.material.mainTextureOffset.x, 3);
		Assert.Equal("f1", book.material.mainTexture.name); // frame 10 of 3
		Host.Run(1);
		Assert.Equal(0.02f, scroll.material.mainTextureOffset.x, 3);
		// At t = 2 the frame is 20, and 20 mod 3 = 2.
		Assert.Equal("f2", book.material.mainTexture.name);
		// Sounds played on an object read "name: clip", while sounds played at a point read "at
		// <position>: clip".
		Assert.Equal(new[] { "Beachball: bounce", "at " + Vector3.zero + ": giggle" }, Host.Sounds.Where(s => s.Contains("bounce") || s.Contains("giggle")));
		Assert.True(HeartRate.heartShock);
	}
}
