/*
 * Drives the game's two ending scenes through the test host. The first test builds the End scene's
 * train, blockers and a row of triggers along z in code. It walks the player through them with Go
 * and checks the ride, the platform and station swaps, and the load of Credits. The second test
 * seeds saved progress in PlayerPrefs, loads Credits and reads the drawn boxes, then skips through
 * ThankYou to Title. Each step's asserts depend on the state the previous move left, so the order
 * of moves matters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The End scene's train and station, the credits and the thank-you card.</summary>
public class EndingTests : World {
	/// <summary>
	/// AudioClip.Create with 2000 samples on one channel at 1000 Hz gives a two-second clip named
	/// n.
	/// </summary>
	static AudioClip Clip(string n) { return AudioClip.Create(n, 2000, 1, 1000, false); }
	static GameObject Make(string name, Transform parent, params Type[] types) {
		GameObject g = new GameObject(name, types);
		g.transform.parent = parent;
		// Any AudioSource passed in gets its own clip named after its object, so the source has
		// something to play.
		if (g.GetComponent<AudioSource>()) g.GetComponent<AudioSource>().clip = Clip(name);
		return g;
	}
	static void Trigger(string name, float z, params Type[] types) {
		GameObject g = Make(name, null, types);
		g.transform.position = new Vector3(0, 1, z);
		// Triggers sit at x 0 along z, so Go reaches one at a time.
		g.AddComponent<BoxCollider>().isTrigger = true;
	}
	/// <summary>
	/// Teleports the player to z at height 1.1, then steps the host so the move takes effect before
	/// any assert.
	/// </summary>
	static void Go(float z) { Rig.Player.transform.position = new Vector3(0, 1.1f, z); Host.Step(2); }
	static bool Solid(string name) { return GameObject.Find(name).GetComponent<Collider>().enabled; }

	[Fact]
	public void TheTrainTakesThePlayerToGreenFieldsAndTheEndLoadsTheCredits() {
		MusicControl.musicDown = false;
		Rig.Scene("End", 8, () => {
			Rig.Player.name = "ThePlayer02";
			GameObject train = Make("Train Group", null, typeof(Animation), typeof(AudioSource), typeof(Train));
			Animation a = train.GetComponent<Animation>();
			a.playAutomatically = false;
			a.AddClip("train-arrive", 10, "2:platformShake", "9:openDoors");
			a.AddClip("train-leave", 60, "5:trainLeave", "20:onTrainText01", "30:onTrainText02", "40:onTrainText03", "59:openDoors02");
			Make("Train", train.transform, typeof(AudioSource)); Make("Theme", train.transform, typeof(AudioSource));
			// The three blockers sit at z 80, beyond every trigger, so only their collider's
			// enabled flag matters, and Solid reads that flag.
			foreach (string n in new[] { "Platform Blocker", "Train Door Blocker 01", "End Game Blocker" }) Make(n, null, typeof(BoxCollider)).transform.position = new Vector3(0, 1, 80);
			// The door and end-game blockers start off; the asserts expect boarding and the end
			// triggers to turn them on.
			GameObject.Find("Train Door Blocker 01").GetComponent<Collider>().enabled = GameObject.Find("End Game Blocker").GetComponent<Collider>().enabled = false;
			Make("Field", Make("Farm", null).transform);
			Make("Level", null); Make("Outside", null);
			Trigger("Train Trigger", 5);
			Trigger("Lock Train", 10, typeof(LockTrain));
			Trigger("Station Exit", 20, typeof(StationExitTrigger));
			Trigger("End Game Trigger03", 25, typeof(EndGameTrigger));
			Trigger("End Game Trigger", 30, typeof(EndGameTrigger));
			Trigger("End Game Trigger02", 35, typeof(EndGameTrigger));
		});
		var q = Rig.Manager.GetComponent<QueryDisplay>(); var t = Rig.Manager.GetComponent<TextDisplay>();
		// Both displays are disabled, yet the asserts below still read their foundNotes.
		q.enabled = t.enabled = false;
		Camera cam = Rig.Camera.GetComponent<Camera>();
		// Entering the Train Trigger at z 5 and stepping back to 0 leaves the player on no trigger
		// while the arrival plays.
		Host.Run(5);
		Go(5); Go(0); // the train pulls in, shakes the platform and opens
		Host.Run(10);
		Assert.False(Solid("Platform Blocker"));
		Assert.Equal("GET ON THE TRAIN", t.foundNotes.Single());
		Go(10); // boarding locks the train and the player rides it
		Assert.True(Rig.Player.GetComponent<Interactions>().onTrain);
		Assert.Equal("Train Group", Rig.Player.transform.parent.name);
		Assert.True(Solid("Train Door Blocker 01") && MusicControl.musicDown);
		// This Run(10) and the Run(50) below add up to 60, the number given with train-leave, so
		// its 59:openDoors02 event has fired before the second set of asserts.
		Host.Run(10);
		// GameObject.Find skips inactive objects, so a false result means Farm/Field is switched
		// off during the ride.
		Assert.False(GameObject.Find("Farm/Field"));
		Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
		Host.Run(50);
		Assert.Null(Rig.Player.transform.parent);
		Assert.True(GameObject.Find("Farm/Field") && !Solid("Train Door Blocker 01"));
		Assert.Equal(new[] { "GET ON THE TRAIN", "YOU HAVE ARRIVED AT GREEN FIELDS" }, t.foundNotes);
		Assert.Equal("I should get off the train...", q.foundNotes[2]);
		Assert.Equal(50, cam.farClipPlane);
		Go(20); // the station exit swaps to the outside
		Assert.False(GameObject.Find("Level") || GameObject.Find("Outside"));
		Assert.Equal(2000, cam.farClipPlane);
		// Z 25 is End Game Trigger03 and z 30 is End Game Trigger; after both, the last line, the
		// closed End Game Blocker and onGrass are expected.
		Go(25); Go(30);
		Assert.Equal("It can't be...", q.foundNotes.Last());
		Assert.True(Solid("End Game Blocker") && Rig.Player.GetComponent<Interactions>().onGrass);
		Go(35);
		// End must still be loaded 10.5 after the last trigger and Credits 1 later, so the load
		// falls inside that window.
		Host.Run(10.5f);
		Assert.Equal("End", Application.loadedLevelName);
		Host.Run(1);
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true, "True Ending", "100%", "100%", "100%")]
	[InlineData(false, "Bad Ending", "43%", "50%", "44%")]
	public void CreditsShowTheEndingThenTheThankYouEndsTheGame(bool all, string ending, string papers, string films, string total) {
		// Newspapers 1 to 3 are always found; 4 to 7 are found only when all is true.
		for (int i = 1; i <= 7; i++) PlayerPrefs.SetInt("Level" + i + "Newspaper", all || i < 4 ? 1 : 0);
		PlayerPrefs.SetInt("Level4Film", 1); PlayerPrefs.SetInt("Level5Film", all ? 1 : 0);
		PlayerPrefs.SetInt("Newspaper Set Complete", all ? 1234567 : 0);
		// 3725 s is 3600 + 120 + 5, which the credits show as 1 hours 2 mins 5 secs.
		PlayerPrefs.SetFloat("totalTime", 3725);
		PlayerPrefs.SetInt("inProgress", 1); PlayerPrefs.SetInt("EndGameStats", 0);
		Host.Scene("Credits", () => new GameObject("Credits", typeof(CreditsScene)));
		Host.Scene("ThankYou", () => new GameObject("Thanks", typeof(ThankYou)));
		Host.Load(4);
		Host.Run(5);
		// Each drawn Box entry carries its text as its first quoted part, so Split('"')[1] pulls
		// the texts out in draw order.
		string[] boxes = Host.Drawn.Where(d => d.StartsWith("Box")).Select(d => d.Split('"')[1]).ToArray();
		// In the bad case, 3 of 7 newspapers (43%), 1 of 2 films (50%) and 4 of 9 items together
		// (44%) match the rounded figures.
		Assert.Equal(new[] { ending, "Total Time Played", "1 hours 2 mins 5 secs", "Unique Newspapers Found", papers, "Unique Films Found", films, "Total Completed", total }, boxes);
		Input.Hold("escape"); Host.Step(); Input.Release("escape");
		Host.Run(4.9f);
		// Credits is still loaded 4.9 after escape and ThankYou by 5.1, so the switch falls in
		// that 0.2 window; the click on ThankYou below uses the same window to reach Title.
		Assert.Equal("Credits", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("ThankYou", Application.loadedLevelName);
		Host.Run(5);
		Assert.Contains(Host.Drawn, d => d.Contains("Thank You To All The Fans"));
		Input.Hold("mouse 0"); Host.Step(); Input.Release("mouse 0");
		Host.Run(4.9f);
		// inProgress is cleared, and EndGameStats set, only when Title loads, not at the click.
		Assert.Equal(1, PlayerPrefs.GetInt("inProgress"));
		Host.Run(0.2f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("EndGameStats"));
		Assert.Equal(0, PlayerPrefs.GetInt("inProgress"));
	}
}
