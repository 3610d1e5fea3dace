/*
 * Runs a dungeon session's player control and its ending. It moves and turns the player from one
 * of two on-screen joysticks or the keyboard, plays attack animations and swaps the level
 * background. When the game ends it draws a reward card, pays gold and records bests. Awake
 * publishes the instance through the static game_Manger and keeps the base speeds. Start reads the
 * joystick choice from Save, and one second later Wait_Qualyy sorts card types by quality into the
 * lists End_Game draws from. End_Game waits for the end panel's slide before it draws, saves
 * through Save and Scane_Mess, and posts a new high score off the main thread.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Chronos;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;

public class Game_Manger : MonoBehaviour
{

    public bool Is_Model1;

    public Joystick joystick;
    public Joystick Fix_joy;
    /// <summary>
    /// Update recomputes these every frame from the Player's contact flags, so a value set from
    /// outside is overwritten on the next Update.
    /// </summary>
    public bool Can_L=true;
    public bool Can_R = true;
    public bool Can_U = true;
    public bool Can_D = true;
    /// <summary>
    /// Static, so every instance shares the choice. Start reloads it from Save, where "0" selects
    /// joystick and any other value selects Fix_joy.
    /// </summary>
    public static bool FixJoy = true;
    public static bool First_do = true;

    /// <summary>
    /// Start fills this with the Card_Ctrl names in the order of their values. Wait_Qualyy pairs
    /// each name by position with Card_Manger.Instance.Card_All_Index, and the draw for levels up
    /// to 20 uses its Count.
    /// </summary>
    public List<string> Card_all_list;
    /// <summary>
    /// Wait_Qualyy fills these buckets: this one with quality 0, RareList with 1 and Epic_list with
    /// 2. End_Game draws from RareList and Epic_list above level 20.
    /// </summary>
    public List<Card_Ctrl> Nor_card_list;
    public List<Card_Ctrl> RareList;
    public List<Card_Ctrl> Epic_list;

   


    public bool Is_boos_Do;
    public GameObject Player;
    public Player Player_scritp;
    Animator Player_Anim;
    public Timeline Player_TimeLine;

    public static Game_Manger game_Manger;

    /// <summary>
    /// Multiplies every movement path. Awake copies its starting value into NormSpeed.
    /// </summary>
    public float Speed = 1;

    /// <summary>
    /// Baselines taken in Awake, from Speed and Add_Speed, before anything changes them.
    /// </summary>
    public float NormSpeed;
    public float Nor_Add_Speed;
    public float Add_Speed = 4;
    public float Low_Speed = 1;
    public float Low_add_Speed = 2;
    public int Att = 1;



    /// <summary>
    /// Makes Player_Att set DunAtt instead of Att.
    /// </summary>
    public bool Now_Dun;
    /// <summary>
    /// Picks the draw tier in End_Game: up to 20, 21 to 50, or above 50.
    /// </summary>
    public int Now_Level;
    public GameObject[] Scance;
    public GameObject Scan;
    public int nnn;

    public bool is_Xt;
    List<int> map_index;
    public GameObject Map2_Scane;
    public GameObject fool1;
    public GameObject fool2;
    public GameObject xianzhi1;
    public GameObject xianzhi2;

    /// <summary>
    /// The background Game_Change_Scance chose last: 0 to 2 indexes Scance, and 4 marks Map2_Scane.
    /// It starts at 0, so if the first switch is a normal one it never shows Scance[0].
    /// </summary>
    int lowindex;

    public GameObject NewMax;
    public Card_Ctrl cards;
    public GameObject End_Panel;
    public Sprite sprite;
    public Image ZZcard;
    public Text Add_text_game;
    public enum Player_Move
    {
        Up,Down,Left,Right
    }

    /// <summary>
    /// Form fields and address used by Updata_max. End_Game builds its own for the score upload.
    /// </summary>
    Dictionary<string, string> dic;
    string goUrl = "http://203.0.113.10:80/Updata_Myself_Rank";

    /// <summary>
    /// Working gold total during a card draw in End_Game. It is loaded from Scane_Mess.Instate.Gold
    /// before any refund is added.
    /// </summary>
    public int gold_now;

    

    /// <summary>
    /// The Animator must be on Player. Invoke finds Wait_Qualyy by its name string, so renaming
    /// that method silently stops the delayed sort, and the quality lists stay empty until it runs.
    /// </summary>
    private void Start()
    {
        Player_Anim = Player.GetComponent<Animator>();
        foreach (string name in System.Enum.GetNames(typeof(Card_Ctrl)))
        {
            Card_all_list.Add(name);
        }
        Invoke("Wait_Qualyy", 1f);
        if (Save.Instance.load_Joy_Static().Equals("0"))
        {
            FixJoy = false;
        }
        else
        {
            FixJoy = true;
        }
    }

    /// <summary>
    /// The loop starts at 1, so the first name in Card_all_list is never sorted. The i-th name's
    /// quality decides which list receives Card_All_Index[i].card, so that table must follow the
    /// same order as the enum. Qualities other than 0 to 2 are dropped.
    /// </summary>
    public void Wait_Qualyy()
    {
        for (int i=1;i<Card_all_list.Count;i++)
        {
            int value = Card_Manger.Instance.Get_Card_Quality(Card_all_list[i]);
            if (value == 0)
            {
                Nor_card_list.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }
            if (value == 1)
            {
                RareList.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }
            if (value == 2)
            {
                Epic_list.Add(Card_Manger.Instance.Card_All_Index[i].card);
            }

        }
        
    }

    /// <summary>
    /// Awake runs before any Start in the same load, so other scripts can reach game_Manger from
    /// their own Start. If several instances exist, the last one to awake replaces it.
    /// </summary>
    private void Awake()
    {
        NormSpeed = Speed;
        Nor_Add_Speed = Add_Speed;
        game_Manger = this;
    }
    public void Set_Att(int att)
    {
        Att = att;
    }
    /// <summary>
    /// Each move is allowed only while the matching Player flag is false: rbody stops left, lbody
    /// stops right, LUbody stops up and lfoot stops down.
    /// </summary>
    private void Update()
    {
        Can_L = !Player_scritp.rbody;
        Can_R = !Player_scritp.lbody;
        Can_U = !Player_scritp.LUbody;
        Can_D = !Player_scritp.lfoot;
        // The two branches differ only in which joystick they read. The axes are tested
        // separately, so a diagonal push calls Move_Player twice in one frame, and a blocked
        // direction stops only its own axis.
        if (!FixJoy)
        {
            if (joystick.Horizontal < 0 && Can_L)
            {
                Move_Player(Player_Move.Left);
            }
            if (joystick.Horizontal > 0 && Can_R)
            {
               Move_Player(Player_Move.Right);
            }
            if (joystick.Vertical > 0 && Can_U)
            {
                Move_Player(Player_Move.Up);
            }
            if (joystick.Vertical < 0 && Can_D)
            {
                Move_Player(Player_Move.Down);
            }

            // Run turns on while either axis is off zero. It turns off only when both axes are
            // exactly zero.
            if (joystick.Horizontal != 0 || joystick.Vertical != 0)
            {
                Player_Anim.SetBool("Run", true);
            }
            if (joystick.Horizontal == 0 && joystick.Vertical == 0)
            {
                Player_Anim.SetBool("Run", false);
            }

        }
        else
        {
            if (Fix_joy.Horizontal < 0 && Can_L)
            {
                Move_Player(Player_Move.Left);
            }
            if (Fix_joy.Horizontal > 0 && Can_R)
            {
                Move_Player(Player_Move.Right);
            }
            if (Fix_joy.Vertical > 0 && Can_U)
            {
         
                Move_Player(Player_Move.Up);
            }
            if (Fix_joy.Vertical < 0 && Can_D)
            {
           
                Move_Player(Player_Move.Down);
            }

            if (Fix_joy.Horizontal != 0 || Fix_joy.Vertical != 0)
            {
                Player_Anim.SetBool("Run", true);
            }
            if (Fix_joy.Horizontal == 0 && Fix_joy.Vertical == 0)
            {
                Player_Anim.SetBool("Run", false);
            }

        }

       


        // The keyboard handles at most one key per frame, in the order D, A, S, W, J, T, and T
        // ends the run once per press. It moves with Time.deltaTime, so Chronos time scaling on
        // Player_TimeLine does not apply.
        if (Input.GetKey(KeyCode.D))
        {
            this.Player.transform.localScale = new Vector3(1, 1, 1);
            this.Player.transform.position += Vector3.right * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            this.Player.transform.localScale = new Vector3(-1, 1, 1);
            this.Player.transform.position += Vector3.left * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.S))
        {
            this.Player.transform.position += -Vector3.up * Time.deltaTime * Speed;
        }
        else if (Input.GetKey(KeyCode.W))
        {
            this.Player.transform.position += Vector3.up * Time.deltaTime * Speed;
        }
        else if(Input.GetKey(KeyCode.J))
        {
            Player_Att();
        }
        else if(Input.GetKeyDown(KeyCode.T))
        {
            End_Game();
        }
    }
    /// <summary>
    /// Plays sound 1 through Music_Ctrl and sets one of two animator bools. This method only ever
    /// sets the bool to true.
    /// </summary>
    public void Player_Att()
    {
        Music_Ctrl.music.Player_Music(1);
        if (!Now_Dun)
        {
            Player_Anim.SetBool("Att", true);
        }
        else
        {
            Player_Anim.SetBool("DunAtt", true);
        }
    }

    /// <summary>
    /// Rereads the active joystick instead of taking a strength, and multiplies by the signed axis
    /// value. Up and Down therefore share one formula, and the sign of Vertical gives the
    /// direction. Example: Vertical -0.5, Player_TimeLine.deltaTime 0.02 and Speed 2 move y by
    /// -0.02. It uses the Chronos timeline's deltaTime, so the player slows when that timeline is
    /// slowed.
    /// </summary>
    public void Move_Player(Player_Move player_Move)
    {
        float v_vertical;
        float Horzol;
        if (!FixJoy)
        {
            v_vertical = joystick.Vertical;
            Horzol = joystick.Horizontal;
        }
        else
        {
            v_vertical = Fix_joy.Vertical;
            Horzol = Fix_joy.Horizontal;

        }
        
        switch (player_Move)
        {
            case Player_Move.Up:
                
                Player.transform.position += Vector3.up*v_vertical * Player_TimeLine.deltaTime * Speed;
                break;
            case Player_Move.Down:
              
                Player.transform.position += Vector3.up * v_vertical * Player_TimeLine.deltaTime * Speed;
                break;
            case Player_Move.Left:
               
                Player.transform.position += Vector3.right*Horzol* Player_TimeLine.deltaTime * Speed;
                // Facing is set by the x scale: -1 for the normal sprite, or -3 when
                // Player.Is_Tank. A tank's y scale is 3, so its larger size is kept.
                if (!this.Player.GetComponent<Player>().Is_Tank)
                {
                    this.Player.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    this.Player.transform.localScale = new Vector3(-3, 3, 1);
                }
                break;
            case Player_Move.Right:
               
                Player.transform.position += Vector3.right * Horzol * Player_TimeLine.deltaTime * Speed;
                if (!this.Player.GetComponent<Player>().Is_Tank)
                {
                    this.Player.transform.localScale = new Vector3(1, 1, 1);

                }
                else
                {
                    this.Player.transform.localScale = new Vector3(3, 3, 1);
                }
                break;
        }
        
      
    }
    /// <summary>
    /// dir should be 1 or -1. It becomes the x scale, tripled for a tank, so -1 on a tank gives
    /// (-3, 3, 1). Any other value stretches the sprite.
    /// </summary>
    public void Change_Player_Dir(int dir)
    {
        if (!this.Player.GetComponent<Player>().Is_Tank)
        {
            this.Player.transform.localScale = new Vector3(dir, 1, 1);

        }
        else
        {
            this.Player.transform.localScale = new Vector3(3*dir, 3, 1);

        }
        
    }


    /// <summary>
    /// Range(0, 10) returns 0 to 9, and 0 to 8 pass the test. So nine calls in ten pick one of the
    /// three Scance backgrounds and one in ten picks Map2_Scane. xianzhi1/xianzhi2 and fool1/fool2
    /// switch as pairs with the chosen map.
    /// </summary>
    public void Game_Change_Scance()
    {
        if (UnityEngine.Random.Range(0,10)<=8)
        {
            xianzhi1.SetActive(true);
            xianzhi2.SetActive(false);
            // Range(0, 3) returns 0 to 2, so the test below always passes.
            int index = UnityEngine.Random.Range(0, 3);
            if (index <= 2)
            {
                foreach(GameObject go in Scance)
                {
                    // Every background is activated so its fade can run. After the fades, only the
                    // chosen one is left opaque.
                    go.SetActive(true);
                }
                fool1.SetActive(true);
                fool2.SetActive(false);
                Map2_Scane.SetActive(false);
                // A repeat of the last background moves one step on and wraps from 2 to 0. Last 1
                // and drawn 1 gives 2; last 2 and drawn 2 gives 0.
                if (lowindex == index)
                {
                    if (lowindex < 2)
                    {
                        index = lowindex + 1;
                    }
                    else
                    {
                        index = 0;
                    }
                }

                // All three backgrounds fade to transparent over 0.5 s before the new one fades
                // in, after a Map2_Scane round (lowindex 4) too.
                foreach (Transform ta in Scance[0].transform)
                {
                    if (ta.GetComponent<SpriteRenderer>() != null)
                    {
                        ta.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
                    }
                }
                foreach (Transform ta in Scance[1].transform)
                {
                    if (ta.GetComponent<SpriteRenderer>() != null)
                    {
                        ta.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
                    }
                }
                foreach (Transform ta in Scance[2].transform)
                {
                    if (ta.GetComponent<SpriteRenderer>() != null)
                    {
                        ta.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
                    }
                }

                // Stored so the next call can avoid repeating this background.
                lowindex = index;
                Scan = Scance[lowindex];
                foreach (Transform ta in Scan.transform)
                {
                    if (ta.GetComponent<SpriteRenderer>() != null)
                    {
                        ta.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
                    }
                }



            }


        }
        else
        {
            xianzhi1.SetActive(false);
            xianzhi2.SetActive(true);
            // The three backgrounds are switched off at once, without fading.
            foreach (GameObject go in Scance)
            {
                go.SetActive(false);
            }
            fool1.SetActive(false);
            fool2.SetActive(true);
            Map2_Scane.SetActive(true);
            // 4 lies outside 0 to 2. It marks Map2_Scane as current, so the next switch skips the
            // repeat check.
            lowindex = 4;
        }
       
    }

    /// <summary>
    /// Three steps run at once: the save button is hidden, time ends through Time_manger, and the
    /// ad is checked on the end panel's Draw_card_Manger. Everything else waits in the OnComplete
    /// callback of the panel's one-second slide to local x 100.
    /// </summary>
    public void End_Game()
    {
        View_manger.Instace.Save_Button.gameObject.SetActive(false);
        Time_manger.time_Manger.Time_End(true, false);
        End_Panel.GetComponent<Draw_card_Manger>().CheakAD();
        End_Panel.GetComponent<RectTransform>().DOLocalMoveX(100, 1).OnComplete(()=>
        {
            // Float Range includes both ends, so rd lies between -450 and 318, and _num = rd + 450
            // lies between 0 and 768, the width the threshold is measured against. On a first play
            // (saved best "0") rd is -440, which gives _num 10.
            float rd=UnityEngine.Random.Range(-450f,318f);
            if (Save.Instance.load_Data_Max() == "0")
            {
                rd =-450 + 10;
            }
            print(rd + "取到的随机数是");

            float _num = rd + 450f;
            ZZcard.sprite = sprite;
            End_Panel.GetComponent<Draw_card_Manger>().Clea_all();
            // A first-time player always gets Add_Heath_Card. It is added unlocked to the owned
            // list and saved, and this branch pays no gold.
            if (Save.Instance.load_Data_Max() == "0")
                {
                //第一次玩家抽奖      
                    Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(Card_Ctrl.Add_Heath_Card);
                    Cards_Type new_card = new Cards_Type();
                    new_card.card_type = Card_Ctrl.Add_Heath_Card;
                    new_card.locking = false;
                    ZZcard.sprite = mess.image;
                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                    now_list.Add(new_card);
                     Save.Instance.Save_Data(now_list);
                     End_Panel.GetComponent<Draw_card_Manger>().Set_Quall(Card_Manger.Instance.Get_Card_Quality(Card_Ctrl.Add_Heath_Card));
                }

                else
                {
                print(rd+"全部总结          "+_num+"   "+(768f*(Total.total.Get_pro() / 100f)));
                 // The threshold is Get_pro() percent of 768, so the card chance equals that
                 // percentage. Example: progress 25 gives a threshold of 192. rd -300 gives _num
                 // 150 and draws a card, while rd 0 gives 450 and pays gold only.
                 if (_num <= 768f*(Total.total.Get_pro()/100f))
                {
                    print("抽到卡牌了");
                    int index = 1;
                    Card_Ctrl value=Card_Ctrl.Att_Card;

                        if (Now_Level <= 20)
                        {
                         // Int Range excludes the max, so this picks 0 to Count - 2, the 19
                         // cards that GetCard_Ctrl maps.
                         index = UnityEngine.Random.Range(0, game_Manger.Card_all_list.Count - 1);
                         value = GetCard_Ctrl(index);
                        }
                        if (Now_Level > 20 && Now_Level <= 50)
                        {
                            // Range(0, 10) < 8 passes for 8 of the 10 values, so this tier is 80%
                            // rare and 20% epic. Above level 50 the test is < 4, giving 40% rare
                            // and 60% epic.
                            if (UnityEngine.Random.Range(0, 10) < 8)
                            {
                                index = UnityEngine.Random.Range(0, game_Manger.RareList.Count);
                                value = RareList[index];
                            }
                            else
                            {
                                index = UnityEngine.Random.Range(0, game_Manger.Epic_list.Count);
                                value = Epic_list[index];
                            }
                        }
                        if (Now_Level > 50)
                        {
                            if (UnityEngine.Random.Range(0, 10) < 4)
                            {
                                index = UnityEngine.Random.Range(0, game_Manger.RareList.Count);
                                value = RareList[index];
                            }
                            else
                            {
                                index = UnityEngine.Random.Range(0, game_Manger.Epic_list.Count);
                                value = Epic_list[index];
                            }
                        }
                    
                    print("抽到卡牌了   cardtype" + index);
                    Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(value);
                    ZZcard.sprite = mess.image;
                    gold_now = Scane_Mess.Instate.Gold;
                    // A card already owned is refunded in gold by quality: 50, 100 or 400 for
                    // quality 0, 1 or 2. A new card is added unlocked to the owned list, and the
                    // list is saved.
                    if (Cheak_ISre(value))
                    {

                        switch (Card_Manger.Instance.Get_Card_Quality(value))
                        {
                            case 0:
                                gold_now += 50;
                            End_Panel.GetComponent<Draw_card_Manger>().Set_re(50);
                            Save.Instance.Save_Data_Gold(gold_now);
                                break;
                            case 1:
                                gold_now += 100;
                                Save.Instance.Save_Data_Gold(gold_now);
                                End_Panel.GetComponent<Draw_card_Manger>().Set_re(100);
                                break;

                            case 2:
                                gold_now += 400;
                                Save.Instance.Save_Data_Gold(gold_now);
                                End_Panel.GetComponent<Draw_card_Manger>().Set_re(400);
                                break;
                        }

                    }
                    else
                    {
                        Cards_Type new_card = new Cards_Type();
                        new_card.card_type = value;
                        new_card.locking = false;
                        List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                        now_list.Add(new_card);
                        Save.Instance.Save_Data(now_list);
                        End_Panel.GetComponent<Draw_card_Manger>().Set_Quall(Card_Manger.Instance.Get_Card_Quality(value));
                    }


                    print("死亡然后加钱");
                    // Drawing a card adds only half the run's gold to gold_now; without a card the
                    // whole run's gold is added. Example: 300 gold, a duplicate rare (+100) and 90
                    // run gold give 445.
                    Scane_Mess.Instate.Gold = gold_now + Total.total.Get_Gold() / 2;
                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                    End_Panel.GetComponent<Draw_card_Manger>().Set_Gold_Add(Total.total.Get_Gold() / 2);
                }
                else
                {
                    Scane_Mess.Instate.Gold += Total.total.Get_Gold();
                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                    End_Panel.GetComponent<Draw_card_Manger>().Set_add_text(Total.total.Get_Gold());
                }



            }
            // Static hand-off to Draw_card_Manger: the position rd and the flag that starts its
            // progress display. Both are set before DoCard runs.
            Draw_card_Manger.Pro_num = rd;
            Draw_card_Manger.DoPro = true;


            End_Panel.GetComponent<Draw_card_Manger>().DoCard();
            End_Panel.GetComponent<Draw_card_Manger>().SetProGess(Total.total.Get_pro(), Total.total.Get_Scorce());

            int Scroe = Total.total.Get_Scorce();
         
            int EnemyCount = Total.total.Get_Enemy_Die_Num();
            int CengNum = Total.total.Get_ChengShu();
          


            // Saved bests are strings read with int.Parse. A count or floor is saved only when it
            // beats the stored value.
            if (EnemyCount> int.Parse(Save.Instance.load_jsEenyCount()))
            {
                Save.Instance.save_JsEmenyCount(EnemyCount);
            }
            if (CengNum> int.Parse(Save.Instance.load_MaxCeng()))
            {
                Save.Instance.save_MaxCeng(CengNum);
            }


            // A new best score shows NewMax and updates Scane_Mess and Save, then posts the name
            // and score. This local goUrl hides the field of the same name and uses a different
            // path; HTTP.Post keeps only the path and query of it.
            if (Scroe> Scane_Mess.Instate.MaxScore)
            {
                print("执行最高分了");
                NewMax.SetActive(true);
                Scane_Mess.Instate.MaxScore = Scroe;
                Save.Instance.Save_Data_Max(Scroe);
                string goUrl = "http://203.0.113.10:80/Update_Mysele_Score";
                Dictionary<string, string> dic1 = new Dictionary<string, string>();
                dic1.Add("name", Scane_Mess.Instate.Name);
                dic1.Add("score", Scroe + "");
                try
                {
                    // A separate thread keeps the network call off the main thread. This catch
                    // covers starting the thread; a failed HTTP.Post is caught on that thread.
                    new System.Threading.Thread(() =>
                    {
                        try
                        {
                            HTTP.Post(goUrl, dic1);
                        }
                        catch (System.Exception)
                        {
                            print("上传出错");
                        }
                    }).Start();
                }
                catch (System.Exception)
                {

                }
            }
        });


    }
    /// <summary>
    /// Posts the stored best score to the goUrl field on the caller's thread, which waits for the
    /// response. A failure is printed and otherwise ignored.
    /// </summary>
    public void Updata_max()
    {
        dic = new Dictionary<string, string>();
        dic.Add("name", Scane_Mess.Instate.Name);
        dic.Add("score", Scane_Mess.Instate.MaxScore + "");
        try
        {

            HTTP.Post(goUrl, dic);

        }
        catch (System.Exception)
        {
            print("上传出错");
        }
    }
    /// <summary>
    /// A linear search of owned cards by type alone. The locking flag is not checked, so a locked
    /// copy still counts as owned.
    /// </summary>
    public bool Cheak_ISre(Card_Ctrl card)
    {
        foreach(Cards_Type ca in Scane_Mess.Instate.card_type_list)
        {
            if (card == ca.card_type)
            { 
                return true;
            }
          
        }
        return false;
    }

    /// <summary>
    /// Fixed table from draw index to card, used for levels up to 20. Any index outside 0 to 18
    /// returns Card_Ctrl.Noon.
    /// </summary>
    public Card_Ctrl GetCard_Ctrl(int num)
    {
        Card_Ctrl card = Card_Ctrl.Noon;
        switch (num)
        {
            case 0:
                card = Card_Ctrl.Att_Card;
                break;
            case 1:
                card = Card_Ctrl.Att_Super;
                break;
            case 2:
                card = Card_Ctrl.Add_Heath_Card;
                break;
            case 3:
                card = Card_Ctrl.Add_Heath_Super;
                break;
            case 4:
                card = Card_Ctrl.Gold_Sword;
                break;
            case 5:
                card = Card_Ctrl.Iron_Axe;
                break;
            case 6:
                card = Card_Ctrl.Protect;
                break;
            case 7:
                card = Card_Ctrl.Speedup;
                break;
            case 8:
                card = Card_Ctrl.Flame;
                break;
            case 9:
                card = Card_Ctrl.TimeLow;
                break;
            case 10:
                card = Card_Ctrl.Giant_tanks;
                break;
            case 11:
                card = Card_Ctrl.Supplement;
                break;
            case 12:
                card = Card_Ctrl.Nojurct;
                break;
            case 13:
                card = Card_Ctrl.Die_all;
                break;
            case 14:
                card = Card_Ctrl.Go_next;
                break;
            case 15:
                card = Card_Ctrl.cold;
                break;
            case 16:
                card = Card_Ctrl.Bow;
                break;
            case 17:
                card = Card_Ctrl.ChuanSong;
                break;
            case 18:
                card = Card_Ctrl.FaZhang;
                break;

        }
        return card;
    }
}
/// <summary>
/// A plain pair of a card type and its lock flag.
/// </summary>
public class Card_Unlock_Mess
{
    public Card_Ctrl Card_type;
    public bool Lock;
}
