/*
 * Runs the card-pack shop panel. Start registers this object as the AnyThink rewarded-video
 * listener, preloads a video and wires every button. Buy charges 100, 300 or 600 gold by pack
 * type, saves the gold, draws a card from the normal, rare or epic lists, and either adds it to
 * the saved collection or refunds gold when it is a repeat, then passes the card to the Buying
 * component. The Buying flag blocks further purchases until the reveal tween in Buying_Do
 * finishes. Every ad callback requests another video load.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Buy_Card : MonoBehaviour,ATRewardedVideoListener
{
    public Button Buy;
    public Button Close;
    public Button Right;
    public Button Left;
    public Button Find;
    public Button ViodeAD;
    public Text NoNoNo;
    /// <summary>
    /// Set when a purchase starts and cleared only in Buying_Do's final tween callback; while it is
    /// true, Buy clicks charge nothing and draw nothing.
    /// </summary>
    public bool Buying;
    public GameObject Card_Back;
    public Text Card_Type;
    public Image Card_Typeimage;
    /// <summary>
    /// 0 normal, 1 rare, 2 epic; the arrow buttons keep it in step with Buy_type.
    /// </summary>
    public int NowBuy_Type;
    public Color Nor_color;
    public Color Rare_color;
    public Color Epic_Color;
    public enum Card_Type_buy
    {
        Normal,
        rare,
        epic,
    }
    public Card_Type_buy Buy_type;
    public GameObject Respeor;
    /// <summary>
    /// Set only when the drawn card is a repeat; Buying_Do reads it for the refund banner and then
    /// resets it.
    /// </summary>
    public bool Re;
    public Text Re_Add_Text;

    public Image Quilly_image;
    public Text Quilly_Text;

    /// <summary>
    /// Quality index of the last drawn card, 0, 1 or 2, which picks the refund amount and the badge
    /// color and text.
    /// </summary>
    public int Quall;
    public GameObject Find_Game;
    public Image ZZ_Card_Image;
    public GameObject Get_Ad_Totast;
    public Text Gold1;
    public Text Gold2;
    public Text Gold3;
    public Buying buying;
    public GameObject Card_Ture;
    // Start is called before the first frame update
    void Start()
    {
        // The listener is set before the load request so the load callbacks reach this object.
        ATRewardedVideo.Instance.setListener(this);
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", new Dictionary<string, string>());
        Buy.onClick.AddListener(() =>
        {
            print("点击按钮了");
                // The three pack checks are separate ifs, but Buy_type holds one value, so one
                // block runs per click.
                if (Buy_type == Card_Type_buy.Normal)
                {

                // Gold is checked before Buying, so the shortage message shows even while a reveal
                // is playing.
                if (Scane_Mess.Instate.Gold >= 100)
                {
                    if (!Buying)
                    {
                        // Zero-length tweens snap both card faces back to no rotation, undoing the
                        // turn that Buying_Do applied to the previous card.
                        Card_Ture.transform.DORotate(Vector3.zero, 0f);
                         Card_Back.transform.DORotate(Vector3.zero, 0f);
                        Buying = true;
                        Scane_Mess.Instate.Gold -= 100;
                        Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                        // Normal pack odds: 90 in 100 draws from the normal list; of the other
                        // 10%, 7 in 10 draws rare, so overall 90% normal, 7% rare and 3% epic.
                        if (Random.Range(0, 100) < 90)
                        {
                            int index = Random.Range(0, Game_Manger.game_Manger.Nor_card_list.Count);
                            Card_Ctrl card = Game_Manger.game_Manger.Nor_card_list[index];
                            // A repeat normal card is redrawn once; only if the second draw is
                            // also a repeat is it refunded, with a flat 60 gold.
                            if (Game_Manger.game_Manger.Cheak_ISre(card))
                            {
                                index = Random.Range(0, Game_Manger.game_Manger.Nor_card_list.Count);
                                card = Game_Manger.game_Manger.Nor_card_list[index];
                                if (Game_Manger.game_Manger.Cheak_ISre(card))
                                {

                                    Re = true;

                                    Scane_Mess.Instate.Gold += 60;
                                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                                    }

                                    else
                                    {
                                    Cards_Type new_card = new Cards_Type();
                                    new_card.card_type = card;
                                    new_card.locking = false;
                                    // The whole collection list, with the new entry added, is
                                    // written out through Save_Data.
                                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                                    now_list.Add(new_card);
                                    Save.Instance.Save_Data(now_list);
                                }

                            }
                            else
                            {
                                Cards_Type new_card = new Cards_Type();
                                new_card.card_type = card;
                                new_card.locking = false;
                                List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                                now_list.Add(new_card);
                                Save.Instance.Save_Data(now_list);
                            }
                            // Quality and Re both go to Start_Buying, and Quall is kept for
                            // Buying_Do's badge.
                            Quall = Card_Manger.Instance.Get_Card_Quality(card);
                            print(card.ToString());
                            Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
                            ZZ_Card_Image.sprite = mess.image;
                            buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
                            buying.Start_Buying(mess, Re, Quall);

                        }
                        else if (Random.Range(0, 10) < 7)
                            {
                                // Rare and epic draws in this pack are not redrawn on a repeat;
                                // the refund is fixed by the list, 120 here and 420 for epic,
                                // rather than looked up by quality.
                                int index = Random.Range(0, Game_Manger.game_Manger.RareList.Count);
                                Card_Ctrl card = Game_Manger.game_Manger.RareList[index];
                                if (Game_Manger.game_Manger.Cheak_ISre(card))
                                {
                                    Re = true;

                                    Scane_Mess.Instate.Gold += 120;
                                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                                }

                                else
                                {
                                    Cards_Type new_card = new Cards_Type();
                                    new_card.card_type = card;
                                    new_card.locking = false;
                                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                                    now_list.Add(new_card);
                                    Save.Instance.Save_Data(now_list);
                                }
                                Quall = Card_Manger.Instance.Get_Card_Quality(card);
                                Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
                                ZZ_Card_Image.sprite = mess.image;
                                buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
                                buying.Start_Buying(mess, Re,Quall);
                            }
                            else
                            {
                                int index = Random.Range(0, Game_Manger.game_Manger.Epic_list.Count);
                                Card_Ctrl card = Game_Manger.game_Manger.Epic_list[index];
                                if (Game_Manger.game_Manger.Cheak_ISre(card))
                                {
                                    Re = true;

                                    Scane_Mess.Instate.Gold += 420;
                                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                                }

                                else
                                {
                                    Cards_Type new_card = new Cards_Type();
                                    new_card.card_type = card;
                                    new_card.locking = false;
                                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                                    now_list.Add(new_card);
                                    Save.Instance.Save_Data(now_list);
                                }
                                Quall = Card_Manger.Instance.Get_Card_Quality(card);
                                Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
                                ZZ_Card_Image.sprite = mess.image;
                                buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
                                buying.Start_Buying(mess, Re,Quall);

                            }
                        }
                        
                    }else
                {
                    // Reached only when gold is below 100; no state changes besides the message.
                    NoNoNo.DOText("金币不足", 0.3f, true);
                    }

                
                
            }

                    if (Buy_type == Card_Type_buy.rare)
                    {
                    //点击要花钱
                    if (Scane_Mess.Instate.Gold >= 300)
                    {
                        if (!Buying)
                        {
                            Card_Ture.transform.DORotate(Vector3.zero, 0f);
                            Card_Back.transform.DORotate(Vector3.zero, 0f);
                            Buying = true;
                            Scane_Mess.Instate.Gold -= 300;
                            Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);

                            // Rare pack: 80 in 100 draws rare with one redraw; Get_Card_Buy's
                            // fallback split is a fixed 7 in 10, so the rest is 14% normal and 6%
                            // epic.
                            Get_Card_Buy(Game_Manger.game_Manger.RareList, 80, Game_Manger.game_Manger.Nor_card_list, 6, Game_Manger.game_Manger.Epic_list);
                           

                        }
                    }else
                {
                    NoNoNo.DOText("金币不足", 0.3f, true);
                    }
                   
                    
                }
                    if (Buy_type == Card_Type_buy.epic)
                    {
                    if (Scane_Mess.Instate.Gold >= 600)
                    {
                        if (!Buying)
                        {
                            Card_Ture.transform.DORotate(Vector3.zero, 0f);
                            Card_Back.transform.DORotate(Vector3.zero, 0f);
                            Buying = true;
                            Scane_Mess.Instate.Gold -= 600;
                            Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);

                            // Epic pack: 80% epic, then by the same fixed split 14% rare and 6%
                            // normal.
                            Get_Card_Buy(Game_Manger.game_Manger.Epic_list, 80, Game_Manger.game_Manger.RareList, 10, Game_Manger.game_Manger.Nor_card_list);
                        }
                    }else
                {
                    NoNoNo.DOText("金币不足", 0.3f, true);
                    }
                   
                }
           



        });
        // Closing only shrinks the panel to zero scale; Buying and Re are left as they are.
        Close.onClick.AddListener(() => { gameObject.transform.DOScale(Vector3.zero, 0.3f);View_manger.Instace.showButton(); });
        // From normal (0) Right moves to epic and hides itself; from rare (1) it returns to normal
        // and shows both arrows. The first branch sets NowBuy_Type to 2, so the second check
        // cannot also fire in the same click.
        Right.onClick.AddListener(() => { if (NowBuy_Type == 0) { Card_Type.text = "史诗卡包"; 
            // Gold2 shows the current pack's price, while Gold1 and Gold3 show the prices of the
            // neighbouring packs and are blank where none exists.
            Card_Typeimage.color = Epic_Color; Gold2.text = "600"; Gold1.text = "100"; Gold3.text = ""; Buy_type = Card_Type_buy.epic; NowBuy_Type = 2; Right.gameObject.SetActive(false); } if (NowBuy_Type == 1) { Card_Type.text = "普通卡包"; 
                Card_Typeimage.color = Nor_color; Gold2.text = "100"; Gold1.text = "300"; Gold3.text = "600"; Right.gameObject.SetActive(true); Left.gameObject.SetActive(true); Buy_type = Card_Type_buy.Normal; NowBuy_Type = 0; } })
            ;
        // Mirror of Right: from normal Left moves to rare and hides itself, from epic it returns
        // to normal; setting 1 first keeps the ==2 branch from running in the same click.
        Left.onClick.AddListener(() => { if (NowBuy_Type == 0) { Card_Type.text = "稀有卡包"; 
                Card_Typeimage.color = Rare_color; Gold2.text = "300"; Gold1.text = ""; Gold3.text = "100"; Left.gameObject.SetActive(false); Buy_type = Card_Type_buy.rare; NowBuy_Type = 1; } if (NowBuy_Type == 2) { Card_Type.text = "普通卡包";
                Card_Typeimage.color = Nor_color; Gold2.text = "100"; Gold1.text = "300"; Gold3.text = "600"; Right.gameObject.SetActive(true); Left.gameObject.SetActive(true); Buy_type = Card_Type_buy.Normal; NowBuy_Type = 0; } })
            ;
        // Opens the Find_Game panel at a 1.3 by 1 scale.
        Find.onClick.AddListener(()=> { Find_Game.transform.DOScale(new Vector3(1.3f, 1f, 0f), 0.3f); })
            ;
        // Shows the ad prompt and asks its AD_Get_Gold to refresh its timer.
        ViodeAD.onClick.AddListener(() => { Get_Ad_Totast.transform.DOScale(new Vector3(0.2686875f, 0.2686875f, 0f), 0.3f);Get_Ad_Totast.GetComponent<AD_Get_Gold>().Updata_Time(); });

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Draws one card: gail percent from Card_Que, then of the remainder 7 in 10 from Card_Que2 and
    /// the rest from Card_Que3. gail2 takes no part in the roll. Each list must be non-empty, since
    /// Random.Range(0, 0) returns 0 and indexing it throws.
    /// </summary>
    public void Get_Card_Buy(List<Card_Ctrl> Card_Que,int gail, List<Card_Ctrl> Card_Que2, int gail2,List<Card_Ctrl> Card_Que3)
    {
        print("进入抽卡界面了");
        if (Random.Range(0, 100) < gail)
        {
            print("进入抽卡界面了3333");
            int index = Random.Range(0, Card_Que.Count);
            Card_Ctrl card = Card_Que[index];
            // Only the primary list gets one redraw on a repeat; the two fallback draws are
            // refunded on their first repeat.
            if (Game_Manger.game_Manger.Cheak_ISre(card))
            {
                print("进入抽卡界面了3333");
                index = Random.Range(0, Card_Que.Count);
                card = Card_Que[index];
                if (Game_Manger.game_Manger.Cheak_ISre(card))
                {
                    Re = true;

                    // The refund goes by the card's quality, matching the label shown in Buying_Do.
                    Scane_Mess.Instate.Gold += new[] { 60, 120, 420 }[Card_Manger.Instance.Get_Card_Quality(card)];
                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                }

                else
                {
                    print("进入抽卡界面了3333");
                    Cards_Type new_card = new Cards_Type();
                    new_card.card_type = card;
                    new_card.locking = false;
                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                    print(Scane_Mess.Instate.card_type_list.Count);
                    now_list.Add(new_card);
                    Save.Instance.Save_Data(now_list);
                }

            }
            else
            {
                Cards_Type new_card = new Cards_Type();
                new_card.card_type = card;
                new_card.locking = false;
                List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                now_list.Add(new_card);
                Save.Instance.Save_Data(now_list);
            }
            print("ddddd");
            // The same steps follow every branch: record quality, set the preview sprite, show the
            // Buying panel and hand it the card with Re and Quall.
            Quall = Card_Manger.Instance.Get_Card_Quality(card);
            print(card.ToString());
            Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
            ZZ_Card_Image.sprite = mess.image;
            buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
            buying.Start_Buying(mess, Re,Quall);
        }
        else
        {
            print("进入抽卡界面了2222");
            if (Random.Range(0, 10) < 7)
            {
                int index = Random.Range(0, Card_Que2.Count);
                print(index);
                Card_Ctrl card = Card_Que2[index];
                print(card);
                if (Game_Manger.game_Manger.Cheak_ISre(card))
                {
                    Re = true;

                    // The refund goes by the card's quality here too.
                    Scane_Mess.Instate.Gold += new[] { 60, 120, 420 }[Card_Manger.Instance.Get_Card_Quality(card)];
                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                }

                else
                {
                    Cards_Type new_card = new Cards_Type();
                    new_card.card_type = card;
                    new_card.locking = false;
                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                    now_list.Add(new_card);
                    Save.Instance.Save_Data(now_list);
                }
                Quall = Card_Manger.Instance.Get_Card_Quality(card);
                Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
                ZZ_Card_Image.sprite = mess.image;
                buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
                buying.Start_Buying(mess, Re,Quall);
            }
            else
            {
               
                int index = Random.Range(0, Card_Que3.Count);
                Card_Ctrl card = Card_Que3[index];
                if (Game_Manger.game_Manger.Cheak_ISre(card))
                {
                    Re = true;

                    // Get_Card_Quality must return 0, 1 or 2 here, since any other value falls
                    // outside the three-entry refund array and throws.
                    Scane_Mess.Instate.Gold += new[] { 60, 120, 420 }[Card_Manger.Instance.Get_Card_Quality(card)];
                    Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
                }

                else
                {
                    Cards_Type new_card = new Cards_Type();
                    new_card.card_type = card;
                    new_card.locking = false;
                    List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                    now_list.Add(new_card);
                    Save.Instance.Save_Data(now_list);
                }
                Quall = Card_Manger.Instance.Get_Card_Quality(card);
                Card_Manger.Card_Mess mess = Card_Manger.Instance.Get_Card_enum(card);
                ZZ_Card_Image.sprite = mess.image;
                buying.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
                buying.Start_Buying(mess, Re,Quall);
            }

        }
    }
    /// <summary>
    /// Reveal sequence: hide the refund banner, scale both card faces up over 0.3 s, then turn the
    /// back to -90 degrees, edge-on, in 0.5 s while the front turns to -180 in 1 s. When the
    /// front's turn ends, the purchase is unlocked, the refund banner and quality badge are set and
    /// the collection view is refreshed.
    /// </summary>
    public void Buying_Do()
    {
        Respeor.SetActive(false);
        Card_Ture.transform.DOScale(new Vector3(0.15f, 0.5131f, 0.5917f), 0.3f);
        Card_Back.transform.DOScale(new Vector3(0.15f, 0.5131f, 0.5917f), 0.3f).OnComplete(() =>
        {
            Card_Back.transform.DORotate(new Vector3(0, -90f, 0), 0.5f);
                Card_Ture.transform.DORotate(new Vector3(0, -180f, 0), 1f).OnComplete(() =>
                {
                    // Clearing Buying here is the only unlock, so a purchase whose reveal never
                    // completes leaves Buy blocked.
                    Buying = false;
                    Quilly_image.gameObject.SetActive(false);
                    if (Re)
                    {
                        Respeor.SetActive(true);
                        // The banner texts match the quality-indexed refunds of Get_Card_Buy: 60,
                        // 120, 420.
                        if (Quall == 0)
                        {
                            Re_Add_Text.text = "+60";
                        }
                        if (Quall == 1)
                        {
                            Re_Add_Text.text = "+120";
                        }
                        if (Quall == 2)
                        {
                            Re_Add_Text.text = "+420";
                        }
                    }
                    // Reset after the banner is drawn; since Buying blocks new purchases until
                    // this point, the next draw always starts with Re false.
                    Re = false;


                    Quilly_image.gameObject.SetActive(true);
                    if (Quall == 0)
                    {
                        Quilly_image.color = Nor_color;
                        Quilly_Text.text = "普通";
                    }
                    if (Quall == 1)
                    {
                        Quilly_image.color = Rare_color;
                        Quilly_Text.text = "稀有";

                    }
                    if (Quall == 2)
                    {
                        Quilly_image.color = Epic_Color;
                        Quilly_Text.text = "史诗";
                    }


                    // Refreshes the collection screen so the newly added card appears.
                    FindObjectOfType<Cards_Main_manger>().Updata_This();
                });

            });
    }




    /// <summary>
    /// Every callback in this class, including a successful load, starts another load with empty
    /// extras.
    /// </summary>
    public void onRewardedVideoAdLoaded(string placementId)
    {
       
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }

    /// <summary>
    /// Only reloads the video; this class grants no reward here.
    /// </summary>
    public void onReward(string placementId, ATCallbackInfo callbackInfo)
    {
        Dictionary<string, string> localExtra = new Dictionary<string, string>();
        //加载广告
        ATRewardedVideo.Instance.loadVideoAd("YOUR_PLACEMENT_ID", localExtra);
    }
}
