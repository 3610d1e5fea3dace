/*
 * Opens the panel by activating it and fading every listed image and text to full opacity over 0.4
 * seconds with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The initial-cards panel.
/// </summary>
public class Init_Cards : MonoBehaviour
{
    public Image[] images;
    public Text[] texts;

    public void Open()
    {
        gameObject.SetActive(true);
        foreach (Image i in images)
        {
            i.DOFade(1, 0.4f);
        }
        foreach (Text t in texts)
        {
            t.DOFade(1, 0.4f);
        }
    }
}
