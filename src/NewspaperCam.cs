/*
 * Drives a separate newspaper camera. It starts disabled. OnGUI enables it and plays
 * "newspaper-up" while the static theNewspaper flag is true, and plays "newspaper-down" when the
 * flag is false. NewspaperUp shows the "News Background" renderer, hides "FogOfWar", plays a sound
 * and enables blur on the main camera. NewspaperDown reverses this and disables the camera.
 * NewsReady and NewsNotReady set the static newsTimeout flag.
 */
using UnityEngine;

public class NewspaperCam : MonoBehaviour
{

    public static bool theNewspaper;
    public static bool newsTimeout;
    public AudioClip newspaperSound;
    protected bool showWarningOnce = false;
    protected GameObject theNewspaperObject;
    protected GameObject fogObject;

    public Texture2D[] newspaperTextures;

    void Awake()
    {
        transform.GetComponent<Camera>().enabled = false;
    }

    void Start()
    {
        // GameObject.Find returns null if this object is absent, and the next line would then
        // throw.
        theNewspaperObject = GameObject.Find("News Background");
        theNewspaperObject.GetComponent<Renderer>().enabled = false;
        fogObject = GameObject.Find("FogOfWar");
    }

    void Update()
    {
        // The camera is pinned to a fixed world point every frame.
        transform.position = new Vector3(20.5f, 50f, 20.5f);

        // Health and Interactions are looked up on the main camera or its parents. While the
        // player is alive and on the elevator, the newspaper is forced closed.
        if (!Camera.main.transform.GetComponentInParent<Health>().dead)
        {
            if (Camera.main.transform.GetComponentInParent<Interactions>().onElevator == true)
            {
                theNewspaper = false;
            }
        }
    }

    void NewspaperUp()
    {
        theNewspaperObject.GetComponent<Renderer>().enabled = true;
        fogObject.GetComponent<Renderer>().enabled = false;
        AudioSource.PlayClipAtPoint(newspaperSound, transform.position);
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
    }

    void NewspaperDown()
    {
        transform.GetComponent<Camera>().enabled = false;
        theNewspaperObject.GetComponent<Renderer>().enabled = false;
        fogObject.GetComponent<Renderer>().enabled = true;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
    }

    void NewsReady()
    {
        newsTimeout = true;
    }

    void NewsNotReady()
    {
        newsTimeout = false;
    }

    void OnGUI()
    {

        // During a random scare nothing is played, so a change to theNewspaper takes effect only
        // once the scare ends.
        if (!RandomScare.randomScareInProgress)
        {
            if (theNewspaper == true)
            {
                transform.GetComponent<Camera>().enabled = true;
                transform.GetComponent<Animation>().Play("newspaper-up");
            }

            if (theNewspaper == false)
            {
                transform.GetComponent<Animation>().Play("newspaper-down");
            }
        }
    }
}
