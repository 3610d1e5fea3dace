/// <summary>
/// Which ranking board: the normal runs or the cellar's special mode.
/// </summary>
public enum PHB_TYpe
{
    Normal,
    DiJiao
}
