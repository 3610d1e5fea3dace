using UnityEngine;

/// <summary>
/// Counts the seconds of a special-mode run.
/// </summary>
public class Timer : MonoBehaviour
{
    public static float timeSpend;

    void Update()
    {
        timeSpend += Time.deltaTime;
    }
}
