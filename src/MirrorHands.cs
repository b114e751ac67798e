/*
 * On level 3, plays a mirror scare the first time startSlide is set while the saved MirrorScare01
 * flag is 0. Sounds play, then a detail texture scrolls upward for five seconds, and the flag is
 * saved as 1. Otherwise a startSlide adds a note to the Game Manager's QueryDisplay once. The
 * coroutine and LateUpdate share the slide flag, and LateUpdate does the scrolling.
 */
using System.Collections;
using UnityEngine;

public class MirrorHands : MonoBehaviour {

    public AudioClip mirrorThump;
    public AudioClip mirrorKnock;
    public AudioClip mirrorScareSound;
    protected float handSlide;
    protected bool slide;
    protected IEnumerator mirrorRoutine;

    public bool startSlide;
    protected bool playOnce;

    void Start() {
        transform.GetComponent<Renderer>().material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0.0f, 1.0f));
        // The enumerator is created once and handed to StartCoroutine later.
        mirrorRoutine = MirrorScare();
    }

    void Update() {

        if (startSlide && !playOnce && PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("MirrorScare01") == 0) {
            playOnce = true;
            StartCoroutine(mirrorRoutine);
        }

        // Runs only if the level 3 branch above did not already set playOnce this frame, so at
        // most one of the two branches fires per object.
        if (startSlide && !playOnce) {

            if (PlayerPrefs.GetInt("Level") != 3 ||
                (PlayerPrefs.GetInt("Level") == 3 && PlayerPrefs.GetInt("MirrorScare01") == 1)) {
                playOnce = true;
                GameObject.Find("Game Manager").GetComponent<QueryDisplay>().foundNotes.Add("Can't really see myself...");
            }

        }

    }

    void LateUpdate() {

        if (slide) {
            // The offset is -0.25 plus handSlide; over the coroutine's five seconds handSlide
            // reaches about 2, so the offset ends near 1.75.
            handSlide += 0.4f * Time.deltaTime;
            transform.GetComponent<Renderer>().material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0.0f, -0.25f + handSlide));
        }

    }

    IEnumerator MirrorScare() {
        transform.GetComponent<Renderer>().material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0.0f, 1.0f));
        AudioSource.PlayClipAtPoint(mirrorThump, transform.position);
        AudioSource.PlayClipAtPoint(mirrorScareSound, transform.position);
        transform.GetComponent<Renderer>().material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0.0f, -0.25f));
        yield return new WaitForSeconds(0.8f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        slide = true;
        yield return new WaitForSeconds(5.0f);
        slide = false;
        // Saving the flag keeps later level 3 loads from replaying the scare.
        PlayerPrefs.SetInt("MirrorScare01", 1);
        StopCoroutine(mirrorRoutine);
    }

}
