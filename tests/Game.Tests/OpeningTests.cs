/*
 * Tests the intro sequence and the timed fade overlays by reading the lines Host.Drawn records for
 * each frame. The intro test loads scene 5 and logs each change of screen, in order. At 7.5 s it
 * checks that all four fades are partly clear over the logo, and it expects the Title scene at
 * about 12 s. Alpha reads an overlay's opacity from its Texture line. It returns 0 when the
 * overlay is not drawn and 1 when the line has no alpha field. The second test times one fade
 * clearing and one covering, with a single callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OpeningTests : World {
	[Fact]
	public void IntroShowsWarningThenLogoThenLoadsTheTitle() {
		Host.Scene("Intro", () => new GameObject("Intro").AddComponent<IntroScene>());
		Host.Load(5);
		var screens = new List<string>();
		bool logoFading = false;
		Host.RunUntil(() => {
			// A Warning label wins over the empty Box, so a frame showing both counts as the
			// warning screen.
			string s = Host.Drawn.Any(d => d.Contains("Warning")) ? "warning" : Host.Drawn.Any(d => d.StartsWith("Box \"\"")) ? "logo" : null;
			// A screen is only added when it differs from the last one, so runs of equal frames
			// collapse into one entry.
			if (s != null && screens.LastOrDefault() != s) screens.Add(s);
			if (Math.Abs(Time.time - 7.5f) < 0.01f) logoFading = s == "logo" && new[] { "CameraFade", "CameraFade2", "CameraFade3", "CameraFade4" }.All(o => Alpha(o) < 1);
			// The loop stops once level 0 is loaded, or after 13 s.
			return Application.loadedLevel == 0;
		}, 13);
		Assert.Equal(new[] { "warning", "logo" }, screens);
		Assert.True(logoFading);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.InRange(Time.time, 11.9f, 12.1f);
	}

	static float Alpha(string overlay) {
		string line = Host.Drawn.FirstOrDefault(d => d.StartsWith("Texture \"" + overlay + "\""));
		if (line == null) return 0;
		int i = line.IndexOf("alpha=");
		// The text after "alpha=" (six characters) is parsed with the invariant culture, so
		// "alpha=0.30" gives 0.3 in any locale.
		return i < 0 ? 1 : float.Parse(line.Substring(i + 6), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void FadesClearCoverWaitAndCallBackOnce() {
		int called = 0;
		CameraFade.StartAlphaFade(Color.black, true, 1, 0);
		CameraFade2.StartAlphaFade(Color.red, false, 1, 0.5f, () => called++);
		Host.Step();
		// CameraFade starts fully covered and clears over 1 s, while CameraFade2 waits 0.5 s and
		// then covers.
		Assert.Equal(1, Alpha("CameraFade"), 1);
		Assert.Equal(0, Alpha("CameraFade2"));
		Host.Run(0.5f);
		Assert.Equal(0.5f, Alpha("CameraFade"), 1);
		Host.Run(0.6f);
		Assert.Equal(0, Alpha("CameraFade"));
		// 1.1 s in, CameraFade2 is partway through its 1 s fade.
		Assert.InRange(Alpha("CameraFade2"), 0.1f, 0.9f);
		Host.Run(1);
		Assert.Equal(1, Alpha("CameraFade2"));
		Assert.Equal(1, called);
		Host.Run(1);
		// One more second after the fade ends does not call back again.
		Assert.Equal(1, called);
		Assert.Equal(1, Alpha("CameraFade2"));
		// A new call replaces the running fade; duration 0 sets it at once.
		CameraFade2.StartAlphaFade(Color.black, true, 0, 0);
		Host.Step();
		Assert.Equal(0, Alpha("CameraFade2"));
	}
}
