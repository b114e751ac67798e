/*
 * Stores a hellmode unlock and skull records in gamedata.dat under persistentDataPath and copies
 * the totals into PlayerPrefs. Save runs when the ThankYou scene starts, or once when the player
 * dies in Dungeon with PlayerPrefs Level 9. Load runs when Title starts. The file holds
 * highestSkulls, totalSkulls and hellmodeUnlocked in that order, and Load reads them back in the
 * same order and types.
 */
using UnityEngine;
using System.IO;

public class GameControl : MonoBehaviour
{
    public static GameControl control;              //Makes this script accessible by others
    public bool hellmodeUnlocked;                   //Unlock for hellmode
    protected bool saveOnce;                        //Prevents unlock from repeatedly saving

    void Start()
    {
        //Save once the thank you scene is loaded
        if (Application.loadedLevelName == "ThankYou")
        {
            Save();
        }
        
        if (Application.loadedLevelName == "Title")
        {
            //Load unlocks to the title screen
            Load();
        }
    }

    void Update()
    {

        // Save sets saveOnce to true, so this death check saves only once per GameControl
        // instance.
        if (Application.loadedLevelName == "Dungeon" && (PlayerPrefs.GetInt("Level") == 9) && Camera.main.transform.GetComponentInParent<Health>().dead && saveOnce == false)
        {
            Save();
        }

    }

    public void Save()
    {
        saveOnce = true;
        hellmodeUnlocked = true;
        FileStream file = File.Create(Application.persistentDataPath + "/gamedata.dat");
        BinaryWriter writer = new BinaryWriter(file);
        PlayerData data = new PlayerData();

        data.hellmodeUnlocked = hellmodeUnlocked;
        //add skulls
        data.totalSkulls = PlayerPrefs.GetInt("totalSkulls") + Inventory.skulls;

        //set highestSkulls
        if (Inventory.skulls > PlayerPrefs.GetInt("highestSkulls"))
        {
            data.highestSkulls = Inventory.skulls;
        }
        else
        {
            data.highestSkulls = PlayerPrefs.GetInt("highestSkulls");
        }
        writer.Write(data.highestSkulls);
        writer.Write(data.totalSkulls);
        writer.Write(data.hellmodeUnlocked);
        // Closing the writer also closes the FileStream from File.Create, which replaced any older
        // file.
        writer.Close();
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gamedata.dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/gamedata.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            PlayerData data = new PlayerData();
            data.highestSkulls = reader.ReadInt32();
            data.totalSkulls = reader.ReadInt32();
            data.hellmodeUnlocked = reader.ReadBoolean();
            reader.Close();

            hellmodeUnlocked = data.hellmodeUnlocked;
            PlayerPrefs.SetInt("totalSkulls", data.totalSkulls);
            PlayerPrefs.SetInt("highestSkulls", data.highestSkulls);
        }
    }

    /// <summary>
    /// PlayerPrefs totals are zeroed only when the file exists; the hellmodeUnlocked field is left
    /// as it is.
    /// </summary>
    public void Delete()
    {
        if (File.Exists(Application.persistentDataPath + "/gamedata.dat"))
        {
            File.Delete(Application.persistentDataPath + "/gamedata.dat");
            PlayerPrefs.SetInt("totalSkulls", 0);
            PlayerPrefs.SetInt("highestSkulls", 0);
        }
    }
}

[System.Serializable]
class PlayerData
{

    public int highestSkulls;
    public int totalSkulls;
    public bool hellmodeUnlocked;
}
