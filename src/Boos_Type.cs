/// <summary>
/// Values follow declaration order: DLQS is 0, TYXC is 1.
/// </summary>
public enum Boos_Type
{
    DLQS,
    TYXC
}
