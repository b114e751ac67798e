// Stand-in for the dungeon generator package's runtime component (src/GeneratorEnums.cs comes from
// it). It generates nothing: the host's scene already holds the rooms, so it reports the dungeon
// complete as soon as it wakes, before any spawn point's Start.
using UnityEngine;

public class RuntimeGeneratorBehaviour : MonoBehaviour {
	public GameObject levelGenerator;
	public bool DungeonGeneratedComplete;

	void Awake () {
		DungeonGeneratedComplete = true;
	}
}
