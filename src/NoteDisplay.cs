using UnityEngine;

public class NoteDisplay : MonoBehaviour {
	/// <summary>
	/// Called right after Inventory.notes is raised: the nth note found shows page n of
	/// NoteCam.noteTextures, starting over once every page has been found.
	/// </summary>
	public void GenerateNote() {
		Texture2D[] pages = FindObjectOfType<NoteCam>().noteTextures;
		GameObject.Find("Note Background Paper").GetComponent<Renderer>().material.mainTexture = pages[(Inventory.notes - 1) % pages.Length];
	}
}
