/// <summary>
/// Anything the sword, bombs, spikes and the giant form can hurt.
/// </summary>
public interface Enemy
{
    void Injurd(int num, bool isCard);
}
