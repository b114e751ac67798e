/*
 * Picks one level generator object for the current scene from the saved "Level" preference and
 * switches every other generator off. Awake reads the integer once per branch test. Values 100, 1
 * to 7 and 9 each select their own object, and any other value falls back to the Level1 generator.
 * The chosen object's RuntimeGeneratorBehaviour gets a reference to its own GameObject, the object
 * is renamed "Generator", and the remaining generators are deactivated. Because this runs in
 * Awake, the rename and the deactivations are done before the scene's Start methods run.
 */
using UnityEngine;

public class LevelGeneratorSelect : MonoBehaviour {
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the "Level" key has never been saved, so a fresh install
	/// lands in the final else branch.
	/// </summary>
	void Awake(){
		// The value 100, not 0, selects Level0Generator, so a saved 0 does not reach this branch.
		if (PlayerPrefs.GetInt ("Level") == 100) {			
			// Each call to GameObject.Find searches the scene again. This lookup must come before
			// the rename on the next line, because after the rename Find("Level0Generator")
			// returns null.
			GameObject.Find ("Level0Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level0Generator");
			// The rename leaves exactly one generator under a fixed name, whatever level was
			// chosen.
			GameObject.Find ("Level0Generator").name = "Generator";
			// GameObject.Find only returns active objects. If any listed generator is already
			// inactive, Find returns null and SetActive throws, which stops the rest of this
			// branch.
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 1) {			
			// The value 1 gives the same result as the final else branch, and both use
			// Level1Generator.
			GameObject.Find ("Level1Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level1Generator");
			GameObject.Find ("Level1Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 2) {			
			// From here to the value 7, each branch follows the same pattern: it wires the
			// generator named after the level number to itself, renames it, and deactivates the
			// other eight.
			GameObject.Find ("Level2Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level2Generator");
			GameObject.Find ("Level2Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 3) {			
			GameObject.Find ("Level3Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level3Generator");
			GameObject.Find ("Level3Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 4) {			
			GameObject.Find ("Level4Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level4Generator");
			GameObject.Find ("Level4Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 5) {			
			GameObject.Find ("Level5Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level5Generator");
			GameObject.Find ("Level5Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 6) {			
			GameObject.Find ("Level6Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level6Generator");
			GameObject.Find ("Level6Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 7) {			
			// The value 8 has no branch, so it falls through to the Level1 default.
			GameObject.Find ("Level7Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level7Generator");
			GameObject.Find ("Level7Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
		else if (PlayerPrefs.GetInt ("Level") == 9) {			
			// The value 9 selects HellmodeGenerator. This branch deactivates all eight numbered
			// generators.
			GameObject.Find ("HellmodeGenerator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("HellmodeGenerator");
			GameObject.Find ("HellmodeGenerator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level1Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
		}
		else{
			// The value 0, the value 8, a missing key and any other unlisted number all end here,
			// with Level1Generator as the chosen generator.
			GameObject.Find ("Level1Generator").GetComponent<RuntimeGeneratorBehaviour> ().levelGenerator = GameObject.Find ("Level1Generator");
			GameObject.Find ("Level1Generator").name = "Generator";
			GameObject.Find ("Level0Generator").SetActive (false);	
			GameObject.Find ("Level2Generator").SetActive (false);	
			GameObject.Find ("Level3Generator").SetActive (false);	
			GameObject.Find ("Level4Generator").SetActive (false);	
			GameObject.Find ("Level5Generator").SetActive (false);	
			GameObject.Find ("Level6Generator").SetActive (false);	
			GameObject.Find ("Level7Generator").SetActive (false);	
			GameObject.Find ("HellmodeGenerator").SetActive (false);	
		}
	}	
}
