/*
 * Handles the hub trigger zones, telling them apart by a substring of the GameObject's name. When
 * the Player enters, the code sets a public static flag for the leaderboard, notice board or start
 * zone. For the cellar zone it instead checks a saved key. Leaving clears the matching state.
 * Entering and leaving also tween the ups and lefts objects open to fixed scales or closed to
 * zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ranking : MonoBehaviour
{
    public GameObject[] ups;
    public GameObject[] lefts;
    public static bool NowRanking;
    public static bool NowStart;
    public static bool NowGonggao;
    public static bool Dijiao;
    public SpriteRenderer kaisimage;
    public Text dijiaoText;
    public Text text_Tishi;
    public Text Di_jiaoKey_text;
    public SpriteRenderer DIJiao_Key_MM;

    // Start is called before the first frame update
    void Start()
    {
        // Static flags survive scene loads, so Start clears three of them. Dijiao is not reset
        // here.
        NowRanking = false;
        NowStart = false;
        NowGonggao = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {

            // The checks run in order and the first name match wins. Any name without these
            // substrings is treated as the start zone.
            if (gameObject.name.Contains("排行榜"))
            {
                NowRanking = true;
            }
            else if (gameObject.name.Contains("公告板"))
            {
                print("进入公告板");
                NowGonggao = true;
            }
            else if (gameObject.name.Contains("地窖"))
            {
                print("进入地窖");
                // When load_Data_Key returns true, the key prompt fades in and Dijiao is set.
                // Otherwise only the hint text is typed out over 0.2 s, and Dijiao stays false.
                if (Save.Instance.load_Data_Key())
                {
                    Di_jiaoKey_text.DOFade(1, 0.6f);
                    DIJiao_Key_MM.DOFade(1, 0.6f);
                    Dijiao = true;
                }
                else
                {
                    dijiaoText.DOText("你好像发现了一个秘密入口哦,在第20层可以得到钥匙哦", 0.2f);
                }
            }
            else
            {
                NowStart = true;
                // The start prompt fades to 0.8 alpha rather than fully opaque.
                kaisimage.DOFade(0.8f, 0.6f);
                text_Tishi.DOFade(0.8f, 0.5f);
            }
            // Every zone type runs the same opening animation: ups grow to Y scale 1.7485 and
            // lefts to X scale 0.0621 over 0.5 s.
            foreach (GameObject item in ups)
            {
                item.transform.DOScaleY(1.7485f, 0.5f);
            }
            foreach (GameObject item in lefts)
            {
                item.transform.DOScaleX(0.0621f, 0.5f);
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (gameObject.name.Contains("排行榜"))
            {
                NowRanking = false;
            }
            else if (gameObject.name.Contains("公告板"))
            {
                print("进入公告板");
                NowGonggao = false;
            }
            else if (gameObject.name.Contains("地窖"))
            {
                print("进入地窖");
                // The hint text is cleared at once, while the key prompt fades out over 0.3 s.
                dijiaoText.text = "";
                Dijiao = false;
                Di_jiaoKey_text.DOFade(0, 0.3f);
                DIJiao_Key_MM.DOFade(0, 0.3f);
            }
            else
            {
                // Leaving the start zone also clears Dijiao. Its prompts hide instantly because
                // the fade duration is 0.
                Dijiao = false;
                NowStart = false;
                kaisimage.DOFade(0, 0);
                text_Tishi.DOFade(0, 0);
            }

            foreach (GameObject item in ups)
            {
                item.transform.DOScaleY(0, 0.5f);
            }
            foreach (GameObject item in lefts)
            {
                item.transform.DOScaleX(0, 0.5f);
            }

        }
    }
}
