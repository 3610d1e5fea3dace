using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-run panel: the card-draw bar, its pointer, the drawn card and the gold won.
/// </summary>
public class Draw_card_Manger : MonoBehaviour
{
    /// <summary>
    /// Where the pointer stops on the bar, from -450 to 318.
    /// </summary>
    public static float Pro_num;
    public static bool DoPro;

    public GameObject AD_button;
    public Image Pro_image;
    public Text Score_text;
    public Transform Pointer;
    public GameObject Card_Show;
    public Image Quall_image;
    public Text Quall_text;
    public Text Re_text;
    public Text Add_text;
    public Color Nor_color;
    public Color Rare_color;
    public Color Epic_Color;
    bool won;

    /// <summary>
    /// The ad button shows while today's ad is unused.
    /// </summary>
    public void CheakAD()
    {
        AD_button.SetActive(Save.Instance.load_Data_ADTime() != DateTime.Now.ToShortDateString());
    }
    public void Clea_all()
    {
        won = false;
        Card_Show.SetActive(false);
        Quall_text.text = "";
        Re_text.text = "";
        Add_text.text = "";
    }
    public void Set_Quall(int quality)
    {
        won = true;
        if (quality == 0)
        {
            Quall_image.color = Nor_color;
            Quall_text.text = "普通";
        }
        if (quality == 1)
        {
            Quall_image.color = Rare_color;
            Quall_text.text = "稀有";
        }
        if (quality == 2)
        {
            Quall_image.color = Epic_Color;
            Quall_text.text = "史诗";
        }
    }
    /// <summary>
    /// A duplicate card, paid in gold.
    /// </summary>
    public void Set_re(int gold)
    {
        won = true;
        Re_text.text = "+" + gold;
    }
    public void Set_Gold_Add(int gold)
    {
        Add_text.text = "+" + gold;
    }
    public void Set_add_text(int gold)
    {
        Set_Gold_Add(gold);
    }
    public void SetProGess(int pro, int score)
    {
        Pro_image.fillAmount = pro / 100f;
        Score_text.text = score + "";
    }
    /// <summary>
    /// Moves the pointer to Pro_num, then shows the card when the draw won.
    /// </summary>
    public void DoCard()
    {
        Pointer.localPosition = new Vector3(-450, Pointer.localPosition.y, 0);
        Pointer.DOLocalMoveX(Pro_num, 1f).OnComplete(() =>
        {
            DoPro = false;
            Card_Show.SetActive(won);
        });
    }
}
