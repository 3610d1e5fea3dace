using System;
using System.Collections.Generic;

/// <summary>
/// The player's data shared by the scenes, loaded from the save when first used.
/// </summary>
public class Scane_Mess
{
    static Scane_Mess instate;
    public static Scane_Mess Instate
    {
        get
        {
            if (instate == null)
            {
                instate = new Scane_Mess();
            }
            return instate;
        }
    }

    public int Gold;
    public List<Cards_Type> card_type_list;
    public int MaxScore;
    public string Name;
    /// <summary>
    /// Set when a saved run is continued, cleared by a new start.
    /// </summary>
    public bool isLoad;

    Scane_Mess()
    {
        Gold = Save.Instance.load_Data_Gold();
        card_type_list = Save.Instance.load_Data();
        MaxScore = int.Parse(Save.Instance.load_Data_Max());
        Name = Save.Instance.load_Name();
        // A new player gets a name once, so the ranking and the score upload have one.
        if (Name == null)
        {
            Name = "骑士" + new Random().Next(100000, 1000000);
            Save.Instance.save_Name(Name);
        }
    }
}
