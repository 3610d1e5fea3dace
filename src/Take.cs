/*
 * Runs the NPC dialog panel. Set_Take shows or hides the option groups and buttons according to
 * substrings in the speaker's name. Take_sm either types out a random small story or opens choice
 * group 0. Take_Big_Take types out a random big story. Take_Smting types each line in turn and
 * then reveals the close button. Close_This shrinks the panel to zero and holds the static
 * closeing flag true while it animates. Awake publishes Instance so that Take_Story can call back
 * into this panel, and Start builds the story lists from the arrays declared below.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Take : MonoBehaviour
{
    /// <summary>
    /// 关闭整个界面
    /// </summary>
    public Button ALL_Close;

    /// <summary>
    /// 进度图
    /// </summary>
    public GameObject Close_Imaghe;

    /// <summary>
    /// 小故事
    /// </summary>
    public List<string[]> samll_Story_List;

    /// <summary>
    /// 大故事
    /// </summary>
    public List<string[]> Big_Story_List;

    /// <summary>
    /// 小事件部分,主部分
    /// </summary>
    public GameObject Total_Panel;

    /// <summary>
    /// 购买卡牌界面
    /// </summary>
    public GameObject Buy_cards_Panel;

    /// <summary>
    /// 选购部分，买卡
    /// </summary>
    public Button Buy_card;

    /// <summary>
    /// 预言家，倒卡组
    /// </summary>
    public Button mushi_take;

    /// <summary>
    /// 预言家倒卡部分
    /// </summary>
    public GameObject Mushi_Panel;

    /// <summary>
    /// Set in Awake, which runs before any Start, so other components can use it from their own
    /// Start.
    /// </summary>
    public static Take Instance;//主机
    public Image image_;//交互图
    public Text Name;//对方名称
    public Text Mess;//话
    public Button ltch; //忏悔
    public Button Button1;
    public Button Button2;
    /// <summary>
    /// Index 0 is the story choice group, 1 the card buying group and 2 the priest group, so the
    /// array needs at least three entries.
    /// </summary>
    public GameObject[] shoeTake_s;
    /// <summary>
    /// Static, so it is shared by every instance. It is true only between a Close_This call and the
    /// end of that call's one-second shrink tween.
    /// </summary>
    public static bool closeing = false;
    /// <summary>
    /// 关闭本体
    /// </summary>
    public GameObject Close_button;

    void Start()
    {

        // Its body matches ltch2. It shrinks Total_Panel to (1.38, 1.36, 0) over 0.8s.
        ltch.onClick.AddListener(() =>
        {
            // 选择1  忏悔
            Debug.Log("执行忏悔");
            print("执行忏悔");
            // 执行2 跳转到小页面.缩小表体
            Total_Panel.transform.DOScale(new Vector3(1.38f, 1.36f, 0), 0.8f);
        });

        // The lists are filled only here, so calling Take_sm or Take_Big_Take before Start runs
        // would hit a null list. The arrays already exist because field initializers run first.
        samll_Story_List = new List<string[]>();
        Big_Story_List = new List<string[]>();
        samll_Story_List.Add(small_story1);
        samll_Story_List.Add(small_story2);
        samll_Story_List.Add(small_story3);
        samll_Story_List.Add(small_story4);
        samll_Story_List.Add(small_story5);
        samll_Story_List.Add(small_story6);
        samll_Story_List.Add(small_story7);
        samll_Story_List.Add(small_story8);
        samll_Story_List.Add(small_story9);
        samll_Story_List.Add(small_story10);
        samll_Story_List.Add(small_story11);
        samll_Story_List.Add(small_story12);
        samll_Story_List.Add(small_story13);
        samll_Story_List.Add(small_story14);
        samll_Story_List.Add(small_story15);
        samll_Story_List.Add(small_story16);
        samll_Story_List.Add(small_story17);
        samll_Story_List.Add(small_story18);
        samll_Story_List.Add(small_story19);
        samll_Story_List.Add(small_story20);
        samll_Story_List.Add(small_story21);
        samll_Story_List.Add(small_story22);
        samll_Story_List.Add(small_story23);
        samll_Story_List.Add(small_story24);
        samll_Story_List.Add(small_story25);
        samll_Story_List.Add(small_story26);
        samll_Story_List.Add(small_story27);
        samll_Story_List.Add(small_story28);
        // Six big stories, which only Take_Big_Take uses.
        Big_Story_List.Add(Big_story1);
        Big_Story_List.Add(Big_story2);
        Big_Story_List.Add(Big_story3);
        Big_Story_List.Add(Big_story4);
        Big_Story_List.Add(Big_story5);
        Big_Story_List.Add(Big_story6);

        // Close_button is stored as a GameObject, so its Button is fetched to attach the listener.
        Close_button.GetComponent<Button>().onClick.AddListener(() =>
        {
            Close_This();
        });

        // Closes the outer TotalPanel first and then this panel.
        ALL_Close.onClick.AddListener(() =>
        {
            TotalPanel.instance.closeTotalPanel();
            Close_This();
        });

        // Opens the buy panel by scaling it to (1.2125, 1, 0) over 0.3s and hides the other
        // buttons through View_manger.
        Buy_card.onClick.AddListener(() =>
        {
            //  交互执行到选购部分
            Buy_cards_Panel.transform.DOScale(new Vector3(1.2125f, 1, 0), 0.3f);

            View_manger.Instace.hideButton();
        });
        mushi_take.onClick.AddListener(() =>
        {

        });
    }

    /// <summary>
    /// The same action as the ltch listener, available as a public method.
    /// </summary>
    public void ltch2()
    {
        // 选择1  忏悔
        Debug.Log("执行忏悔");
        print("执行忏悔");
        // 执行2 跳转到小页面.缩小表体
        Total_Panel.transform.DOScale(new Vector3(1.38f, 1.36f, 0), 0.8f);
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 交互设置
    /// </summary>
    /// <param name="image"></param>
    /// <param name="Names"></param>
    public void Set_Take(Sprite image, string Names)
    {

        // The branches are checked in order, so a name that contains both keywords takes this
        // first branch. This branch leaves shoeTake_s[0] and [1] as they were, while the other two
        // branches set them explicitly.
        if (Names.Contains("国王"))
        {

            Buy_card.gameObject.SetActive(false);
            ltch.gameObject.SetActive(false);
            shoeTake_s[2].SetActive(false);
            image_.sprite = image;
            Name.text = Names;
        }
        else if (Names.Contains("牧师神父"))
        {
            shoeTake_s[0].SetActive(false);
            shoeTake_s[1].SetActive(false);
            shoeTake_s[2].SetActive(true);

            Buy_card.gameObject.SetActive(false);
            ltch.gameObject.SetActive(true);

            image_.sprite = image;
            Name.text = Names;
        }
        else
        {
            // Any other speaker gets the buying group 1 and the Buy_card button, and the priest
            // controls are hidden.
            shoeTake_s[0].SetActive(false);
            shoeTake_s[1].SetActive(true);
            ltch.gameObject.SetActive(false);
            shoeTake_s[2].SetActive(false);

            Buy_card.gameObject.SetActive(true);
            image_.sprite = image;
            Name.text = Names;

        }



    }
    /// <summary>
    /// 小故事执行
    /// </summary>
    public void Take_sm()
    {
        Mess.gameObject.SetActive(true);
        shoeTake_s[0].SetActive(false);
        shoeTake_s[1].SetActive(false);
        // Stops any Take_Smting still running, so two stories never type into Mess at the same
        // time.
        StopAllCoroutines();
        Mess.text = "";
        // 判断对话，执行Take1
        int type = Random.Range(0, 10);
        if (type < 6)
        {

            Close_Imaghe.SetActive(true);
            ALL_Close.gameObject.SetActive(true);
            StartCoroutine(Take_Smting(samll_Story_List[Random.Range(0, samll_Story_List.Count)]));
        }
        else
        {
            
            // In the choice branch the close controls are hidden, so the player has to answer
            // through the Take_Story buttons.
            ALL_Close.gameObject.SetActive(false);
            Close_Imaghe.SetActive(false);
            //执行选项选择, 3选项
            Show_Take_Y_ir_N(0);
        }
    }
    /// <summary>
    /// 大故事
    /// </summary>
    public void Take_Big_Take()
    {
        Mess.gameObject.SetActive(true);
        // Cancels an unfinished story before a new one starts, as Take_sm does.
        StopAllCoroutines();
        Mess.text = "";
        Close_Imaghe.SetActive(true);
        ALL_Close.gameObject.SetActive(true);
        shoeTake_s[0].SetActive(false);
        shoeTake_s[1].SetActive(false);
        // Passing true shortens the pause after each line from 2s to 1.5s.
        StartCoroutine(Take_Smting(Big_Story_List[Random.Range(0, Big_Story_List.Count)], true));
        Button1.gameObject.SetActive(false);
        Button2.gameObject.SetActive(false);
    }
    /// <summary>
    /// 选择执行, 1是买卡,0是选项，2是预言家
    /// </summary>
    /// <param name="index"></param>
    public void Show_Take_Y_ir_N(int index)
    {
        // 执行选择, 0是原始部分，1是购买卡牌部分，2是预言家倒卡部分。
        shoeTake_s[index].SetActive(true);
        // Resets the Yes label and the health confirmation flag before DoTake runs, so a
        // half-finished purchase does not carry over into a new conversation.
        if (index == 2)
        {
            //1.获取对象的TakeStory组件
            //2.调用chongzhiMushi()方法,重置预言家选项
            shoeTake_s[index].GetComponent<Take_Story>().chongzhiMushi();
        }
        // 根据类型来弹出不同的选择
        shoeTake_s[index].GetComponent<Take_Story>().DoTake(index);
    }

    /// <summary>
    /// 对白,包含语句和故事
    /// </summary>
    /// <param name="takes"></param>
    /// <param name="is_Big"></param>
    /// <returns></returns>
    IEnumerator Take_Smting(string[] takes, bool is_Big = false)
    {

        // Each line is typed over 0.5s, then the loop waits 2s, or 1.5s for big stories. A
        // three-line small story therefore runs 6s before the close button appears.
        foreach (string a in takes)
        {
            // Cleared first so that DOText types the new line from empty instead of starting from
            // the previous one.
            Mess.text = "";
            Mess.DOText(a, 0.5f);

            if (is_Big)
            {
                yield return new WaitForSeconds(1.5f);
            }
            else
            {
                yield return new WaitForSeconds(2f);

            }
        }

        // Reached only when every line has been shown. If StopAllCoroutines interrupts the story,
        // the close button stays hidden.
        Close_button.SetActive(true);


    }

    /// <summary>
    /// 关闭对白
    /// </summary>
    public void Close_This()
    {
        // Stays true for the one-second shrink and is reset in OnComplete.
        closeing = true;
        Close_button.SetActive(false);
        // 将其关闭隐藏。
        transform.DOScale(Vector3.zero, 1).OnComplete(() => {
            closeing = false;
        });
        // Runs at once and does not wait for the shrink to finish.
        View_manger.Instace.Hidden_UI(true);//开启其装饰UI
    }





    #region 所有的对白
    /// <summary>
    /// Each array is one small story and each element is one line that Take_Smting types in turn.
    /// There are 28, and Start adds every one of them to samll_Story_List.
    /// </summary>
    string[] small_story1 =
    {
        "可我究竟说的是什么呢  思考的价值吗"
    };

    string[] small_story2 =
    {
        "曾经有个和你一样的骑士，他来到这，怀揣着希望"
    };

    string[] small_story3 =
    {
        "这是个无尽的故事","从这座城堡建立开始  就已经有无数的骑士来到这里","不要怀疑你的目标 "
    };


    string[] small_story4 =
    {
        "可故事的结局终究会是美好的 " , "公主被解救  骑士获得了奖赏","没有痛苦的故事真的存在吗"
    };

     string[] small_story5 =
    {
        "可骑士最终也没有找到自己的位置 他会悲伤" ,"不 不是没有找到公主的悲伤"
    };

    string[] small_story6 =
    {
        "城堡里会再次响起那悠扬的乐声吗?"
    };

     string[] small_story7 =
    {
        "拯救公主是你唯一的使命"
    };

     string[] small_story8 =
    {
        "就像每个故事的标配，正义的骑士和邪恶的巨龙"
    };

     string[] small_story9 =
    {
        "战斗吧！我的骑士，冲上更高的楼层"
    };

     string[] small_story10 =
    {
        "我听说公主一直被恶龙困在99层"
    };

     string[] small_story11 =
    {
        "偶尔也要施舍一点广告给开发者，他们真的很累"
    };

     string[] small_story12 =
    {
        "我在这里只负责给你聊天，创始者赋予我的使命"
    };

     string[] small_story13 =
    {
        "你要吃水果吗？10金币一个"
    };

     string[] small_story14 =
    {
        "我接个电话"
    };

     string[] small_story15 =
    {
        "我喝杯水"
    };

     string[] small_story16 =
    {
        "明天再说吧，我要睡觉了"
    };

    string[] small_story17 =
    {
        "偷偷告诉你开发者是两名学生哦"
    };

     string[] small_story18 =
    {
        "我听说旁边的城堡在招新骑士"
    };

     string[] small_story19 =
    {
        "卡牌，卡牌，卡牌"
    };

     string[] small_story20 =
    {
        "我的王座呢，我有点累了"
    };

     string[] small_story21 =
    {
        "如果有很多人在这座城堡，我会很开心的" ,"开发者也会更有动力"
    };

     string[] small_story22 =
    {
        "公主被邪恶的巨龙抓走了，现在身为骑士的人该去救他了"
    };

     string[] small_story23 =
    {
        "英雄也会失望   会悲伤"
    };

     string[] small_story24 =
    {
        "只不过这座城堡没有黑夜，可你能否认悲伤的存在？"
    };

     string[] small_story25 =
    {
        "因为你会迷失  会怀疑  所以我在这"
    };

     string[] small_story26 =
    {
        "可故事的结局终究是美好的" ,"公主会被骑士拯救 恶龙终究会被战胜" ,"痛苦不复存在  可这是真的吗"
    };

    string[] small_story27 =
    {
        "还会有人在阁楼独自哭泣吗"
    };

    string[] small_story28 =
    {
        "只不过漫漫长夜 或许都只是其中的独步者"
    };
    #endregion 
    #region 所有大故事
    /// <summary>
    /// Big story arrays that Start adds to Big_Story_List.
    /// </summary>
    string[] Big_story1 =
    {
        "我当然是国王" , "这顶王冠不就是最好的证明" ,"当我第一次来到这座城堡" , "从废墟中带上这座王冠" ,"我就是国王了"
    };

    string[] Big_story2 =
    {
        "-优雅的提琴手-","曾经我们每晚都能听到 悠扬的乐曲声" , "它的演奏者是迪卡斯" , "一位绝对伟大的音乐家" , "曾经国王最喜欢听这种音乐" , "可直到不知是哪天" , "城堡来了一群不速之客-职业小丑" , "国王哈哈大笑，当即赐赏他们" , "国王似乎喜欢上了这种滑稽的娱乐" , "他们以故意出丑来取悦国王" , "渐渐的音乐家被不再被重视了" , "但我们仍然每天能听到" , "他在自己的房间中" , "独自拉奏" , "那声音不再欢乐，充满着悲伤" , "直到有一天他房间的音乐停止了" , "我们想他也许是死掉了吧  可他的确是死掉了" , "只不过宫廷中又多出了   一位取悦国王的小丑"
    };

    string[] Big_story3 =
    {
        "我有没有给你讲过哭泣王子的故事" , "从前有一位王子  他本是无忧无虑" , "但在国王外出的时候  一位巫女进入了城堡" , "给他施加了诅咒" , "让他从此失去了说话的能力" , "国王回来之后十分悲伤" , "但即使最好的御医 也对此无能为力" , "渐渐的大家都开始远离小王子" , "没人再愿意陪他玩耍" , "他渐渐的将自己封闭在房间中" ,"每晚都能听到细微的哭声"
    };

    string[] Big_story4 =
   {
        "-黑色的白雪-","可这座城堡总有怪事发生" , "那是一天深夜" , "小公主还在外面玩耍" ,"突然她跑进来" ,"大声的呼喊着  “黑色的雪！”" ,"是啊，黑色的雪" ,"那当然是黑色的雪" ,"只不过那天深夜 " ,"似乎所有人都很焦灼"
    };

    string[] Big_story5 =
   {
        "-灰色骑士-","从前有一个比你还优秀的骑士" , "强大 努力  他本可以一直往上走拯救出公主" , "可在无休止的挑战中" , "他对自己产生了怀疑" ,"认为这一切没有意义  甚至认为公主是不存在的" ,"他说这座塔是座监狱" ,"被困住的从来不是公主 而是他自己 " ,"真的是不可理喻 " ,"..." ,"他彻底疯掉了","我们将它囚禁在低下一层"
    };

    string[] Big_story6 =
   {
        "国王特别喜欢在城堡上面看夕阳" , "他害怕丢失这么美的景色" , "于是指派了一名守卫" , "让他每天盯着太阳" ,"如果哪天太阳没有升起就报告给他" ,"于是在年复一年中  " ,"“夕阳守卫”只干了一件事" ,"每天盯着太阳" ,"他的工作从来没有疏忽 " ,"国王说他是最负责的骑士" ,"可被国王认同的价值   真的有价值吗？" ,"还是这一切都是个人价值的谎言呢"
    };
    #endregion
}
