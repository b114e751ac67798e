using UnityEngine;

/// <summary>
/// A hallway picture; on level 5 Interactions puts cryingPainting on it.
/// </summary>
public class RandomPainting : MonoBehaviour {

	public Texture cryingPainting;
}
