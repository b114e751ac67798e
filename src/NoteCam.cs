/*
 * Drives a separate note camera. It starts disabled. OnGUI enables it and plays "note-up" while
 * the static theNote flag is true, and plays "note-down" when it is false. NoteUp shows the "Note
 * Background" renderer and its "Note Background Paper" child, hides "FogOfWar", plays noteSound
 * and enables blur on the main camera. NoteDown reverses this and disables the camera. NoteReady
 * and NoteNotReady set the static timeout flag.
 */
using UnityEngine;

public class NoteCam : MonoBehaviour
{

	public static bool theNote;
	public static bool timeout;
	public AudioClip noteSound;
	protected bool showWarningOnce = false;
	protected GameObject theNoteObject;
	protected GameObject fogObject;

	public Texture2D[] noteTextures;

	void Awake() {
		transform.GetComponent<Camera>().enabled = false;
	}

	void Start() {
		// Find returns null if "Note Background" is absent, and the next line would then throw.
		theNoteObject = GameObject.Find("Note Background");
		theNoteObject.GetComponent<Renderer>().enabled = false;
		fogObject = GameObject.Find("FogOfWar");
	}

	void Update()
	{
        // The camera is pinned to a fixed world point every frame.
        transform.position = new Vector3(20.5f, 50f, 20.5f);

        // While the player is alive and on the elevator, the note is forced closed.
        if (!Camera.main.transform.GetComponentInParent<Health>().dead)
        {
            if (Camera.main.transform.GetComponentInParent<Interactions>().onElevator == true)
            {
                theNote = false;
            }
        }
    }

    void NoteUp()
    {
        theNoteObject.GetComponent<Renderer>().enabled = true;
        // The paper child has its own renderer, so it is shown separately from the background.
        theNoteObject.transform.FindChild("Note Background Paper").GetComponent<Renderer>().enabled = true;
        fogObject.GetComponent<Renderer>().enabled = false;
        AudioSource.PlayClipAtPoint(noteSound, transform.position);
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
    }

    void NoteDown() {
        transform.GetComponent<Camera>().enabled = false;
		theNoteObject.transform.FindChild("Note Background Paper").GetComponent<Renderer>().enabled = false;
		theNoteObject.GetComponent<Renderer>().enabled = false;
        fogObject.GetComponent<Renderer>().enabled = true;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
    }

    void NoteReady()
    {
        timeout = true;
    }

    void NoteNotReady()
    {
        timeout = false;
    }

    void OnGUI()
    {

        // During a random scare nothing is played, so a change to theNote waits until the scare
        // ends.
        if (!RandomScare.randomScareInProgress)
        {
            if (theNote == true)
            {
                transform.GetComponent<Camera>().enabled = true;
                transform.GetComponent<Animation>().Play("note-up");
            }

            if (theNote == false)
            {
                transform.GetComponent<Animation>().Play("note-down");
            }
        }
    }
}
