/*
 * Keeps lifetime play statistics in static fields backed by PlayerPrefs, so any script can update
 * them without a reference. Awake loads every value and starts a coroutine. Each Total method adds
 * one to a counter, writes it to its key and saves at once. Once a second, the coroutine records
 * play time in game scenes and sprint time in Dungeon. ResetStats zeroes the stored keys, and the
 * next Awake reads them back.
 */
using UnityEngine;
using System.Collections;

public class GameStats : MonoBehaviour
{
    /// <summary>
    /// Holds the value loaded in Awake; the coroutine writes this plus the current scene's time to
    /// PlayerPrefs without changing this field.
    /// </summary>
    public static float totalTime;
    public static float longestHellmodeTime;
    public static float longestDungeonTime;
    /// <summary>
    /// Quickest times use infinity to mean no record yet, so any real time compares as smaller.
    /// </summary>
    public static float quickestDungeonTime;
    public static float quickestDeathTime;
    public static int totalDeaths;
    public static int totalContinues;
    public static int totalCandlesFound;
    public static int totalCandlesUsed;
    public static int totalBtoBlow;
    public static int totalSparkLight;
    public static int totalNotes;
    public static int totalNewspaper;
    public static int totalFilm;
    public static int totalChests;
    public static int totalDoors;
    public static int totalSecretWalls;
    public static int totalMap;
    public static int totalBreath;
    public static int totalJump;
    public static float totalSprintTime;

    /// <summary>
    /// Runs before Start, so other components see the loaded values in their own Start.
    /// </summary>
    void Awake()
    {
        //Load these
        totalTime = PlayerPrefs.GetFloat("totalTime");
        longestHellmodeTime = PlayerPrefs.GetFloat("longestHellmodeTime");
        longestDungeonTime = PlayerPrefs.GetFloat("longestDungeonTime");

        // GetFloat returns 0 for a missing key, so a first run and a reset stat both become
        // infinity, which is also written back to PlayerPrefs.
        if (PlayerPrefs.GetFloat("quickestDungeonTime") == 0.0f)
        {
            //If at 0 on load, change it to infinity
            PlayerPrefs.SetFloat("quickestDungeonTime", Mathf.Infinity);
            quickestDungeonTime = Mathf.Infinity;
        }
        else
        {
            //Load quickest dungeon time
            quickestDungeonTime = PlayerPrefs.GetFloat("quickestDungeonTime");
        }

        if (PlayerPrefs.GetFloat("quickestDeathTime") == 0.0f)
        {
            //If at 0 on load, change it to infinity
            PlayerPrefs.SetFloat("quickestDeathTime", Mathf.Infinity);
            quickestDeathTime = Mathf.Infinity;
        }
        else
        {
            //Load quickest death time
            quickestDeathTime = PlayerPrefs.GetFloat("quickestDeathTime");
        }

        // Missing keys load as 0.
        totalDeaths = PlayerPrefs.GetInt("totalDeaths");
        totalContinues = PlayerPrefs.GetInt("totalContinues");
        totalCandlesFound = PlayerPrefs.GetInt("totalCandlesFound");
        totalCandlesUsed = PlayerPrefs.GetInt("totalCandlesUsed");
        totalBtoBlow = PlayerPrefs.GetInt("totalBtoBlow");
        totalSparkLight = PlayerPrefs.GetInt("totalSparkLight");
        totalNotes = PlayerPrefs.GetInt("totalNotes");
        totalNewspaper = PlayerPrefs.GetInt("totalNewspaper");
        totalFilm = PlayerPrefs.GetInt("totalFilm");
        totalChests = PlayerPrefs.GetInt("totalChests");
        totalDoors = PlayerPrefs.GetInt("totalDoors");
        totalSecretWalls = PlayerPrefs.GetInt("totalSecretWalls");
        totalMap = PlayerPrefs.GetInt("totalMap");
        totalBreath = PlayerPrefs.GetInt("totalBreath");
        totalJump = PlayerPrefs.GetInt("totalJump");
        totalSprintTime = PlayerPrefs.GetFloat("totalSprintTime");
        StartCoroutine(startTotalTime());
    }

    /// <summary>
    /// Writes only PlayerPrefs; the static fields keep their values until Awake loads again.
    /// Quickest times are set to 0, and Awake turns 0 into infinity.
    /// </summary>
    public static void ResetStats()
    {
        PlayerPrefs.SetFloat("totalTime", 0);
        PlayerPrefs.SetFloat("longestHellmodeTime", 0);
        PlayerPrefs.SetFloat("longestDungeonTime", 0);
        PlayerPrefs.SetFloat("quickestDungeonTime", 0);
        PlayerPrefs.SetFloat("quickestDeathTime", 0);
        PlayerPrefs.SetInt("totalDeaths", 0);
        PlayerPrefs.SetInt("totalContinues", 0);
        PlayerPrefs.SetInt("totalCandlesFound", 0);
        PlayerPrefs.SetInt("totalCandlesUsed", 0);
        PlayerPrefs.SetInt("totalBtoBlow", 0);
        PlayerPrefs.SetInt("totalSparkLight", 0);
        PlayerPrefs.SetInt("totalNotes", 0);
        PlayerPrefs.SetInt("totalNewspaper", 0);
        PlayerPrefs.SetInt("totalFilm", 0);
        PlayerPrefs.SetInt("totalChests", 0);
        PlayerPrefs.SetInt("totalDoors", 0);
        PlayerPrefs.SetInt("totalSecretWalls", 0);
        PlayerPrefs.SetInt("totalMap", 0);
        PlayerPrefs.SetInt("totalJump", 0);
        PlayerPrefs.SetInt("totalBreath", 0);
        PlayerPrefs.SetFloat("totalSprintTime", 0);
    }

    public static void TotalDeaths()
    {
        // Deaths in Limbo are not counted.
        if (Application.loadedLevelName != "Limbo")
        {
            totalDeaths++;
            PlayerPrefs.SetInt("totalDeaths", totalDeaths);
            // Each counter saves to disk at once, so the count is kept even if the game quits
            // right after.
            PlayerPrefs.Save();
        }
    }

    public static void TotalContinues()
    {
        // Does nothing outside the Continue scene, so calls from other scenes add nothing.
        if (Application.loadedLevelName == "Continue")
        {
            totalContinues++;
            PlayerPrefs.SetInt("totalContinues", totalContinues);
            PlayerPrefs.Save();

        }
    }

    public static void TotalCandlesFound()
    {
        totalCandlesFound++;
        PlayerPrefs.SetInt("totalCandlesFound", totalCandlesFound);
        PlayerPrefs.Save();
    }

    public static void TotalCandlesUsed()
    {
        totalCandlesUsed++;
        PlayerPrefs.SetInt("totalCandlesUsed", totalCandlesUsed);
        PlayerPrefs.Save();
    }
    public static void TotalBtoBlow()
    {
        totalBtoBlow++;
        PlayerPrefs.SetInt("totalBtoBlow", totalBtoBlow);
        PlayerPrefs.Save();
    }

    public static void TotalSparkLight()
    {
        totalSparkLight++;
        PlayerPrefs.SetInt("totalSparkLight", totalSparkLight);
        PlayerPrefs.Save();
    }

    public static void TotalNotes()
    {
        totalNotes++;
        PlayerPrefs.SetInt("totalNotes", totalNotes);
        PlayerPrefs.Save();
    }

    public static void TotalNewspaper()
    {
        totalNewspaper++;
        // Unlike the other counters, this also adds one to the current Inventory newspaper count.
        Inventory.newspaper++;
        PlayerPrefs.SetInt("totalNewspaper", totalNewspaper);
        PlayerPrefs.Save();
    }

    public static void TotalFilm()
    {
        totalFilm++;
        PlayerPrefs.SetInt("totalFilm", totalFilm);
        PlayerPrefs.Save();
    }

    public static void TotalChests()
    {
        totalChests++;
        PlayerPrefs.SetInt("totalChests", totalChests);
        PlayerPrefs.Save();
    }

    public static void TotalDoors()
    {
        totalDoors++;
        PlayerPrefs.SetInt("totalDoors", totalDoors);
        PlayerPrefs.Save();
    }

    public static void TotalSecretWalls()
    {
        totalSecretWalls++;
        PlayerPrefs.SetInt("totalSecretWalls", totalSecretWalls);
        PlayerPrefs.Save();
    }

    public static void TotalMap()
    {
        totalMap++;
        PlayerPrefs.SetInt("totalMap", totalMap);
        PlayerPrefs.Save();
    }

    public static void TotalBreath()
    {
        totalBreath++;
        PlayerPrefs.SetInt("totalBreath", totalBreath);
        PlayerPrefs.Save();
    }

    public static void TotalJump()
    {
        totalJump++;
        PlayerPrefs.SetInt("totalJump", totalJump);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs for the life of this component; WaitForSeconds uses scaled time, so ticks stop while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator startTotalTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            //Counts time spent in the game scenes
            if (Application.loadedLevelName == "Main" || Application.loadedLevelName == "Dungeon" 
                || Application.loadedLevelName == "End" || Application.loadedLevelName == "Continue")
            {
                // Stored time is the Awake value plus time since this scene loaded, e.g. 100
                // loaded and 30 seconds in gives 130; each tick rewrites it rather than adding to
                // it.
                PlayerPrefs.SetFloat("totalTime", totalTime + Time.timeSinceLevelLoad);
                PlayerPrefs.Save();
            }

            //Counts total sprint time
            if (Application.loadedLevelName == "Dungeon" && Camera.main.transform.parent.GetComponent<FPSWalkerEnhanced>().speed >
                Camera.main.transform.parent.GetComponent<FPSWalkerEnhanced>().walkSpeed)
            {
                // Unlike totalTime, this field is kept current in memory as well as in
                // PlayerPrefs.
                totalSprintTime += 1.0f;
                PlayerPrefs.SetFloat("totalSprintTime", totalSprintTime);
                PlayerPrefs.Save();
            }
        }
    }
}
