/*
 * Plays falling dust with a random sound at long random intervals, only in the Dungeon scene and
 * on levels 1 to 5. Each clip moves from allSounds to playedSounds once played. When allSounds is
 * empty the lists swap back, so no clip repeats until every clip has played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dust : MonoBehaviour
{
    public List<AudioClip> allSounds;
    /// <summary>
    /// Grows by one per play; intSound always equals the index of its last added clip.
    /// </summary>
    public List<AudioClip> playedSounds;

    protected int selectedSound;
    protected int intSound;

    void Start()
    {
        if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                StartCoroutine(DustFall());
            }
        }
    }

    IEnumerator DustFall()
    {
        while (true)
        {
            // The float overload includes both ends, so waits last from 60 to 180 seconds.
            yield return new WaitForSeconds(Random.Range(60f, 180f));
            
            if (allSounds.Count > 0)
            {
                selectedSound = Random.Range(0, allSounds.Count);
                playedSounds.Add(allSounds[selectedSound]);
                // Removing the chosen clip keeps it from playing again in this round.
                allSounds.RemoveAt(selectedSound);
                AudioSource.PlayClipAtPoint(playedSounds[intSound], transform.position);
                intSound++;
                transform.GetComponent<ParticleSystem>().Play();
            }
            
            // If allSounds starts empty, this refills it from playedSounds at once, and nothing
            // plays until it holds clips.
            if(allSounds.Count == 0)
            {
                intSound = 0;
                allSounds = new List<AudioClip>(playedSounds);
                playedSounds.Clear();
            }
        }
    }
}
