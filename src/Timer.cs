using Chronos;
using UnityEngine;

/// <summary>
/// Counts the seconds of a special-mode run; paused seconds do not count.
/// </summary>
public class Timer : MonoBehaviour
{
    public static float timeSpend;

    void Update()
    {
        if (Timeline.timeScale > 0)
        {
            timeSpend += Time.deltaTime;
        }
    }
}
