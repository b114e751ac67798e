using UnityEngine;

/// <summary>
/// An item lying in the level. Once pickupTrigger is set (Interactions on a click, the artifact's
/// query, a skull walked over), the item is taken once: its sound plays, it counts, it disappears.
/// A note is counted by Interactions.
/// </summary>
public class ItemPickup : MonoBehaviour {

	public bool pickupTrigger;

	void Update () {
		// Interactions answers the click on the artifact with its query, so that click takes it.
		if (name == "Artifact Item" && GetComponent<Query>().queryComplete) pickupTrigger = true;
		if (!pickupTrigger) return;
		if (GetComponent<AudioSource>() != null) AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
		if (name == "Candle Item") { Inventory.candles += 1; GameStats.TotalCandlesFound(); }
		if (name == "Artifact Item") Inventory.artifact = 1;
		// Gold or not, a skull counts one: Inventory's level-up sound and Timer's bosses step by one.
		if (name == "SkullHellmode" || name == "SkullGoldHellmode") Inventory.skulls += 1;
		Destroy(gameObject);
	}

	/// <summary>
	/// Hellmode skulls lie on the dungeon floor and are taken by walking over them.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.transform.name == "ThePlayer" && name.StartsWith("Skull")) pickupTrigger = true;
	}
}
