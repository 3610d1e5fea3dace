using DG.Tweening;
using UnityEngine;

/// <summary>
/// The main part of the dialogue's small events.
/// </summary>
public class TotalPanel : MonoBehaviour
{
    public static TotalPanel instance;

    void Awake()
    {
        instance = this;
    }
    public void closeTotalPanel()
    {
        transform.DOScale(Vector3.zero, 0.5f);
    }
}
