/*
 * Runs the dungeon's item pickups and overlays through the player's Interactions. It covers
 * candles, notes, the newspaper, the artifact and hellmode skulls, the candle's C and B keys, the
 * map toggle and its fog of war, and the states that block both map and pickups. Dungeon loads the
 * Dungeon scene at a level, with the note, newspaper and map cameras built by Overlay, each with a
 * rise and a lower clip. The bare helpers such as Player, Part, Away, Click and Said come through
 * the static imports of Rig and UseTests. GameStats totals are read before acting and compared as
 * differences.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Rig;
using static UseTests;

/// <summary>Items, the candle, the map and its fog, through Interactions and the dungeon's overlay cameras.</summary>
public class ItemTests : World {
	static GameObject Item(string name, int i = 0) {
		var g = Away(Part(name, typeof(ItemPickup), typeof(AudioSource)), i);
		// The pickup clip is "take" plus the item name, which the sound counts below match by
		// suffix.
		g.GetComponent<AudioSource>().clip = Clip("take " + name);
		return g;
	}
	/// <summary>
	/// The component T is added last, after the camera, the Animation and its clips exist.
	/// </summary>
	static T Overlay<T>(string name, string up, string down) where T : Component {
		var g = new GameObject(name, typeof(Camera), typeof(Animation));
		Anims(g, 1, up, down);
		foreach (AnimationState s in g.GetComponent<Animation>()) s.wrapMode = WrapMode.ClampForever;
		return g.AddComponent<T>();
	}

	/// <summary>The dungeon's fog, note, newspaper and map cameras with their backgrounds; the clips hold their last frame.</summary>
	static void Dungeon(int level, Action build) {
		Player(level, "Dungeon", () => {
			new GameObject("FogOfWar", typeof(MeshRenderer));
			var note = Overlay<NoteCam>("Note Camera", "note-up@0:NoteUp@0.8:NoteReady", "note-down@0:NoteNotReady@0.5:NoteDown");
			note.noteTextures = new[] { Tex("page1"), Tex("page2") }; note.noteSound = Clip("paper");
			new GameObject("Note Background Paper", typeof(MeshRenderer)).transform.parent = new GameObject("Note Background", typeof(MeshRenderer)).transform;
			var news = Overlay<NewspaperCam>("News Camera", "newspaper-up@0:NewspaperUp@0.8:NewsReady", "newspaper-down@0:NewsNotReady@0.5:NewspaperDown");
			news.newspaperTextures = Enumerable.Range(1, 7).Select(i => Tex("news" + i)).ToArray(); news.newspaperSound = Clip("rustle");
			new GameObject("News Background", typeof(MeshRenderer));
			var map = Overlay<MapCam>("Map Camera", "map-up@0.8:MapUp", "map-down@0.5:MapDown");
			map.mapOn.normal.background = Tex("map on"); map.mapOff.normal.background = Tex("map off"); map.mapSound = Clip("unfold");
			new GameObject("Map Edge", typeof(MeshRenderer));
			build();
		});
	}

	[Fact]
	public void CandlesAreTakenUpToSixThenTheLineComesAtMostEvery10Seconds() {
		var candles = new GameObject[8];
		// Eight candles, two more than can be carried.
		Dungeon(1, () => { for (int i = 0; i < 8; i++) candles[i] = Item("Candle Item", i); });
		int found = GameStats.totalCandlesFound;
		for (int i = 0; i < 6; i++) {
			// Unity's Destroy takes effect after the frame, so the extra step comes before the
			// null check.
			Rig.InFront(candles[i]); Click(); Host.Step();
			Assert.True(candles[i] == null);
		}
		Assert.Equal(new[] { 6, found + 6, 6 }, new[] { Inventory.candles, GameStats.totalCandlesFound, Host.Sounds.Count(s => s.EndsWith("take Candle Item")) });
		// Two clicks on the seventh candle give one line, because the repeat falls inside the
		// 10-second wait.
		Rig.InFront(candles[6]); Click(); Click();
		Assert.Equal(new[] { "I can only carry 6 candles" }, Said());
		// 9 later a click is still silent; after 1.1 more, 10.1 since the line, it comes again.
		Host.Run(9); Click();
		Assert.Empty(Said());
		Host.Run(1.1f); Click();
		Assert.Equal(new[] { "I can only carry 6 candles" }, Said());
		// Neither extra candle was taken.
		Assert.True(candles[6] != null && candles[7] != null);
		Assert.Equal(6, Inventory.candles);
	}

	[Fact]
	public void NotesAndTheNewspaperComeUpAndAHoldPutsThemDownWhenReady() {
		GameObject[] notes = new GameObject[2];
		GameObject paper = null;
		Dungeon(3, () => {
			notes[0] = Item("Note Item", 0); notes[1] = Item("Note Item", 1);
			paper = Away(Part("Newspaper Item", typeof(MeshRenderer), typeof(BoxCollider), typeof(Newspaper)), 2);
		});
		var page = GameObject.Find("Note Background Paper").GetComponent<Renderer>();
		int read = GameStats.totalNotes, papers = GameStats.totalNewspaper;
		for (int i = 0; i < 2; i++) {
			Rig.InFront(notes[i]); Click(); Host.Step();
			Assert.True(NoteCam.theNote && page.enabled && GameObject.Find("Note Camera").GetComponent<Camera>().enabled);
			// Note i shows page i+1 and raises the note count to i+1; for example, the second note
			// shows page2 with 2 notes.
			Assert.Equal("page" + (i + 1) + " " + (i + 1), page.material.mainTexture.name + " " + Inventory.notes);
			Click();
			Assert.True(NoteCam.theNote); // not ready yet
			// Run(1) passes the note-up clip's 0.8 NoteReady, and the 0.6 after the click passes
			// the note-down clip's 0.5.
			Host.Run(1); Click(); Host.Run(0.6f);
			// Closing also turns off the page and the main camera's blur.
			Assert.False(NoteCam.theNote || page.enabled || Rig.Camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled);
		}
		Assert.Equal(read + 2, GameStats.totalNotes);
		Assert.Equal(2, Host.Sounds.Count(s => s.EndsWith("paper")));
		Rig.InFront(paper); Click(); Host.Step();
		Assert.True(NewspaperCam.theNewspaper && GameObject.Find("News Background").GetComponent<Renderer>().enabled);
		// The newspaper object stays in the scene but is hidden and no longer clickable.
		Assert.False(paper.GetComponent<Renderer>().enabled || paper.GetComponent<Collider>().enabled);
		Assert.Equal("news3", GameObject.Find("News Background").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(new[] { papers + 1, 1 }, new[] { GameStats.totalNewspaper, Inventory.newspaper });
		Host.Run(1); Click();
		Assert.False(NewspaperCam.theNewspaper);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Label \"OPTIONAL NEWSPAPER FOUND\""));
		Assert.Equal(new[] { "This looks really important...", "I should keep hold of it" }, Said());
	}

	[Fact]
	public void TheArtifactIsTakenWithItsPromptAndHellmodeSkullsByWalkingOverThem() {
		GameObject artifact = null;
		Dungeon(6, () => { artifact = Rig.InFront(Item("Artifact Item")); artifact.AddComponent<Query>().queryText = new[] { "Mary's arm..." }; });
		Click(); Host.Step();
		// The click removes the artifact and sets Inventory.artifact to 1, with a button naming
		// the arm and the exit.
		Assert.True(artifact == null && Inventory.artifact == 1);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Button \"MARYS ARM FOUND\nFIND THE EXIT\""));

		// Host.Reset clears the first scene before the hellmode one is built.
		Host.Reset();
		Dungeon(9, () => {
			Rig.Manager.GetComponent<Inventory>().hellmodeLevelUp = Clip("level up");
			for (int i = 0; i < 6; i++) {
				var skull = Item(i % 2 == 0 ? "SkullGoldHellmode" : "SkullHellmode");
				// Skulls lie one per unit along z from 1 to 6, alternating gold and plain, so
				// walking forward reaches them in order.
				skull.transform.position = new Vector3(0, 0.3f, 1 + i);
				skull.AddComponent<BoxCollider>().isTrigger = true;
			}
		});
		Input.SetAxis("Vertical", 1);
		// At 4 skulls, and 0.5 later, there is no level-up sound yet; by the sixth skull it has
		// played exactly once.
		Host.RunUntil(() => Inventory.skulls == 4, 10);
		Host.Run(0.5f);
		Assert.DoesNotContain(Host.Sounds, s => s.EndsWith("level up"));
		Host.RunUntil(() => Inventory.skulls == 6, 5);
		Host.Step();
		Assert.Single(Host.Sounds, s => s.EndsWith("level up"));
	}

	[Fact]
	public void CTakesACandleOrOnlySparksAndBBlowsItOut() {
		Dungeon(1, () => Rig.Camera.Find("Candle").GetComponent<AudioSource>().clip = Clip("flame", 5));
		var candle = Rig.Camera.Find("Candle").GetComponent<Candle>();
		var flash = Rig.Camera.Find("Flash").GetComponent<Light>();
		int sparks = GameStats.totalSparkLight, used = GameStats.totalCandlesUsed, blown = GameStats.totalBtoBlow;
		// With two candles, the first two C presses each light one and use it up, and the third
		// only sparks.
		Inventory.candles = 2;
		for (int i = 0; i < 3; i++) {
			Input.Hold("c"); Host.Step(); Input.Release("c"); Host.Step();
			// The flash is above 3 right after each press and at most 2 after 0.2.
			Assert.True(flash.intensity > 3);
			Assert.Equal(i < 2, candle.candleLight);
			Assert.Equal(i < 2, candle.GetComponent<AudioSource>().isPlaying);
			Assert.Equal(Math.Max(1 - i, 0), Inventory.candles);
			Host.Run(0.2f);
			Assert.False(flash.intensity > 2);
			Input.Hold("b"); Host.Step(); Input.Release("b"); Host.Step();
			Assert.False(candle.candleLight || candle.GetComponent<AudioSource>().isPlaying);
		}
		// Sparks count all three presses, but used and blown count only the two lit candles, so B
		// with no candle lit adds nothing.
		Assert.Equal(new[] { sparks + 3, used + 2, blown + 2 }, new[] { GameStats.totalSparkLight, GameStats.totalCandlesUsed, GameStats.totalBtoBlow });
	}

	/// <summary>
	/// A map button's second quoted part is its background's name, "map on" or "map off"; the
	/// result is null when no such button is drawn.
	/// </summary>
	static string MapButton() { return Host.Drawn.Where(d => d.StartsWith("Button \"Press M for Map\"")).Select(d => d.Split('"')[3]).SingleOrDefault(); }
	static void M() { Input.Hold("Map"); Host.Step(); Input.Release("Map"); Host.Step(); }

	[Fact]
	public void MOpensAndClosesTheMapAndTheFogLiftsAroundThePlayer() {
		GameObject near = null, far = null;
		Dungeon(2, () => {
			Rig.Player.AddComponent<FogOfWarRevealer>();
			near = new GameObject("Icon", typeof(MeshRenderer), typeof(FogOfWarHidden)); near.transform.position = new Vector3(3, 0, 3);
			far = new GameObject("Icon", typeof(MeshRenderer), typeof(FogOfWarHidden)); far.transform.position = new Vector3(0, 0, 12);
		});
		var cam = GameObject.Find("Map Camera").GetComponent<Camera>();
		var edge = GameObject.Find("Map Edge").GetComponent<Renderer>();
		int opened = GameStats.totalMap;
		Assert.Equal("map off", MapButton());
		for (int i = 0; i < 2; i++) {
			// Run(1) passes both the 0.8 up clip and the 0.5 down clip, so the state read
			// afterwards is settled.
			M(); Host.Run(1);
			Assert.True(MapCam.theMap && cam.enabled && edge.enabled);
			Assert.Equal("map on", MapButton());
			M(); Host.Run(1);
			Assert.False(MapCam.theMap || cam.enabled || edge.enabled);
			Assert.Equal("map off", MapButton());
		}
		Assert.Equal(new[] { opened + 2, 2 }, new[] { GameStats.totalMap, Host.Sounds.Count(s => s.EndsWith("unfold")) });
		// The near icon, about 4.2 from the player's start at (3, 3), is revealed; the far one, 12
		// away, is not.
		Assert.True(near.GetComponent<Renderer>().enabled && !far.GetComponent<Renderer>().enabled);
		Rig.Player.transform.position = new Vector3(0, 1.1f, 9);
		// At z 9 the far icon is 3 away, and it must show within one FogOfWar.UpdateInterval plus
		// a 0.03 margin.
		Assert.True(Host.RunUntil(() => far.GetComponent<Renderer>().enabled, FogOfWar.UpdateInterval + 0.03f));
		Rig.Player.transform.position = new Vector3(0, 1.1f, 40);
		Host.Run(1);
		// Moving 40 away leaves both icons shown, so a revealed icon stays revealed.
		Assert.True(near.GetComponent<Renderer>().enabled && far.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void TheMapAndItemsWaitWhileDeadOnTheElevatorOrUnderAnotherOverlay() {
		Dungeon(2, () => Rig.InFront(Item("Candle Item")));
		var use = Rig.Player.GetComponent<Interactions>();
		use.onElevator = true;
		// Two presses while on the elevator give a single wait line.
		M(); M();
		Assert.False(MapCam.theMap);
		Assert.Equal(new[] { "Wait until you get off the elevator..." }, Said());
		Click(); Host.Step();
		Assert.Equal(0, Inventory.candles);
		use.onElevator = false;
		RandomScare.randomScareInProgress = true;
		M();
		Assert.False(MapCam.theMap);
		RandomScare.randomScareInProgress = false;
		// Each gate in turn, death, a note up and a newspaper up, blocks both the map and the
		// pickup, and is lifted before the next.
		foreach (Action<bool> gate in new Action<bool>[] { b => Rig.Player.GetComponent<Health>().dead = b, b => NoteCam.theNote = b, b => NewspaperCam.theNewspaper = b }) {
			gate(true);
			M(); Click(); Host.Step();
			Assert.False(MapCam.theMap);
			Assert.Equal(0, Inventory.candles);
			gate(false);
		}
		// Under the map a candle is not taken either; with nothing up both work.
		M(); Click(); Host.Step();
		Assert.True(MapCam.theMap);
		Assert.Equal(0, Inventory.candles);
		M(); Click(); Host.Step();
		Assert.False(MapCam.theMap);
		Assert.Equal(1, Inventory.candles);
	}
}
