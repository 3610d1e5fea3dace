using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ad-for-gold prompt.
/// </summary>
public class AD_Get_Gold : MonoBehaviour
{
    public Text Time_text;

    /// <summary>
    /// Today's ad gold is there until the saved ad day is today's short date, as View_manger
    /// decides for the ad panel.
    /// </summary>
    public void Updata_Time()
    {
        if (Save.Instance.load_Data_ADTime() != DateTime.Now.ToShortDateString())
        {
            Time_text.text = "今日广告金币可领取";
        }
        else
        {
            Time_text.text = "今日广告金币已领取，明天再来";
        }
    }
}
