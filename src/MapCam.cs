using UnityStandardAssets.ImageEffects;
using UnityEngine;

public class MapCam : MonoBehaviour {
	// changing bool when button is pressed
	public static bool theMap;
	/// <summary>
	/// The elevator warning is added once per instance, no matter how often the map key is pressed
	/// afterwards.
	/// </summary>
	protected bool showWarningOnce;

	//change the gui class of buttons when pressing chnages them
	public GUIStyle mapOff;
	public GUIStyle mapOn;
	
	//sound
	public AudioClip mapSound;
	protected GameObject theMapObject;
	
	void Awake(){
		//disable const cam
		transform.GetComponent<Camera>().enabled = false;
	}
	
	void Start(){//get the map object
		theMapObject = GameObject.Find("Map Edge");
		//set the map texture off
		theMapObject.GetComponent<Renderer>().enabled = false;
	}
	
	void Update(){
		// if in elevator force close tab
		if (!Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.GetComponentInParent<Interactions>().onElevator){
			theMap = false;
		}
		//if button pressed toggle bool
		if (Input.GetButtonUp("Map") && !Camera.main.transform.GetComponentInParent<Health>().dead && !Camera.main.transform.GetComponentInParent<Interactions>().onElevator && !NewspaperCam.theNewspaper && !NoteCam.theNote && !RandomScare.randomScareInProgress)
			theMap = !theMap;
		if (Input.GetButtonUp("Map") && !Camera.main.transform.GetComponentInParent<Health>().dead && Camera.main.transform.GetComponentInParent<Interactions>().onElevator && !showWarningOnce){
			GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Wait until you get off the elevator...");
			showWarningOnce = true;
		}
	}
	
	/// <summary>
	/// This is not called from this class. It enables the map renderer and blur but not the camera,
	/// which OnGUI switches on.
	/// </summary>
	void MapUp(){
		//enable the map texture
		theMapObject.GetComponent<Renderer>().enabled = true;
		//sound
		AudioSource.PlayClipAtPoint (mapSound, transform.position);
		// blur camera effect
		Camera.main.GetComponent<BlurOptimized>().enabled = true;
		GameStats.TotalMap();
	}

	/// <summary>
	/// MapDown turns off the camera that OnGUI enables, so a closed map costs no extra render.
	/// </summary>
	void MapDown(){
		//disable const cam
		transform.GetComponent<Camera>().enabled = false;
		//set the map texture off
		theMapObject.GetComponent<Renderer>().enabled = false;
		// blur camera effect
		Camera.main.GetComponent<BlurOptimized>().enabled = false;
	}
	
	void MapBob(){
		transform.GetComponent<Animation>().Play("map-bob");
	}
	// display buttons on screen
	void OnGUI(){
		// OnGUI can run several times per frame, and the map animations are replayed on each pass.
		// When an overlay or the exit menu is open, neither state is drawn or animated, so the map
		// stays as it was.
		if (!RandomScare.randomScareInProgress && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu && !NewspaperCam.theNewspaper && !NoteCam.theNote){
			if(theMap){
				GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Press M for Map", mapOn);
				transform.GetComponent<Camera>().enabled = true;
				transform.GetComponent<Animation>().Play("map-up");
			}
			
			if(!theMap){
				GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Press M for Map", mapOff);
				transform.GetComponent<Animation>().Play("map-down");
			}
		}
	}
}
