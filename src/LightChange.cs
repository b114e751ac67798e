/*
 * Sets the colour of this object's Light component at Start, using the Inspector colour field that
 * matches the saved "Level" value.
 */
using UnityEngine;

public class LightChange : MonoBehaviour {
	public Color32 level100;
	public Color32 level1;
	public Color32 level2;
	public Color32 level3;
	public Color32 level4;
	public Color32 level5;
	public Color32 level6;
	public Color32 level7;
	public Color32 level9;
	
	/// <summary>
	/// The checks are separate ifs, not else-ifs, but at most one can match because each tests a
	/// different value. For 0, 8 or any unlisted value none match, and the light keeps the colour
	/// set in the scene.
	/// </summary>
	void Start(){
		if (PlayerPrefs.GetInt("Level") == 100){	
			transform.GetComponent<Light>().color = level100;
		}
		if (PlayerPrefs.GetInt("Level") == 1){
			transform.GetComponent<Light>().color = level1;
		}
		if (PlayerPrefs.GetInt("Level") == 2){
			transform.GetComponent<Light>().color = level2;
		}
		if (PlayerPrefs.GetInt("Level") == 3){
			transform.GetComponent<Light>().color = level3;
		}
		if (PlayerPrefs.GetInt("Level") == 4){
			transform.GetComponent<Light>().color = level4;
		}
		if (PlayerPrefs.GetInt("Level") == 5){
			transform.GetComponent<Light>().color = level5;
		}
		if (PlayerPrefs.GetInt("Level") == 6){
			transform.GetComponent<Light>().color = level6;
		}
		if (PlayerPrefs.GetInt("Level") == 7){
			transform.GetComponent<Light>().color = level7;
		}
		if (PlayerPrefs.GetInt("Level") == 9){
			transform.GetComponent<Light>().color = level9;
		}
	}
}
