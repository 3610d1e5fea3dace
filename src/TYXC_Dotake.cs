using UnityEngine;

/// <summary>
/// The boss's death dialogue.
/// </summary>
public class TYXC_Dotake : MonoBehaviour
{
    public GameObject Die_Take;

    public void Show_Die()
    {
        Die_Take.SetActive(true);
    }
}
