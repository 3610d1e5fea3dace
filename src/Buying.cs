using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reveal panel of a bought card.
/// </summary>
public class Buying : MonoBehaviour
{
    public Buy_Card buy_Card;
    public Text Card_Name;
    public Text Card_Mess;

    /// <summary>
    /// Shows the card's name and description and starts the flip, which frees the shop again.
    /// </summary>
    public void Start_Buying(Card_Manger.Card_Mess mess, bool re, int quality)
    {
        Card_Name.text = mess.Cards_Name;
        Card_Mess.text = mess.Card_mess;
        buy_Card.Buying_Do();
    }
}
