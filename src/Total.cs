using UnityEngine;

/// <summary>
/// The tally of a run: kills, floor, gold, score and the card-draw chance.
/// </summary>
public class Total : MonoBehaviour
{
    public static Total total;
    public int Emeny_num;

    void Awake()
    {
        total = this;
    }
    public int Get_Enemy_Die_Num()
    {
        return Emeny_num;
    }
    public int Get_ChengShu()
    {
        return Game_Manger.game_Manger.Now_Level;
    }
    public int Get_Gold()
    {
        return Emeny_num * 10;
    }
    public int Get_Scorce()
    {
        return Get_ChengShu() * 100 + Emeny_num * 10;
    }
    /// <summary>
    /// The card-draw chance in percent.
    /// </summary>
    public int Get_pro()
    {
        return Mathf.Min(100, Get_ChengShu() * 5);
    }
}
