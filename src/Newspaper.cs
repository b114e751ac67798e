/*
 * For saved levels 1–7 in "Dungeon", shows that level's newspaper texture on this object and on
 * "News Background".
 */
using UnityEngine;

public class Newspaper : MonoBehaviour
{

    void Start()
    {
        if (PlayerPrefs.GetInt("Level") != 0 && PlayerPrefs.GetInt("Level") < 8)
        {
            if (Application.loadedLevelName == "Dungeon")
            {
                // Level n reads array index n - 1, so level 1 uses element 0 and level 7 needs
                // seven entries.
                GameObject.Find("News Background").GetComponent<Renderer>().material.mainTexture = GameObject.Find("News Camera").GetComponent<NewspaperCam>().newspaperTextures[PlayerPrefs.GetInt("Level") - 1];
                transform.GetComponent<Renderer>().material.mainTexture = GameObject.Find("News Camera").GetComponent<NewspaperCam>().newspaperTextures[PlayerPrefs.GetInt("Level") - 1];
            }
        }
    }
}
