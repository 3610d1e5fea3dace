/*
 * Runs the in-game HUD. Start wires the button listeners for sound, attack, dash, joystick mode,
 * save, pause, resume and exit. Awake publishes the instance through the static Instace field,
 * which Start itself and other scripts use. In the main city the attack button first opens
 * whichever dialogue or panel the static flags on Player_main_Ctiy and ranking select, and falls
 * through to a player attack otherwise. Set_Bow swaps the melee controls for an aiming joystick,
 * after which Update calls bow_Att_Do every frame to aim and flip the ranged weapon. Joystick mode
 * lives in the static Game_Manger.FixJoy and is stored through Save.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Max has no branch in Set_Bow or bow_Att_Do, so with it only the melee reset in Set_Bow can take
/// effect.
/// </summary>
public enum Weaspon_Far_Type {
    Gong,Fazhang,Max
}
public class View_manger : MonoBehaviour
{
    public GameObject kamiPanel;
    public Button Att_button, Move_button;
    public GameObject Player_gameobj;
    public bool isMainCtiy;
    public Text Heath;
    public GameObject Take_Panel;
    public Transform[] trs;
    public Button Main_button,Stop_Button,Music_button,Save_Button;
    public GameObject Save_Panel;
    public Sprite[] stop_sprite,music_sprite;
    public bool Stop;
    public GameObject ZTPanel;
    public Button Counit_button;
    public GameObject zt;
    public GameObject Exit_Panel;
    public Button Exit_Yes, Exit_No;
    public Sprite[] Main_Ctiy_Sprites;
    public GameObject Ranking_Panel,Start_Panel;
    public GameObject Start_Game_Image;
    public GameObject Ad_Gameee;
    public GameObject[] All_Views;
    public GameObject GG_Panel;
    public Sprite[] Joy_sprites;
    public Player player_true;
    public Button Joy_button;
    public bool is_Game_Scane;
    public GameObject AdButton;
    public GameObject Bow_Att_Joy;
    public bool Is_bow;
    public GameObject Model_Panel;
    public GameObject Load_Save;
    public GameObject Normal_Weaspon, Fazhang;
    public Sprite[] far_sp;//far_sprite[0]是gong far_sprite[1]是fazhang
    private Joystick bow;
    public GameObject Bow_obj;
    private GameObject Ctrl_Obj;
    public Weaspon_Far_Type Now_Far;

    public Image touxiang;
    public Text Level;
    public GameObject Levle_Ui;
    public GameObject Fix_Joy;
    /// <summary>
    /// Assigned in Awake, which runs before Start, so Start can already call Instace.Set_Joy_Type;
    /// if several instances exist, the last one to wake is kept.
    /// </summary>
    public static View_manger Instace;
    public GameObject Add_Heath_UI;
    /// <summary>
    /// Cleared when a dash starts and set again only when the move button's 1.5-second cooldown
    /// fill tween completes.
    /// </summary>
    public bool Can_Jump=true;
    public GameObject Joy, Att, Move_Supper;
    public Button Show_Card_out;

    public bool Music=true;
    void Start()
    {
        // Only game scenes restore the joystick mode; Joy_sprites[0] marks fixed mode and
        // Joy_sprites[1] floating mode, and Set_Joy_Type saves the mode again.
        if (is_Game_Scane) {
            if (Game_Manger.FixJoy) {
                Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[0];
                Instace.Set_Joy_Type(1);
            } else {
                Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[1];
                Instace.Set_Joy_Type(0);
            }
        }
        // Reads the stored sound setting before any click, so Music matches it from the start.
        Cheak_Music();
        player_true = FindObjectOfType<Player>();
        Music_button.onClick.AddListener(() => {
            // While Baoxiang.startKey is set, this button scales kamiPanel in instead of toggling
            // sound.
            if (Baoxiang.startKey) {//说明是一个特殊宝箱
                kamiPanel.transform.DOScale(new Vector3(0.5f, 0.5f, 0),0.5f);
            } else {
                // Stores 1 for on and 0 for off, the values Cheak_Music reads back; zt is shown
                // only while muted.
                if (!Music) {
                    print("执行这里了");
                    zt.SetActive(false);
                    Music = true;
                    Save.Instance.Save_Data_Music(1);
                    FindObjectOfType<Music_Ctrl>().Mute_model(false);
                } else {
                    Save.Instance.Save_Data_Music(0);
                    FindObjectOfType<Music_Ctrl>().Mute_model(true);
                    zt.SetActive(true);
                    Music = false;
                }
            }
            /*音效音乐打开关闭*/
        });
        Att_button.onClick.AddListener(() => { 
            /*攻击按钮*/
            if (isMainCtiy) {
                /*按键判断主城出现动画*/
                if (Player_main_Ctiy.Now_Take && !Take.closeing) {
                    Take_Panel.GetComponent<Take>().Set_Take(Main_Ctiy_Sprites[0], "失落的国王");
                    // Only this dialogue calls Take_sm, and only after the 0.5-second scale-in
                    // completes.
                    Take_Panel.transform.DOScale(new Vector3(0.84f, 0.2f, 0), 0.5f).OnComplete(delegate {
                        Take.Instance.Take_sm();
                    });
                    Hidden_UI(false);
                    return;
                } else if (Player_main_Ctiy.CBqs && !Take.closeing) {
                    Take_Panel.GetComponent<Take>().Set_Take(Main_Ctiy_Sprites[1], "城堡骑士");
                    Take_Panel.transform.DOScale(new Vector3(0.84f, 0.2f, 0), 0.5f);
                    Hidden_UI(false);
                    Take_Panel.GetComponent<Take>().Show_Take_Y_ir_N(1);
                    string dtime = Save.Instance.load_Data_ADTime();
                    gameObject.transform.DOScale(new Vector3(0.35f, 0.35f, 0), 0.4f);
                    print("读取的时间：" + dtime + "当前的时间：" + DateTime.Now.ToShortDateString());
                    // Compares date strings in the current culture's short date format; any
                    // mismatch with the stored string shows the ad panel.
                    if (dtime != DateTime.Now.ToShortDateString()) {
                        Ad_Gameee.transform.DOScale(new Vector3(0.37f, 0.37f, 0), 0.4f);
                    }
                    return;
                } else if (Player_main_Ctiy.mushi && !Take.closeing) {
                    Take_Panel.GetComponent<Take>().Set_Take(Main_Ctiy_Sprites[2], "牧师神父");
                    Take_Panel.transform.DOScale(new Vector3(0.84f, 0.2f, 0), 0.5f);
                    Hidden_UI(false);
                    Take_Panel.GetComponent<Take>().Show_Take_Y_ir_N(2);
                    return;
                } else if (ranking.NowRanking) {
                    Ranking_Panel.SetActive(true);
                    Ranking_Panel.GetComponent<RankingManger>().Open_Ranking();
                    Hidden_UI(false);
                    return;
                } else if (ranking.Dijiao) {
                    // Model_Panel opens only when load_Data_Key returns true.
                    if (Save.Instance.load_Data_Key()) {
                        Model_Panel.SetActive(true);
                        Model_Panel.GetComponent<SpecialStartPanel>().Show_this();

                    }
                }
                if (ranking.NowStart) {
                    // A null saved level means no save exists, so the start panel opens; otherwise
                    // the load panel opens.
                    if (Save.Instance.load_Data_Now_Level()== null) {
                        Start_Panel.SetActive(true);
                        Start_Panel.GetComponent<Start_Panel>().Start_Animt();
                        Hidden_UI(false);
                        return;
                    } else {
                        Load_Save.SetActive(true);
                        return;
                    }
                }
                if (ranking.NowGonggao) {
                    GG_Panel.SetActive(true);
                    GG_Panel.GetComponent<GongGao>().StartAnimt();
                    Hidden_UI(false);
                    return;
                }
            }
            // Reached whenever isMainCtiy is false, or in the main city when no branch above
            // returned.
            Game_Manger.game_Manger.Player_Att();

        });
        // Can_Jump blocks repeat dashes. The player becomes uninjurable and moves at Add_Speed,
        // and Wait_End_Add_Speed restores both after 0.5 s. Meanwhile the overlay fill drains over
        // 1.5 s as the cooldown.
        Move_button.onClick.AddListener(() => {
            if (!Can_Jump) {
                return;
            }
            Can_Jump = false;
            Player_gameobj.GetComponent<Player>().CanInjurd = false;
            Game_Manger.game_Manger.Player.GetComponent<Animator>().SetTrigger("Sprint_c");
            // Child 0 of the move button is the cooldown overlay; setting its fill to 1 first
            // makes DOFillAmount(0) drain it from full.
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFade(0.8f,0.1f);
            Music_Ctrl.music.Player_Music(2);
            Player_gameobj.GetComponent<SpriteRenderer>().DOFade(0.8f,0.2f);
            Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.Add_Speed;
            StartCoroutine(Wait_End_Add_Speed());
            Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFillAmount(0,1.5f).OnComplete(() => {
                Can_Jump = true;
            });
        });
        // If registering a listener throws, the exception is swallowed and the later registrations
        // still run.
        try {
            Joy_button.onClick.AddListener(() => {
                // Flips between the two modes, with the button sprite, the visible joystick and
                // the saved value all following FixJoy.
                if (!Game_Manger.FixJoy) {
                    print("按钮点击了");
                    Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[0];
                    Set_Joy_Type(1);
                    Game_Manger.FixJoy = true;
                } else {
                    Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[1];
                    Set_Joy_Type(0);
                    Game_Manger.FixJoy = false;
                }
            });
        } catch (Exception) {

        }
        try {
            Save_Button.onClick.AddListener(() => {
                // Time_End(true, false) is called when a panel interrupts play and Time_End(false,
                // true) when play resumes.
                Time_manger.time_Manger.Time_End(true, false);
                print("按钮点击了");
                Save_Panel.SetActive(true);
            });
        } catch (Exception) {

        }

        try {
            Main_button.onClick.AddListener(() => {
                
                Time_manger.time_Manger.Time_End(true, false);
                Exit_Panel.SetActive(true);
                Hidden_UI(false);
            });
        } catch (Exception) {

        }
        try {
            Stop_Button.onClick.AddListener(() => {
                //停止游戏
                if (!Stop) {
                    Time_manger.time_Manger.Time_End(true, false);
                    Stop_Button.GetComponent<Image>().sprite = stop_sprite[0];
                    ZTPanel.SetActive(true);
                    Stop = true;
                } else {
                    Time_manger.time_Manger.Time_End(false, true);
                    Stop_Button.GetComponent<Image>().sprite = stop_sprite[1];
                    Stop = false;
                }
            });
        } catch (Exception) {

        }
        try {
            // Repeats the resume branch of Stop_Button and also hides ZTPanel, so both ways of
            // resuming leave Stop false.
            Counit_button.onClick.AddListener(() => {
                ZTPanel.SetActive(false);
                Time_manger.time_Manger.Time_End(false, true);
                Stop_Button.GetComponent<Image>().sprite = stop_sprite[1];
                Stop = false;
            });
        } catch (Exception) {

        }
        try {
            Exit_Yes.onClick.AddListener(() => {
                // Leaving a scene whose name contains Model_Type1 resets Timer.timeSpend to 0
                // before build index 0 loads.
                if (SceneManager.GetActiveScene().name.Contains("Model_Type1")) {
                    print("执行清空时间操作");
                    Timer.timeSpend = 0;
                }
                Exit_Panel.SetActive(false);
                SceneManager.LoadScene(0);
            });
        } catch (Exception) {

        }
        
        try {
            // Reverses what Main_button did: time resumes and the controls show again.
            Exit_No.onClick.AddListener(() => {
                Exit_Panel.SetActive(false);
                Time_manger.time_Manger.Time_End(false, true);
                Hidden_UI(true);
            });
        } catch (Exception) {

        }
    }



    /// <summary>
    /// b true switches to the ranged controls for the given weapon, and b false returns to melee.
    /// The two weapon checks are separate ifs, and the !b block runs after them, so with b false
    /// the melee layout always wins: Bow_obj and Fazhang hidden, Att_button and Normal_Weaspon
    /// shown, icon far_sp[0]. Now_Far is updated even when b is false.
    /// </summary>
    public void Set_Bow(bool b, Weaspon_Far_Type weaspon = Weaspon_Far_Type.Gong) {
        Now_Far = weaspon;
        if (weaspon == Weaspon_Far_Type.Gong) {
            Is_bow = b;
            Att_button.gameObject.SetActive(!b);
            Fazhang.gameObject.SetActive(!b);
            Bow_Att_Joy.SetActive(b);
            Bow_obj.SetActive(b);
            Normal_Weaspon.SetActive(!b);
            Bow_Att_Joy.transform.GetChild(0).GetComponent<Image>().sprite = far_sp[0];
        } if (weaspon == Weaspon_Far_Type.Fazhang) {
            Is_bow = b;
            Att_button.gameObject.SetActive(!b);
            Bow_Att_Joy.SetActive(b);
            Bow_obj.SetActive(!b);
            Fazhang.gameObject.SetActive(b);
            Normal_Weaspon.SetActive(!b);
            Bow_Att_Joy.transform.GetChild(0).GetComponent<Image>().sprite = far_sp[1];
        }
        if (!b) {//回到近战状态

            Is_bow = b;
            Att_button.gameObject.SetActive(!b);
            Fazhang.gameObject.SetActive(b);
            Bow_Att_Joy.SetActive(b);
            Bow_obj.SetActive(b);
            Normal_Weaspon.SetActive(!b);
            Bow_Att_Joy.transform.GetChild(0).GetComponent<Image>().sprite = far_sp[0];
        }
    } /*当装备弓箭时触发*/
    /*当装备弓箭时所触发按钮*/
    public void bow_Att_Do() {
        
        // Assigns bow, which GetRightAngle reads, so GetRightAngle depends on this method having
        // run at least once.
        bow = Bow_Att_Joy.GetComponent<Joystick>();
        if (Now_Far == Weaspon_Far_Type.Gong) {
            Ctrl_Obj = Bow_obj;
            // Only the bow is rotated to the aim angle; the staff is only flipped.
            Ctrl_Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, GetRightAngle()));
        } else if (Now_Far == Weaspon_Far_Type.Fazhang) {
            Ctrl_Obj = Fazhang;
        }
        if (Now_Far == Weaspon_Far_Type.Gong) {
            // An angle of exactly 0, from a centred stick where Atan2(0, 0) is 0 or one pushed
            // straight right, stops the attack animation. Angles strictly between -90 and 90 face
            // the player right; all others face left and flip the sprite.
            if (GetRightAngle() != 0) {
                if (GetRightAngle() > -90 && GetRightAngle() < 90) {
                    Game_Manger.game_Manger.Change_Player_Dir(1);
                    Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = false;
                } else {
                    Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = true;
                    Game_Manger.game_Manger.Change_Player_Dir(-1);
                }
                Ctrl_Obj.GetComponent<Animator>().SetBool("Att", true);
            } else {
                Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = false;
                Ctrl_Obj.GetComponent<Animator>().SetBool("Att", false);
            }
        } else if (Now_Far == Weaspon_Far_Type.Fazhang) {
            if (GetRightAngle() != 0) {
                if (GetRightAngle() > -90 && GetRightAngle() < 90) {
                    Game_Manger.game_Manger.Change_Player_Dir(1);
                    Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = false;
                } else {
                    Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = true;
                    Game_Manger.game_Manger.Change_Player_Dir(-1);
                }
                Ctrl_Obj.GetComponent<Animator>().SetBool("Att", true);
            } else {
                Ctrl_Obj.GetComponent<SpriteRenderer>().flipX = false;
                Ctrl_Obj.GetComponent<Animator>().SetBool("Att", false);
            }
        }
    }
    /*隐藏调节音量按钮*/
    public void hideButton() {
        Music_button.gameObject.SetActive(false);
        Joy_button.gameObject.SetActive(false);
    }

    /*获取右边界 */
    public float GetRightAngle() {
        // Atan2 gives degrees from -180 to 180, with 0 pointing right and 90 up. Angles just off
        // vertical are snapped to 51 or 131, and to -51 or -131, staying on the same side: 70
        // returns 51, 100 returns 131, -60 returns -51, -95 returns -131.
        float a = Mathf.Atan2(bow.Vertical, bow.Horizontal) * Mathf.Rad2Deg;
        if (a > 51 && a < 90) {
            return 51;
        } else if (a >= 90 && a < 131) {
            return 131;
        } if (a > -90 && a < -51) {
            return -51;
        } else if (a > -131 && a <= -90) {
            return -131;
        } else {
            return a;
        }
        
    }
    /*检查声音情况*/
    public void Cheak_Music() {
        // Only the saved value "1" means sound on; any other value mutes.
        if (Save.Instance.load_Data_Music().Equals("1")) {//是打开的状态
            Music = true;
            FindObjectOfType<Music_Ctrl>().Mute_model(false);
        } else {//是关闭的状态
            FindObjectOfType<Music_Ctrl>().Mute_model(true);
            Music = false;
            // The muted icon appears through Music_set_Image_Set 3 seconds later rather than at
            // once; Invoke finds that method by its name string.
            Invoke("Music_set_Image_Set", 3);
        }
    }
    /*设置系统图片*/
    public void Music_set_Image_Set() {
        zt.SetActive(true);

    }
    /*设置血量与动画*/
    public void SetHeatd(int num) {
        // After the text changes, the portrait scales up to about 0.81 over 0.5 s and then back to
        // 0.529 when that tween completes.
        Heath.text = num.ToString();
        touxiang.gameObject.transform.DOScale(new Vector3(0.809f, 0.8664f, 0), 0.5f).OnComplete(() => {
            touxiang.gameObject.transform.DOScale(new Vector3(0.529f, 0.5664f, 0), 0.5f);
        });
    }
    public void SetLevel(int num) {
        Level.text = num.ToString();
        // Same pulse as SetHeatd, applied to the level badge with a slightly smaller peak.
        Levle_Ui.transform.DOScale(new Vector3(0.7992f, 0.8554f, 0), 0.5f).OnComplete(() => {
            Levle_Ui.transform.DOScale(new Vector3(0.529f, 0.5664f, 0), 0.5f);
        });
    }
    /// <summary>
    /// Ends the dash effect after 0.5 s, well before the 1.5-second cooldown ends, restoring
    /// NormSpeed, vulnerability and full opacity.
    /// </summary>
    IEnumerator Wait_End_Add_Speed() {
        yield return new WaitForSeconds(0.5f);
        Game_Manger.game_Manger.Speed = Game_Manger.game_Manger.NormSpeed;
        Player_gameobj.GetComponent<Player>().CanInjurd = true;
        Player_gameobj.GetComponent<SpriteRenderer>().DOFade(1, 0.2f);
        Move_button.transform.GetChild(0).gameObject.GetComponent<Image>().DOFade(1, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        // Aiming is recomputed every frame while a ranged weapon is equipped.
        if (Is_bow) {
            bow_Att_Do();
        }
    }
    /// <summary>
    /// 0 shows the floating joystick Joy and 1 the fixed one; each stores the choice, and any other
    /// value changes nothing.
    /// </summary>
    public void Set_Joy_Type(int type) {
        switch (type) {
            case 0:
                Game_Manger.FixJoy = false;
                Joy.SetActive(true);
                Fix_Joy.SetActive(false);
                Save.Instance.Save_Joy_Static(0);
                break;
            case 1:
                Game_Manger.FixJoy = true;
                Joy.SetActive(false);
                Fix_Joy.SetActive(true);
                Save.Instance.Save_Joy_Static(1);
                break;
        }
    }
    /// <summary>
    /// Index 0 is shown only in floating mode and index 5 only in fixed mode; every other entry is
    /// turned on unconditionally, and none is turned off here.
    /// </summary>
    public void Set_View_True() {
        for (int i = 0; i < All_Views.Length; i++) {
            if (i == 0) {
                if (!Game_Manger.FixJoy) {
                    All_Views[i].SetActive(true);
                    Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[1];
                }
            }
            else if (i == 5) {
                if (Game_Manger.FixJoy) {
                    All_Views[i].SetActive(true);
                    Joy_button.gameObject.GetComponent<Image>().sprite = Joy_sprites[0];
                }
            }
            else {
                All_Views[i].SetActive(true);
            }
        }
    }
    private void Awake() {
        Instace = this;
    }
    public void Add_Heath(int num=1) {
        Add_Heath_UI.SetActive(true);
        // Adds to the Player found now, but displays the health of player_true, the Player found
        // in Start.
        FindObjectOfType<Player>().Heath += num;
        Heath.text = player_true.Heath.ToString();     
    }
    public void Set_Heath(int num,bool isMax=false) {
        // With isMax true, only the text changes and the add-health popup stays hidden.
        if (!isMax) {
            Add_Heath_UI.SetActive(true);
        }
        Heath.text = num.ToString();
    }
    public void Set_Hide_Out_card(bool b) {
        Show_Card_out.gameObject.SetActive(b);
    }
    public void Hidden_UI(bool show) {
        // Hiding turns off both joysticks, while showing turns on only the one matching FixJoy;
        // FixJoy cannot change between the two checks, so exactly one block runs.
        if (!Game_Manger.FixJoy) {
            if (show) {
                Joy.SetActive(show);
                Fix_Joy.SetActive(!show);
            } else {
                Joy.SetActive(show);
                Fix_Joy.SetActive(show);
            }
        } if (Game_Manger.FixJoy) {
            if (show) {
                Joy.SetActive(!show);
                Fix_Joy.SetActive(show);
            } else {
                Joy.SetActive(show);
                Fix_Joy.SetActive(show);

            }
        }
        // Only the current attack control is toggled: the attack button in melee, or the aiming
        // joystick when Is_bow is set.
        if (!Is_bow) {
            Att.SetActive(show);
        } else {
            Bow_Att_Joy.SetActive(show);
        }
        Move_Supper.SetActive(show);
    }
    public void showButton() {
        Music_button.gameObject.SetActive(true);
        Joy_button.gameObject.SetActive(true);
    }
}
