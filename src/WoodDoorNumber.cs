using UnityEngine;

public class WoodDoorNumber : MonoBehaviour {

	public Texture2D numberTexture;

	// Use this for initialization
	void Start () {
		// Goes through the per-renderer material instance, so each door can show its own number.
		GetComponent<Renderer> ().material.mainTexture = numberTexture;
	}
}
