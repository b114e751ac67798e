/*
 * Picks and fades the ambience track on this object's AudioSource and fades the global listener
 * volume. Awake mutes the listener and starts playback. Start then chooses a clip from the saved
 * "Level" value and the loaded scene name, and plays the source. After that, Update moves the
 * source volume and AudioListener.volume each frame, steered by three public static flags that any
 * code can set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicControl : MonoBehaviour
{
    public AudioClip horrorAmbience;
    public AudioClip hallwayAmbience;
    public AudioClip level04Ambience;
    public AudioClip level06Ambience;
    public AudioClip level07Ambience;
    public AudioClip undergroundTunnelAmbience;
    /// <summary>
    /// While musicDown is set, the source volume falls 0.003 per frame toward 0. While musicUp is
    /// set, it rises toward 1. If both are set, the two steps cancel out.
    /// </summary>
    public static bool musicDown;
    public static bool musicUp;
    /// <summary>
    /// When volDown is true, the global listener fades out. When it is false, the listener fades
    /// back in.
    /// </summary>
    public static bool volDown;

    void Awake()
    {
        // Starting the listener at 0 means the scene's audio fades in through Update instead of
        // starting at full volume.
        AudioListener.volume = 0;
        GetComponent<AudioSource>().Play();
        // Static fields keep their values across scene loads, so these are reset for each new
        // instance.
        musicDown = false;
        musicUp = true;
        volDown = false;
    }

    void Start()
    {
        // Levels 1–7 in "Main" use hallwayAmbience. The branches are separate ifs, but the scene
        // and level tests leave at most one of them matching. If none matches, the clip already on
        // the source stays.
        if (PlayerPrefs.GetInt("Level") == 1 ||
            PlayerPrefs.GetInt("Level") == 2 ||
            PlayerPrefs.GetInt("Level") == 3 ||
            PlayerPrefs.GetInt("Level") == 4 ||
            PlayerPrefs.GetInt("Level") == 5 ||
            PlayerPrefs.GetInt("Level") == 6 ||
            PlayerPrefs.GetInt("Level") == 7)
        {
            if (Application.loadedLevelName == "Main")
            {
                transform.GetComponent<AudioSource>().clip = hallwayAmbience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        // In "Dungeon", levels 1–3 use horrorAmbience. Levels 4–5, 6 and 7 get their own clips
        // below.
        if (PlayerPrefs.GetInt("Level") == 1 ||
            PlayerPrefs.GetInt("Level") == 2 ||
            PlayerPrefs.GetInt("Level") == 3)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                transform.GetComponent<AudioSource>().clip = horrorAmbience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        if (PlayerPrefs.GetInt("Level") == 4 ||
            PlayerPrefs.GetInt("Level") == 5)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                transform.GetComponent<AudioSource>().clip = level04Ambience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        if (PlayerPrefs.GetInt("Level") == 6)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                transform.GetComponent<AudioSource>().clip = level06Ambience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        if (PlayerPrefs.GetInt("Level") == 7)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                transform.GetComponent<AudioSource>().clip = level07Ambience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        // Level 8 only has a track in the "End" scene.
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            if (Application.loadedLevelName == "End")
            {
                transform.GetComponent<AudioSource>().clip = undergroundTunnelAmbience;
                transform.GetComponent<AudioSource>().Stop();
            }
        }
        // This runs in every case, so the chosen clip, or the existing one, starts from its
        // beginning.
        transform.GetComponent<AudioSource>().Play();
    }

    void Update()
    {
        // The steps are per frame, not scaled by Time.deltaTime. At 60 fps, a fade from 1 to 0
        // takes about 333 frames, roughly 5.6 seconds.
        if (musicDown && GetComponent<AudioSource>().volume > 0)
        {
            GetComponent<AudioSource>().volume -= 0.003f;
        }

        if (musicUp && GetComponent<AudioSource>().volume < 1)
        {
            GetComponent<AudioSource>().volume += 0.003f;
        }

        if (volDown && AudioListener.volume > 0)
        {
            AudioListener.volume -= 0.01f;
        }
        else if (volDown == false && AudioListener.volume <= 1)
        {
            // In "Main" the rise is 0.01 per second, so going from 0 to 1 takes about 100 seconds.
            // In other scenes it is 0.01 per frame, about 1.7 seconds at 60 fps.
            if (Application.loadedLevelName == "Main")
            {
                AudioListener.volume += 0.01f * Time.deltaTime;
            }
            else
            {
                AudioListener.volume += 0.01f;
            }
        }
    }

}
