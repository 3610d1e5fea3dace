/*
 * Drives one choice dialog group. DoTake(type) writes a prompt chosen by type, fades in Yes and
 * No, and rebinds both buttons on every call. What Yes does depends on the GameObject's name and
 * on static Player_main_Ctiy flags. The card group opens Paizu_Ctrl. The priest group runs a
 * two-press purchase of one extra max HP for 555 gold. Any other group starts a big story through
 * Take. No fades everything out and scales the parent to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Take_Story : MonoBehaviour
{
    public Text tile_Text;
    public Text Yes;
    public Text xian;
    public Text No;
    public Text xian2;
    public Button Yes_button;
    public Button No_button;
    public GameObject jxjsPanel;
    /// <summary>
    /// Set true only when the type 3 prompt has finished typing. If Yes is pressed earlier, the
    /// confirmation prompt is simply reopened and nothing is bought.
    /// </summary>
    public bool yes_addHeath = false;
    /// <summary>
    /// Indexed directly by the stored max HP value, so it needs a sprite for every value that can
    /// be saved.
    /// </summary>
    public Sprite[] HP;
    public Image xsHp;
    public Paizu_Ctrl paiz_Ctrl;
    public GameObject kazu;
    /// <summary>
    /// Records the last prompt type. The card branch opens the card panel only when this is
    /// nonzero.
    /// </summary>
    public int qishitype;


    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// 显示交互对话
    /// </summary>
    /// <param name="type"> 0是主线，1是购买，2是倒卡</param>
    public void DoTake(int type)
    {
        // A duration of 0 restores full alpha at once, in case a previous No press faded the text
        // out.
        tile_Text.DOFade(1, 0);
        if (type == 0)
        {
            tile_Text.DOText("愿意听我讲个故事吗?", 0.5f);
        }
        else if (type == 1)
        {
            // 购买交互
            Take.Instance.Mess.gameObject.SetActive(false);
            tile_Text.DOText("Hi,有什么需要我帮助的", 0.5f);

        }
        else if (type == 2)
        {
            // 倒卡
            Take.Instance.Mess.gameObject.SetActive(false);

            string one_text = "孩子，你需要进行救赎吗？";
            string two_text = "快乐只是人生的瞬间，痛苦才是全部";
            string three_text = "至少我们能够留下那些感动的瞬间吧";
            string four_text = "活在自己世界中的人也一定是孤独的吧";
            // The max is exclusive, so id is 1 to 4, one for each case.
            int id = UnityEngine.Random.Range(1, 5);
            tile_Text.text = "";
            switch (id)
            {
                case 1:
                    // 选项1
                    tile_Text.DOText(one_text, 0.5f);
                    break;
                case 2:
                    tile_Text.DOText(two_text, 0.5f);
                    break;
                case 3:
                    tile_Text.DOText(three_text, 0.5f);
                    break;
                case 4:
                    tile_Text.DOText(four_text, 0.5f);
                    break;
            }

        }
        else if (type == 3)
        {
            // The flag is set in OnComplete, which makes the second Yes press the one that buys.
            tile_Text.DOText("你确定使用555金币进行增加一格血量上限吗？", 0.5f).OnComplete(() => {
                yes_addHeath = true;

            });
           
        }
        else if (type == 4)
        {
            // 祈祷成功
            tile_Text.DOText("祈祷完成,你的血量上限+1", 0.8f).OnComplete(()=> {
                // Once the 0.8s message finishes, the whole Take panel closes.
                Take.Instance.Close_This();
            });
        }
        else if (type == 5) {
            tile_Text.text = "";
            tile_Text.DOText("你已经是最大血量上限了", 0.5f);
        }
        else if (type == 6) {
            tile_Text.text = "";
            tile_Text.DOText("你的金币不够哦", 0.5f);
        }
        else
        {
            // 买牌逻辑
            tile_Text.DOText("Hi,有什么需要我帮助的", 0.5f);
        }

        //1.将“交互文字”先清空。
        Take.Instance.Mess.text = "";
        //2.显示Yes和No按钮。
        Yes.DOFade(1, 1);
        No.DOFade(1, 1);
        xian.DOFade(1, 0.8f);
        xian2.DOFade(1, 0.8f);
        Yes_button.gameObject.SetActive(true);
        No_button.gameObject.SetActive(true);
        // 记录本体是第X步
        qishitype = type;

        // DoTake is called again and again on the same object, including from inside this Yes
        // handler. Without clearing, one click would also run every earlier handler.
        Yes_button.onClick.RemoveAllListeners();
        No_button.onClick.RemoveAllListeners();

        Yes_button.onClick.AddListener(() =>
        {
            //3.添加监听
            //执行具体

            // 打印出本体的名称

            print(gameObject.name);

            // Name checks come in order, and each needs its static flag as well. If a flag is
            // false, the click falls through to the story branch.
            if (gameObject.name.Contains("骑士卡组") && Player_main_Ctiy.CBqs)
            {
                // 购买卡牌
                Take.Instance.Mess.gameObject.SetActive(false);
                StopAllCoroutines();
                if (qishitype != 0) {
                    paiz_Ctrl.gameObject.SetActive(true);
                    paiz_Ctrl.Open(0);
                    
                }
            }
            else if (gameObject.name.Contains("牧师神父卡组") && Player_main_Ctiy.mushi)
            {
                // 预言家倒卡
                Take.Instance.Mess.gameObject.SetActive(false);
                StopAllCoroutines();
                // 打印祈祷+确定加血
                print("进行祈祷+确定加血");

                // Second press, after the type 3 prompt.
                if (yes_addHeath)
                {
                    // 确定加血,首先获取用户当前的金币数，金币不够就不加。
                    int Gold = Scane_Mess.Instate.Gold;
                    print("确定加血");
                    // With 500 gold, DoTake(6) shows a warning, nothing is saved, and yes_addHeath
                    // stays true. With 600 gold, max HP rises by one and 45 gold is saved.
                    if(Gold < 555) {
                        DoTake(6);
                        return;
                    }

                    // int.Parse throws if the saved value is not an integer.
                    int maxHp = int.Parse(Save.Instance.load_maxHp());
                    maxHp += 1;
                    // 存数据
                    Save.Instance.save_MaxHp(maxHp);
                    // 显示
                    xsHp.sprite = HP[maxHp];
                    print("储存最大血量：" + maxHp);
                    //  加血
                    DoTake(4);
                    yes_addHeath = false;
                    // 去掉金币
                    Gold -= 555;

                    // 重新设置本体金币
                    Scane_Mess.Instate.Gold = Gold;

                    // 重新存储本体金币
                    Save.Instance.Save_Data_Gold(Gold);
                }
                else
                {
                    // 打开界面，首先获取当前状态，读取这里的的血量，根据这个里的的血量更改血量
                    jxjsPanel.SetActive(true);
                    int HpLevel = int.Parse(Save.Instance.load_maxHp());
                    print("读取的最大血量：" + HpLevel);
                    // A level of 7 or more counts as full and shows DoTake(5). A level of 6 or
                    // less offers the purchase.
                    if (HpLevel > 6)
                    {
                        // 血量已满
                        DoTake(5);
                        xsHp.sprite = HP[HpLevel];
                    }
                    else {
                        // 确定花金币
                        DoTake(3);
                        // Relabels Yes for the confirmation step. chongzhiMushi restores the
                        // original label.
                        Yes.text = "确定";
                        xsHp.sprite = HP[HpLevel];
                    }
                }

            }
            else
            {
                // 执行小交互界面
                if (Player_main_Ctiy.Now_Take)
                {
                    // Acts only when Now_Take is set; otherwise Yes does nothing here.
                    Take.Instance.Take_Big_Take();
                }
            }






        });

        // Deactivates this object only when the 0.5s xian2 fade completes, while the parent
        // shrinks over the same 0.5s.
        No_button.onClick.AddListener(() =>
        {

            //执行具体
            tile_Text.DOText("", 0);
            Yes.DOFade(0, 0.5f);
            No.DOFade(0, 0.5f);
            xian.DOFade(0, 0.5f);
            xian2.DOFade(0, 0.5f).OnComplete(() => {
                gameObject.SetActive(false);
            });

            Yes_button.gameObject.SetActive(false);
            No_button.gameObject.SetActive(false);
            View_manger.Instace.Hidden_UI(true);//开启其装饰UI
            transform.parent.DOScale(Vector3.zero, 0.5f);

        });

    }

    /// <summary>
    /// 设置选项选中变成救赎
    /// </summary>
    public void chongzhiMushi() {
        // Called by Take before DoTake(2), so each new priest conversation starts at the first
        // step.
        Yes.text = "进行救赎";
        yes_addHeath = false;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
