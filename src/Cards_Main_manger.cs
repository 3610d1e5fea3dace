using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The owned-card collection: one image per card, index i for the card (Card_Ctrl)(i + 1); owned
/// cards are shown, the others dimmed.
/// </summary>
public class Cards_Main_manger : MonoBehaviour
{
    public Image[] Card_images;
    public Color Dim_color = new Color(0.3f, 0.3f, 0.3f, 1);

    public void Updata_This()
    {
        for (int i = 0; i < Card_images.Length; i++)
        {
            Card_Ctrl card = (Card_Ctrl)(i + 1);
            Card_images[i].sprite = Card_Manger.Instance.Get_Card_enum(card).image;
            Card_images[i].color = Dim_color;
            foreach (Cards_Type owned in Scane_Mess.Instate.card_type_list)
            {
                if (owned.card_type == card)
                {
                    Card_images[i].color = Color.white;
                }
            }
        }
    }
}
