/// <summary>
/// One owned card, saved as JSON in the owned-card list.
/// </summary>
public class Cards_Type
{
    public Card_Ctrl card_type;
    public bool locking;
}
