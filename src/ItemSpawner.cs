/*
 * Spawns one random object at this transform on start and parents it there with a random yaw. It
 * picks between the item and loot prefab lists from a roll over itemList's size and from whether
 * the parent is named Chest.
 */
using UnityEngine;
public class ItemSpawner : MonoBehaviour {
	public GameObject[] itemList;
	public GameObject[] lootList;
	protected int randomItem;
	void Start() {
		// This roll only picks the list; the prefab comes from a second, separate roll. With 5
		// items, under a Chest rolls 0 and 1 give loot (2 in 5); elsewhere only 0 does (1 in 5),
		// and never in level 9.
		randomItem = Random.Range(0, itemList.Length);
		// transform.parent must exist, or this line throws.
		if (transform.parent.name == "Chest") {
			if (randomItem > 1) {
				GameObject item = (GameObject)Instantiate(itemList[Random.Range(0, itemList.Length)], transform.position, transform.rotation);
				item.transform.parent = transform;
				if (item.name == "LootBag(Clone)") {
					// LootBag gets a fixed 90-degree roll; every spawn gets a yaw between -180 and
					// -30 degrees.
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f, -180f), 90);
				} else {
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f, -180f), item.transform.eulerAngles.z);
				}
			} else {
				GameObject loot = (GameObject)Instantiate(lootList[Random.Range(0, lootList.Length)], transform.position, transform.rotation);
				// Loot instances drop the (Clone) suffix and get fixed names.
				if (loot.name == "Candle(Clone)") {
					loot.name = "Candle Item";
				}
				if (loot.name == "Paper(Clone)") {
					loot.name = "Note Item";
				}
				loot.transform.parent = transform;
				loot.transform.eulerAngles = new Vector3(loot.transform.eulerAngles.x, Random.Range(-30f, -180f), loot.transform.eulerAngles.z);
			}
		} else {
			if (randomItem > 0 || PlayerPrefs.GetInt("Level") == 9) {
				GameObject item = (GameObject)Instantiate(itemList[Random.Range(0, itemList.Length)], transform.position, transform.rotation);
				item.transform.parent = transform;
				if (item.name == "LootBag(Clone)") {
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f, -180f), 90);
				} else {
					item.transform.eulerAngles = new Vector3(item.transform.eulerAngles.x, Random.Range(-30f, -180f), item.transform.eulerAngles.z);
				}
			} else {
				GameObject loot = (GameObject)Instantiate(lootList[Random.Range(0, lootList.Length)], transform.position, transform.rotation);
				if (loot.name == "Candle(Clone)") {
					loot.name = "Candle Item";
				}
				if (loot.name == "Paper(Clone)") {
					loot.name = "Note Item";
				}
				loot.transform.parent = transform;
				loot.transform.eulerAngles = new Vector3(loot.transform.eulerAngles.x, Random.Range(-30f, -180f), loot.transform.eulerAngles.z);
			}
		}
	}
}
