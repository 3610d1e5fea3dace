/*
 * Controls a start panel that fades its images and texts in and out and shows a stored best time.
 * Show_this fades everything in and then fills Max_time. hideAnim fades everything out,
 * deactivates the panel and calls View_manger's Hidden_UI(true).
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpecialStartPanel : MonoBehaviour
{
    public Button close_button;
    public Button startGameBut; //开始游戏

    public Text startText; //开始游戏字体

    public Image[] images;
    public Text[] texts;

    public Text Max_time;

    public Button Phb_Button;

    void Start()
    {
        close_button.onClick.AddListener(() => { hideAnim(); });
        startGameBut.onClick.AddListener(() =>
            {
                // Clears ranking.Dijiao before loading the scene at build index 3.
                ranking.Dijiao = false;
                SceneManager.LoadScene(3);
            }
        );
        Phb_Button.onClick.AddListener(() => { });
    }

    public void hideAnim() {
        foreach (var image in images)
        {
            image.DOFade(0, 0.3f);
        }

        foreach (var text in texts)
        {
            text.DOFade(0, 0.3f);
        }

        // The panel is deactivated after 0.2 s, before the 0.3 s fade has finished.
        Invoke(nameof(hideben), 0.2f);
    }

    public void hideben() {
        gameObject.SetActive(false);
        View_manger.Instace.Hidden_UI(true);
    }

    [SerializeField] public int hour, minute, second, millisecond;

    public void Show_this() {
        foreach (var image in images)
        {
            image.DOFade(1, 0.3f);
        }

        foreach (var text in texts)
        {
            text.DOFade(1, 0.3f);
        }

        // Max_time is filled once the 0.3 s fade-in has run.
        Invoke(nameof(Wait_Show), 0.3f);
    }

    /// <summary>
    /// Splits the stored seconds into parts. For example, 3725.5 gives 1 h, 2 min, 5 s and 500 ms,
    /// shown as 01:02:05 because milliseconds are left out of the text.
    /// </summary>
    public void Wait_Show() {
        float elapsedTime = Save.Instance.load_Model_Max_time();
        hour = (int)elapsedTime / 3600;
        minute = ((int)elapsedTime - hour * 3600) / 60;
        second = (int)elapsedTime - hour * 3600 - minute * 60;
        millisecond = (int)((elapsedTime - (int)elapsedTime) * 1000);
        Max_time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }

    void Update()
    {
    }
}
