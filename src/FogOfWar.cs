using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The map's fog: a grid of 1-unit ground cells (x, z) that the player has seen. FogOfWarRevealer
/// reveals around the player every UpdateInterval seconds; FogOfWarHidden shows what stands on a
/// seen cell. Each level is a new scene with a new layout, so the cells are cleared when
/// Time.timeSinceLevelLoad goes back, that is on the first call after a level load.
/// </summary>
public static class FogOfWar {

	public static float UpdateInterval = 0.25f;
	static HashSet<long> seen = new HashSet<long>();
	static float lastCall;

	public static void RevealAroundPoint (Vector3 point, float range) {
		NewLevelCheck();
		for (int x = Mathf.FloorToInt(point.x - range); x <= Mathf.FloorToInt(point.x + range); x++)
			for (int z = Mathf.FloorToInt(point.z - range); z <= Mathf.FloorToInt(point.z + range); z++)
				if (new Vector3(x + 0.5f - point.x, 0, z + 0.5f - point.z).sqrMagnitude <= range * range) seen.Add(Cell(x, z));
	}

	public static bool VisibilityTest (Vector3 point) {
		NewLevelCheck();
		return seen.Contains(Cell(Mathf.FloorToInt(point.x), Mathf.FloorToInt(point.z)));
	}

	static long Cell (int x, int z) {
		return ((long)x << 32) | (uint)z;
	}

	static void NewLevelCheck () {
		if (Time.timeSinceLevelLoad < lastCall) seen.Clear();
		lastCall = Time.timeSinceLevelLoad;
	}
}
