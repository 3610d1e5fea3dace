/*
 * Keeps the last awakened instance in a static field and types each tutorial line into one text
 * over half a second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's lines.
/// </summary>
public class Teaching_Take : MonoBehaviour
{
    public static Teaching_Take Instace;
    public Text text;

    void Awake()
    {
        Instace = this;
    }
    /// <summary>
    /// The death lesson.
    /// </summary>
    public void Dotake2()
    {
        // Emptied first so the tween types the new line in from nothing instead of changing the
        // previous line.
        text.text = "";
        text.DOText("敌人被消灭了，它们倒下时可能掉落卡牌", 0.5f);
    }
    public void DoTake5()
    {
        text.text = "";
        text.DOText("做得好，现在去开始你的冒险吧", 0.5f);
    }
}
