using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a special-mode run: the time it lasted, kept as the best when longer.
/// </summary>
public class End_Total : MonoBehaviour
{
    public static End_Total end_total;
    public GameObject Panel;
    public Text Time_text;

    void Awake()
    {
        end_total = this;
    }
    public void Start_end()
    {
        Time_manger.time_Manger.Time_End(true, false);
        Panel.SetActive(true);
        int spend = (int)Timer.timeSpend;
        Time_text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", spend / 3600, spend % 3600 / 60, spend % 60);
        if (Timer.timeSpend > Save.Instance.load_Model_Max_time())
        {
            Save.Instance.save_Model_Max_time(Timer.timeSpend);
        }
    }
}
