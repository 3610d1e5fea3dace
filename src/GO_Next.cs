using UnityEngine;

/// <summary>
/// The ladder to the next floor.
/// </summary>
public class GO_Next : MonoBehaviour
{
    public static GO_Next Go_next;
    public GameObject Tizi;

    void Awake()
    {
        Go_next = this;
    }
    public void DoTizi_Boos(bool show)
    {
        Tizi.SetActive(show);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player") && Tizi.activeSelf)
        {
            Climb();
        }
    }
    /// <summary>
    /// One floor up: the HUD shows it, the scenery changes and the ladder hides. Floor 20 gives
    /// the cellar key.
    /// </summary>
    public void Climb()
    {
        Game_Manger.game_Manger.Now_Level++;
        View_manger.Instace.SetLevel(Game_Manger.game_Manger.Now_Level);
        Game_Manger.game_Manger.Game_Change_Scance();
        DoTizi_Boos(false);
        if (Game_Manger.game_Manger.Now_Level >= 20)
        {
            Save.Instance.Save_Data_Key();
        }
    }
}
