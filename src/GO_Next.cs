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
}
