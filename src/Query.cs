using UnityEngine;

/// <summary>
/// Something the player can look at: the thoughts it may bring up (one picked at random) and
/// whether one has already been said.
/// </summary>
public class Query : MonoBehaviour {
	public string[] queryText;
	public bool queryComplete;
}
