using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The save, kept in PlayerPrefs. Each load gives the saved value or its default.
/// </summary>
public class Save
{
    public static readonly Save Instance = new Save();

    public int load_Data_Gold()
    {
        return PlayerPrefs.GetInt("Gold", 0);
    }
    public void Save_Data_Gold(int gold)
    {
        PlayerPrefs.SetInt("Gold", gold);
    }

    /// <summary>
    /// The owned cards.
    /// </summary>
    public List<Cards_Type> load_Data()
    {
        string json = PlayerPrefs.GetString("Cards", "");
        return json == "" ? new List<Cards_Type>() : JsonMapper.ToObject<List<Cards_Type>>(json);
    }
    public void Save_Data(List<Cards_Type> cards)
    {
        PlayerPrefs.SetString("Cards", JsonMapper.ToJson(cards));
    }

    public string load_Data_Max()
    {
        return PlayerPrefs.GetString("Max", "0");
    }
    public void Save_Data_Max(int score)
    {
        PlayerPrefs.SetString("Max", score + "");
    }

    public string load_Name()
    {
        return PlayerPrefs.GetString("Name", null);
    }
    public void save_Name(string name)
    {
        PlayerPrefs.SetString("Name", name);
    }

    public string load_jsEenyCount()
    {
        return PlayerPrefs.GetString("EnemyCount", "0");
    }
    public void save_JsEmenyCount(int count)
    {
        PlayerPrefs.SetString("EnemyCount", count + "");
    }

    public string load_MaxCeng()
    {
        return PlayerPrefs.GetString("MaxCeng", "0");
    }
    public void save_MaxCeng(int ceng)
    {
        PlayerPrefs.SetString("MaxCeng", ceng + "");
    }

    public string load_maxHp()
    {
        return PlayerPrefs.GetString("MaxHp", "3");
    }
    public void save_MaxHp(int hp)
    {
        PlayerPrefs.SetString("MaxHp", hp + "");
    }

    /// <summary>
    /// The short date of the day the ad gold was last taken.
    /// </summary>
    public string load_Data_ADTime()
    {
        return PlayerPrefs.GetString("ADTime", "");
    }

    /// <summary>
    /// The cellar key.
    /// </summary>
    public bool load_Data_Key()
    {
        return PlayerPrefs.GetInt("Key", 0) == 1;
    }
    public void Save_Data_Key()
    {
        PlayerPrefs.SetInt("Key", 1);
    }

    /// <summary>
    /// The floor of a saved run, or null when no run is saved.
    /// </summary>
    public string load_Data_Now_Level()
    {
        return PlayerPrefs.GetString("Now_Level", null);
    }

    public string load_Data_Music()
    {
        return PlayerPrefs.GetString("Music", "1");
    }
    public void Save_Data_Music(int music)
    {
        PlayerPrefs.SetString("Music", music + "");
    }

    public string load_Joy_Static()
    {
        return PlayerPrefs.GetString("Joy", "1");
    }
    public void Save_Joy_Static(int joy)
    {
        PlayerPrefs.SetString("Joy", joy + "");
    }

    /// <summary>
    /// The best time of the special mode, in seconds.
    /// </summary>
    public float load_Model_Max_time()
    {
        return PlayerPrefs.GetFloat("Model_Max_time", 0);
    }
    public void save_Model_Max_time(float time)
    {
        PlayerPrefs.SetFloat("Model_Max_time", time);
    }
}
