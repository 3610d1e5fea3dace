using UnityEngine;

public class Figure : MonoBehaviour
{
    /// <summary>
    /// Set when the knight walks up to the king.
    /// </summary>
    public static bool Takeing;
}
