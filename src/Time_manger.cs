using Chronos;
using UnityEngine;

/// <summary>
/// Pauses, slows and resumes the timelines. Time.timeScale stays as it is, so tweens and
/// coroutines keep running while the game is paused.
/// </summary>
public class Time_manger : MonoBehaviour
{
    public static Time_manger time_Manger;
    /// <summary>
    /// Set while the hourglass slows the timelines.
    /// </summary>
    public bool ShaLou;
    /// <summary>
    /// The speed that a resume returns to.
    /// </summary>
    public float Nor_mal_time = 1;

    void Awake()
    {
        time_Manger = this;
    }
    public void Time_End(bool stop, bool go)
    {
        if (stop)
        {
            Timeline.timeScale = 0;
        }
        if (go)
        {
            Timeline.timeScale = Nor_mal_time;
        }
    }
    public void Time_Low(bool low)
    {
        ShaLou = low;
        Nor_mal_time = low ? 0.5f : 1;
        Timeline.timeScale = Nor_mal_time;
    }
    public void Time_Normal()
    {
        Timeline.timeScale = 1;
    }
}
