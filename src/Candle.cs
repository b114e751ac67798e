using UnityEngine;

/// <summary>
/// The lighter and the candle, on the main camera's child "Candle". C sparks the lighter (one short
/// flash of the camera's "Flash") and lights a carried candle if none burns; B blows a burning
/// candle out. The candle's sound plays while it burns.
/// </summary>
public class Candle : MonoBehaviour {

	public bool candleLight;

	void Update () {
		if (Input.GetKeyUp(KeyCode.C)) {
			GameStats.TotalSparkLight();
			Camera.main.transform.FindChild("Flash").GetComponent<CameraFlash>().spark();
			if (!candleLight && Inventory.candles > 0) {
				Inventory.candles -= 1;
				candleLight = true;
				GameStats.TotalCandlesUsed();
			}
		}
		if (Input.GetKeyUp(KeyCode.B) && candleLight) {
			candleLight = false;
			GameStats.TotalBtoBlow();
		}
		AudioSource sound = GetComponent<AudioSource>();
		if (candleLight && !sound.isPlaying) sound.Play();
		if (!candleLight && sound.isPlaying) sound.Stop();
	}
}
