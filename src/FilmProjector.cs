/*
 * Runs a film projector that the player operates through projectorSwitch, whose result depends on
 * the saved Level and on whether the film from the floor below was found. With film, one call fits
 * the reel and the next turns the projector on and starts a level-specific scare. Without film, it
 * shows hint notes once and runs the switch-off sequence. Whether the projector's audio is playing
 * serves as its on or off state. The slide coroutines built in Start loop endlessly, putting
 * random textures on the Photo object under the projector camera.
 */
using UnityEngine;
using System.Collections;

public class FilmProjector : MonoBehaviour {

    public AudioClip onSound;
    public AudioClip offSound;
    public AudioClip projectorSwitchSound;
    public AudioClip fitReelSound;

    public bool on;

    public Texture2D[] filmSlides;
    public Texture2D[] filmSlide01;
    public Texture2D[] filmSlide02;
    public Texture2D[] filmSlide03;
    protected IEnumerator randomFilmCoroutine;
    protected IEnumerator film01Coroutine;
    protected IEnumerator film02Coroutine;
    protected IEnumerator film03Coroutine;
    protected int randomFilmChoice;

    /// <summary>
    /// All hint branches share this flag, so one projector shows at most one set of hints.
    /// </summary>
    protected bool showOnce;
    protected bool fitReel;
    
	void Start () {
        on = GetComponent<AudioSource>().isPlaying;

        // Beam, cone and screen start hidden whatever the audio state.
        transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = false;
        transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = false;

        transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = false;
        
        // Creating these iterators runs none of their body until they are started or advanced.
        randomFilmCoroutine = randomFilm();
        film01Coroutine = film01();
        film02Coroutine = film02();
        film03Coroutine = film03();
	}

    public void projectorSwitch () {

        // The projector counts as running when its audio is playing; any call while it is running,
        // or without the film of the floor below (floor 4's on level 5, floor 5's on level 6), goes to the off branch.
        if (GetComponent<AudioSource>().isPlaying == false && ((PlayerPrefs.GetInt("Level") == 5 && PlayerPrefs.GetInt("Level4Film") == 1) || (PlayerPrefs.GetInt("Level") == 6 && PlayerPrefs.GetInt("Level5Film") == 1))) {

                // This test comes before the fitting block, so the call that fits the reel does
                // not also start the projector; starting takes a second call.
                if (fitReel) {
                    GetComponent<AudioSource>().Play();
                    GetComponent<Animation>().Play();

                    transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = true;
                    transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Play();
                    transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = true;

                    transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = true;

                    AudioSource.PlayClipAtPoint(onSound, transform.position);
                    // The condition above only admits levels 5 and 6, and each starts its own
                    // scare.
                    if (PlayerPrefs.GetInt("Level") == 5) {
                        StartCoroutine(Level05FilmCoroutine());
                    }

                    if (PlayerPrefs.GetInt("Level") == 6) {
                        StartCoroutine(Level06FilmCoroutine());
                    }
                }

                if (fitReel == false) {

                    AudioSource.PlayClipAtPoint(fitReelSound, transform.position);
                    // Enables the reel and film meshes so the fitted film shows on the projector.
                    foreach (Transform child in transform.FindChild("Reel 01").transform) {
                        child.GetComponent<Renderer>().enabled = true;
                    }

                    foreach (Transform child in transform.FindChild("Reel 02").transform) {
                        child.GetComponent<Renderer>().enabled = true;
                    }

                    foreach (Transform child in transform.FindChild("Mesh").FindChild("Film Group").transform) {
                        child.GetComponent<Renderer>().enabled = true;
                    }

                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("The film seems to fit perfectly...");
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should turn it on to view it");
                    fitReel = true;
                }
        } else {
                // Hints appear on levels 3 and 4 always, and on levels 5, 6 and 7 while the film
                // from the floor below is missing; the shared showOnce lets only the first match
                // show.
                if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4) {

                    if (showOnce == false) {
                        showOnce = true;
                        GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Looks like a film projector...");
                        GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("If only I had some film to view...");

                    }
                }

                if (PlayerPrefs.GetInt("Level4Film") == 0 && PlayerPrefs.GetInt("Level") == 5 && showOnce == false) {
                    showOnce = true;
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I don't have any film to view...");
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I should keep an eye out for some");
                }

                if (PlayerPrefs.GetInt("Level5Film") == 0 && PlayerPrefs.GetInt("Level") == 6 && showOnce == false) {
                    showOnce = true;
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("There must be some film lying around...");
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I need to look harder");
                }

                if (PlayerPrefs.GetInt("Level6Film") == 0 && PlayerPrefs.GetInt("Level") == 7 && showOnce == false) {
                    showOnce = true;
                    GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("I don't have any film on me to view...");
                }

            // The off sequence runs on every call reaching this branch, also when the projector is
            // already off, and the off sound plays each time.
            GetComponent<AudioSource>().Pause();
            GetComponent<Animation>().Stop();

            transform.FindChild("Projector Spotlight").GetComponent<Light>().enabled = false;
            // Clear removes the particles already emitted, so the beam disappears at once instead
            // of fading after Stop.
            transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Clear();
            transform.FindChild("Projector Spotlight").GetComponentInChildren<ParticleSystem>().Stop();
            transform.FindChild("Projector Spotlight").FindChild("Cone").GetComponent<Renderer>().enabled = false;

            transform.parent.FindChild("Projector Screen").GetComponent<Renderer>().enabled = false;

            AudioSource.PlayClipAtPoint(offSound, transform.position);
            // On level 5 the house film started by Level05FilmCoroutine is paused, not stopped.
            if (PlayerPrefs.GetInt("Level") == 5) {
                ((MovieTexture)GameObject.Find("House").transform.FindChild("Projector Camera").FindChild("Film").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Pause();
            }
        }
    }

    /// <summary>
    /// Clicks and shows a random slide every 5 seconds until stopped; the int Random.Range excludes
    /// its upper bound, so any index from 0 to Length - 1 can come up, and the array must not be
    /// empty.
    /// </summary>
    IEnumerator randomFilm () {

        while (true) {

            transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
            transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlides[Random.Range(0, filmSlides.Length)];

            yield return new WaitForSeconds(5.0f);
        }
    }

    

    IEnumerator film01 () {

        while (true) {
            transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide01[Random.Range(0, filmSlide01.Length)];
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// A 0.01 second wait changes the slide at most once per rendered frame.
    /// </summary>
    IEnumerator film02 () {

        while  (true) {
            transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide02[Random.Range(0, filmSlide02.Length)];
            yield return new WaitForSeconds(0.01f);
        }

    }

    IEnumerator film03 () {

        while (true) {

            transform.parent.FindChild("Projector Camera").FindChild("Photo").GetComponent<Renderer>().material.mainTexture = filmSlide03[Random.Range(0, filmSlide03.Length)];
            yield return new WaitForSeconds(0.01f);
        }

    }

    /// <summary>
    /// The only yield is the last statement, so all of this runs inside the StartCoroutine call. It
    /// activates each child of House, plays its film, saves Level5Scare and enables the elevator
    /// door's collider.
    /// </summary>
    IEnumerator Level05FilmCoroutine () {
        transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
        foreach(Transform child in GameObject.Find("House").transform) {
            child.gameObject.SetActive(true);
        }

        ((MovieTexture)GameObject.Find("House").transform.FindChild("Projector Camera").FindChild("Film").transform.gameObject.GetComponent<Renderer>().material.mainTexture).Play();
        PlayerPrefs.SetInt("Level5Scare", 1);
        GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Does the same as the level 5 scare for the Ghost Hallway children and Level6Scare, with no
    /// movie to play.
    /// </summary>
    IEnumerator Level06FilmCoroutine () {
        transform.FindChild("Projector Spotlight").GetComponent<AudioSource>().PlayOneShot(projectorSwitchSound);
        foreach (Transform child in GameObject.Find("Ghost Hallway").transform) {
            child.gameObject.SetActive(true);
        }
        PlayerPrefs.SetInt("Level6Scare", 1);
        GameObject.Find("Elevator Door").transform.GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.0f);
    }
}
