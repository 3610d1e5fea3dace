/// <summary>
/// Every card. Noon comes first and is no card, so Wait_Qualyy skips index 0; the rest follow
/// Game_Manger.GetCard_Ctrl's order.
/// </summary>
public enum Card_Ctrl
{
    Noon,
    Att_Card,
    Att_Super,
    Add_Heath_Card,
    Add_Heath_Super,
    Gold_Sword,
    Iron_Axe,
    Protect,
    Speedup,
    Flame,
    TimeLow,
    Giant_tanks,
    Supplement,
    Nojurct,
    Die_all,
    Go_next,
    cold,
    Bow,
    ChuanSong,
    FaZhang
}
