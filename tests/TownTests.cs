/*
 * Tests the town scene and its smaller components by building Unity objects through the Play
 * base's helpers and driving them like a player would. Each test sets up a scene with Scene.Town
 * or Scene.Add and Scene.Fill, calls Host.Step to start the new components, and then sets static
 * flags or moves the knight. It then clicks buttons, advances the game with Run and asserts on UI
 * text, scales, saved values and requested scenes. Much of the state is static and shared,
 * including Player_main_Ctiy and ranking flags, Scane_Mess.Instate, Save.Instance and the
 * GAME_SERVER environment variable. Tests therefore set every flag they rely on and restore the
 * server variable when they change it.
 */
using System;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The town (scene 0) and the small parts.
/// </summary>
public class TownTests : Play
{
    /// <summary>
    /// Places a named character box at a position through Box, always with the same extra
    /// arguments, so the trigger test's characters differ only by name and place.
    /// </summary>
    static GameObject Character(string name, Vector3 position)
    {
        GameObject go = Box(name, position, "MainCtiy", true);
        return go;
    }

    /// <summary>
    /// Each trigger sits 10 units apart along x. The knight steps into each trigger in turn, checks
    /// that the matching flag turns on, then steps 5 units further and checks that the flag turns
    /// off again.
    /// </summary>
    [Fact]
    public void Zones_and_characters_set_their_flags_and_show_their_prompts()
    {
        Scene.Town();
        Transform knight = Player.Instace.transform;
        Character("国王", new Vector3(10, 0, 0));
        Character("城堡骑士", new Vector3(20, 0, 0));
        Character("牧师神父", new Vector3(30, 0, 0));
        // Keeps references to the ranking board and the cellar because later steps inspect their
        // bar scale and hint text.
        ranking board = Scene.Fill(Scene.Zone<ranking>("排行榜", new Vector3(40, 0, 0)));
        board.ups = new[] { Scene.Obj("up") };
        Scene.Fill(Scene.Zone<ranking>("公告板", new Vector3(50, 0, 0)));
        ranking cellar = Scene.Fill(Scene.Zone<ranking>("地窖", new Vector3(60, 0, 0)));
        Scene.Zone<Baoxiang>("宝箱", new Vector3(70, 0, 0));
        // The start prompt checked below belongs to whichever ranking FindObjectOfType returns.
        // Its text alpha is 0 before the knight has entered.
        ranking start = UnityEngine.Object.FindObjectOfType<ranking>();
        Host.Step();
        Assert.Equal(0, start.text_Tishi.color.a);
        // The entries are in the same order as the triggers placed above, so entry i belongs to
        // the trigger at x = 10 × (i + 1). For the king, the flag needs both Now_Take and
        // Figure.Takeing. For the cellar, it needs its hint text to be non-empty.
        Func<bool>[] flags =
        {
            () => Player_main_Ctiy.Now_Take && Figure.Takeing, () => Player_main_Ctiy.CBqs, () => Player_main_Ctiy.mushi,
            () => ranking.NowRanking, () => ranking.NowGonggao, () => cellar.dijiaoText.text != "", () => Baoxiang.startKey
        };
        for (int i = 0; i < flags.Length; i++)
        {
            // For example, i = 3 puts the knight at x = 40 on the ranking board, where NowRanking
            // must turn on. At x = 45 it must turn off again.
            knight.position = new Vector3(10 * (i + 1), 0, 0);
            Run(0.6f);
            Assert.True(flags[i]());
            if (i == 3)
            {
                Assert.Equal(1.7485f, board.ups[0].transform.localScale.y, 3);
            }
            if (i == 5)
            {
                Assert.Equal("你好像发现了一个秘密入口哦,在第20层可以得到钥匙哦", cellar.dijiaoText.text);
            }
            // Five units past each trigger counts as outside it, which also keeps the knight clear
            // of the next trigger 10 units along.
            knight.position = new Vector3(10 * (i + 1) + 5, 0, 0);
            Run(0.6f);
            Assert.False(flags[i]());
        }
        // Standing at x = 3 is inside the start zone and gives the prompt 0.8 alpha. Back at the
        // origin, 0.1 seconds is enough to clear NowStart and hide the prompt.
        knight.position = new Vector3(3, 0, 0);
        Run(0.6f);
        Assert.True(ranking.NowStart);
        Assert.Equal(0.8f, start.text_Tishi.color.a, 3);
        knight.position = Vector3.zero;
        Run(0.1f);
        Assert.False(ranking.NowStart);
        Assert.Equal(0, start.text_Tishi.color.a);
    }

    /// <summary>
    /// The king's answer can differ between clicks, so the loop clicks up to ten times until it has
    /// seen both the story offer and the direct telling. The final assert fails if ten clicks show
    /// only one kind.
    /// </summary>
    [Fact]
    public void King_tells_a_short_story_or_offers_a_long_one_typed_line_by_line()
    {
        Scene.Town();
        Take take = TakePanel();
        Host.Step();
        // Setting Now_Take directly stands in for walking up to the king, so the attack button
        // opens the talk panel.
        Player_main_Ctiy.Now_Take = true;
        bool offered = false, told = false;
        for (int i = 0; i < 10 && !(offered && told); i++)
        {
            Click(View_manger.Instace.Att_button);
            Assert.Equal("失落的国王", take.Name.text);
            Assert.False(View_manger.Instace.Att.activeSelf);
            Run(1);
            Take_Story story = take.shoeTake_s[0].GetComponent<Take_Story>();
            if (take.shoeTake_s[0].activeSelf)
            {
                offered = true;
                Assert.Equal("愿意听我讲个故事吗?", story.tile_Text.text);
                // Hiding Close first lets the next asserts prove that the typed story keeps Close
                // hidden until the text ends, which is within 30 seconds here.
                take.Close_button.SetActive(false);
                Click(story.Yes_button);
                Run(0.6f);
                Assert.NotEqual("", take.Mess.text);
                Assert.False(take.Close_button.activeSelf);
                Run(30);
                Assert.True(take.Close_button.activeSelf);
            }
            else
            {
                told = true;
                Assert.NotEqual("", take.Mess.text);
                Assert.True(take.ALL_Close.gameObject.activeSelf);
            }
            // Deactivating the offer panel before the next click makes the activeSelf check
            // reflect only that click's choice.
            take.shoeTake_s[0].SetActive(false);
            Click(take.Close_button.GetComponent<Button>());
            // Take.closeing stays true during the close animation, is false again after 1.1
            // seconds, and leaves the panel scaled to zero.
            Assert.True(Take.closeing);
            Run(1.1f);
            Assert.False(Take.closeing);
            Assert.Equal(Vector3.zero, take.transform.localScale);
            Assert.True(View_manger.Instace.Att.activeSelf);
        }
        Assert.True(offered && told);
        // ALL_Close shuts the whole talk panel, not just the current page.
        Click(take.ALL_Close);
        Run(0.6f);
        Assert.Equal(Vector3.zero, take.Total_Panel.transform.localScale);
    }

    /// <summary>
    /// The town with the shop, played until Game_Manger has sorted the cards by quality.
    /// </summary>
    static Buy_Card Shop()
    {
        Scene.Town();
        Buy_Card shop = Scene.Add<Buy_Card>("Shop");
        shop.buying = Scene.Add<Buying>("Buying");
        shop.buying.buy_Card = shop;
        Scene.Fill(shop.buying);
        Scene.Fill(shop);
        Scene.Fill(shop.Get_Ad_Totast.AddComponent<AD_Get_Gold>());
        Cards_Main_manger collection = Scene.Add<Cards_Main_manger>("Collection");
        // Provides 19 card images. Because the purchase test indexes them by (int)card - 1, card
        // values 1 through 19 have a slot.
        collection.Card_images = Enumerable.Range(0, 19).Select(i => Scene.Add<Image>("card" + i, collection.transform)).ToArray();
        Host.Step();
        Run(1.1f);
        return shop;
    }

    [Fact]
    public void Knight_opens_the_shop_and_a_normal_pack_is_bought_and_revealed()
    {
        Buy_Card shop = Shop();
        Take take = TakePanel();
        Host.Step();
        // CBqs marks the knight standing at the castle knight, so the attack button opens his talk
        // page at index 1.
        Player_main_Ctiy.CBqs = true;
        Click(View_manger.Instace.Att_button);
        Run(0.6f);
        Take_Story story = take.shoeTake_s[1].GetComponent<Take_Story>();
        Assert.Equal("Hi,有什么需要我帮助的", story.tile_Text.text);
        Assert.Equal(0.37f, View_manger.Instace.Ad_Gameee.transform.localScale.x, 3);
        Click(story.Yes_button);
        Assert.True(story.paiz_Ctrl.gameObject.activeSelf);
        Click(take.Buy_card);
        // 150 gold pays for one normal pack at 100 and leaves 50, which the save must hold. That
        // 50 is also too little for a second pack.
        Scane_Mess.Instate.Gold = 150;
        Click(shop.Buy);
        Assert.Equal(50, Save.Instance.load_Data_Gold());
        // The collection was empty, so exactly one card was added and the reveal name must match
        // it.
        Card_Ctrl card = Scane_Mess.Instate.card_type_list.Single().card_type;
        Assert.Equal(Card_Manger.Instance.Get_Card_enum(card).Cards_Name, shop.buying.Card_Name.text);
        Click(shop.Buy);
        Run(0.6f);
        Assert.Equal("金币不足", shop.NoNoNo.text);
        Run(1);
        Assert.False(shop.Buying);
        // Quality index 0, 1 and 2 maps to the normal, rare and epic labels.
        Assert.Equal(new[] { "普通", "稀有", "史诗" }[Card_Manger.Instance.Get_Card_Quality(card)], shop.Quilly_Text.text);
        UnityEngine.Object collection = UnityEngine.Object.FindObjectOfType<Cards_Main_manger>();
        Image[] images = ((Cards_Main_manger)collection).Card_images;
        // The bought card's image turns white. An image of a different card stays non-white, and
        // the index switches to 1 when the bought card is Att_Card.
        Assert.Equal(Color.white, images[(int)card - 1].color);
        Assert.NotEqual(Color.white, images[card == Card_Ctrl.Att_Card ? 1 : 0].color);
        Click(shop.Close);
        Run(0.4f);
        Assert.Equal(Vector3.zero, shop.transform.localScale);
    }

    /// <summary>
    /// Every card type is already owned, so each pack bought here is a duplicate. Gold then falls
    /// by the price and rises by the refund shown in Re_Add_Text.
    /// </summary>
    [Fact]
    public void Knight_shop_refunds_a_duplicate_into_the_gold_shown_and_kept()
    {
        Buy_Card shop = Shop();
        foreach (Card_Ctrl card in Enum.GetValues(typeof(Card_Ctrl)))
        {
            Scane_Mess.Instate.card_type_list.Add(new Cards_Type { card_type = card });
        }
        Scane_Mess.Instate.Gold = 200;
        int gold = 200;
        // For example, with 200 gold and a refund of R, a 100-gold pack leaves 200 - 100 + R. Both
        // the live gold and the saved gold must equal that running total.
        void Buy(int price)
        {
            Click(shop.Buy);
            Run(1.4f);
            Assert.True(shop.Respeor.activeSelf);
            gold += int.Parse(shop.Re_Add_Text.text) - price;
            Assert.Equal(gold, Scane_Mess.Instate.Gold);
            Assert.Equal(gold, Save.Instance.load_Data_Gold());
        }
        Buy(100);
        Buy(100);
        // The rare and epic packs refund by the card's quality too, as the label shows.
        Scane_Mess.Instate.Gold = gold = 2000;
        // From the normal pack, Left goes to the rare pack at 300. Two Rights then pass through
        // normal to the epic pack at 600, which matches the arrow order checked in the arrows
        // test.
        Click(shop.Left);
        Buy(300);
        Buy(300);
        Click(shop.Right);
        Click(shop.Right);
        Buy(600);
        Buy(600);
    }

    [Fact]
    public void Knight_shop_normal_pack_odds_are_ninety_seven_three()
    {
        Buy_Card shop = Shop();
        int[] count = new int[3];
        // 300 packs at 100 each cost exactly the 30000 gold given, so ending at 0 proves every
        // click bought one pack.
        Scane_Mess.Instate.Gold = 100 * 300;
        for (int i = 0; i < 300; i++)
        {
            // Clearing the collection before each buy keeps every card new, so no duplicate refund
            // changes the gold.
            Scane_Mess.Instate.card_type_list.Clear();
            Click(shop.Buy);
            count[shop.Quall]++;
            Run(1.4f);
        }
        Assert.Equal(0, Scane_Mess.Instate.Gold);
        // These are the accepted counts out of 300 for normal, rare and epic results.
        Assert.InRange(count[0], 255, 285);
        Assert.InRange(count[1], 10, 35);
        Assert.InRange(count[2], 2, 20);
    }

    [Fact]
    public void Knight_shop_pack_arrows_and_the_rare_and_epic_packs()
    {
        Buy_Card shop = Shop();
        // One Right from the normal pack reaches the epic pack, which is the last in the order, so
        // the Right arrow hides.
        Click(shop.Right);
        Assert.Equal("史诗卡包", shop.Card_Type.text);
        Assert.False(shop.Right.gameObject.activeSelf);
        // 599 is one short of the epic price and is refused. Exactly 600 is accepted and leaves 0.
        Scane_Mess.Instate.Gold = 599;
        Click(shop.Buy);
        Run(0.4f);
        Assert.Equal("金币不足", shop.NoNoNo.text);
        Scane_Mess.Instate.Gold = 600;
        Click(shop.Buy);
        Assert.Equal(0, Scane_Mess.Instate.Gold);
        Assert.Single(Scane_Mess.Instate.card_type_list);
        Click(shop.Left);
        Assert.Equal("普通卡包", shop.Card_Type.text);
        Click(shop.Left);
        Assert.Equal("稀有卡包", shop.Card_Type.text);
        Assert.Equal(Buy_Card.Card_Type_buy.rare, shop.Buy_type);
        // Waits the same 1.4 seconds the other shop tests allow between purchases before buying
        // the rare pack.
        Run(1.4f);
        Scane_Mess.Instate.Gold = 300;
        Click(shop.Buy);
        Assert.Equal(0, Save.Instance.load_Data_Gold());
        Assert.Equal(2, Scane_Mess.Instate.card_type_list.Count);
    }

    [Fact]
    public void Priest_raises_max_health_for_555_gold_up_to_its_limits()
    {
        Scene.Town();
        Take take = TakePanel();
        Host.Step();
        // mushi marks the knight at the priest, whose talk page is index 2.
        Player_main_Ctiy.mushi = true;
        Click(View_manger.Instace.Att_button);
        Take_Story story = take.shoeTake_s[2].GetComponent<Take_Story>();
        Assert.Equal("进行救赎", story.Yes.text);
        // 554 is one below the 555 price. The first Yes only moves to the confirm step and shows
        // the current max health sprite, HP[3], since the default max health is 3.
        Scane_Mess.Instate.Gold = 554;
        Click(story.Yes_button);
        Assert.Equal("确定", story.Yes.text);
        Assert.Same(story.HP[3], story.xsHp.sprite);
        Run(0.6f);
        Click(story.Yes_button);
        Run(0.6f);
        Assert.Equal("你的金币不够哦", story.tile_Text.text);
        // With 600 gold the second Yes raises max health from 3 to 4 and saves 600 - 555 = 45
        // gold.
        Scane_Mess.Instate.Gold = 600;
        Click(story.Yes_button);
        Assert.Equal("4", Save.Instance.load_maxHp());
        Assert.Equal(45, Save.Instance.load_Data_Gold());
        Run(0.9f);
        Assert.Equal("祈祷完成,你的血量上限+1", story.tile_Text.text);
        Assert.True(Take.closeing);
        // A saved max health of 7 is the limit. chongzhiMushi resets the priest page so the next
        // Yes starts the offer again.
        Save.Instance.save_MaxHp(7);
        story.chongzhiMushi();
        Click(story.Yes_button);
        Run(0.6f);
        Assert.Equal("你已经是最大血量上限了", story.tile_Text.text);
        // At the limit nothing is bought. Max health stays 7 and the saved gold stays 45, even
        // though the live gold was set to 600.
        Scane_Mess.Instate.Gold = 600;
        Click(story.Yes_button);
        Run(0.6f);
        Assert.Equal("7", Save.Instance.load_maxHp());
        Assert.Equal(45, Save.Instance.load_Data_Gold());
        Assert.Empty(Host.Errors);
        Click(story.No_button);
        Run(0.6f);
        Assert.False(story.gameObject.activeSelf);
    }

    [Fact]
    public void Ranking_board_lists_the_server_scores_with_the_players_own()
    {
        // Seeds the fake server's ranks. The later score of 5 for the same name does not replace
        // 800000, as the second row's assert shows.
        HTTP.Post("http://203.0.113.10:80/Updata_Myself_Rank", new System.Collections.Generic.Dictionary<string, string> { { "name", "甲" }, { "score", "900000" } });
        HTTP.Post("http://203.0.113.10:80/Updata_Myself_Rank", new System.Collections.Generic.Dictionary<string, string> { { "name", "乙" }, { "score", "800000" } });
        HTTP.Post("http://203.0.113.10:80/Updata_Myself_Rank", new System.Collections.Generic.Dictionary<string, string> { { "name", "乙" }, { "score", "5" } });
        Scene.Town();
        Save.Instance.Save_Data_Max(77);
        View_manger view = View_manger.Instace;
        RankingManger board = Scene.Add<RankingManger>("Ranking");
        // Gives the board 30 rows, each with rank, name and score texts in that child order, which
        // Rows relies on.
        board.games = Enumerable.Range(0, 30).Select(i => Scene.Obj("row" + i, board.transform)).ToArray();
        foreach (GameObject row in board.games)
        {
            Scene.Add<Text>("排名", row.transform);
            Scene.Add<Text>("名字", row.transform);
            Scene.Add<Text>("分数", row.transform);
        }
        Scene.Fill(board);
        view.Ranking_Panel = board.gameObject;
        // The server answers only after the board's two seconds; the rows fill once it has.
        string server = Environment.GetEnvironmentVariable("GAME_SERVER"), body = HTTP.GetHttpResponse("http://203.0.113.10:80/Get_Rank");
        // Port 0 lets the operating system choose a free loopback port. Pointing GAME_SERVER there
        // means the board's request arrives at this listener.
        System.Net.Sockets.TcpListener slow = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        slow.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port);
        Host.Step();
        ranking.NowRanking = true;
        Click(view.Att_button);
        Run(2.1f);
        // AcceptTcpClient blocks until the board connects. The test reads the request, then
        // answers with headers and a body and closes the connection.
        using (System.Net.Sockets.TcpClient client = slow.AcceptTcpClient())
        {
            _ = client.GetStream().Read(new byte[4096], 0, 4096);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(body);
            // Content-Length uses the UTF-8 byte count, which is larger than the character count
            // for non-ASCII names.
            client.GetStream().Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + data.Length + "\r\n\r\n"));
            client.GetStream().Write(data);
        }
        slow.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
        // Sleeps in real time, up to 100 × 20 ms = 2 seconds, until the board stores a rank reply.
        // Run then lets the rows fill.
        for (int i = 0; i < 100 && board.rank == ""; i++)
        {
            System.Threading.Thread.Sleep(20);
        }
        Run(0.2f);
        Text[] first = board.games[0].GetComponentsInChildren(), second = board.games[1].GetComponentsInChildren();
        Assert.Equal(new[] { "1", "甲", "900000" }, first.Select(t => t.text));
        Assert.Equal(new[] { "2", "乙", "800000" }, second.Select(t => t.text));
        Assert.Equal(Scane_Mess.Instate.Name, board.MyName.text);
        Assert.Equal("77", board.Mysoce.text);
        Click(board.off);
        Run(0.5f);
        Assert.False(board.gameObject.activeSelf);
    }
}

/// <summary>
/// Returns the Text of each direct child of a row in child order, with null for a child that has no
/// Text. Calls without type arguments bind to this extension.
/// </summary>
static class Rows
{
    public static Text[] GetComponentsInChildren(this GameObject row) =>
        Enumerable.Range(0, row.transform.childCount).Select(i => row.transform.GetChild(i).GetComponent<Text>()).ToArray();
}

public class TownTests2 : Play
{
    [Fact]
    public void Notice_board_pages_through_the_servers_notices()
    {
        Scene.Town();
        GongGao board = Scene.Fill(Scene.Add<GongGao>("GG"));
        View_manger.Instace.GG_Panel = board.gameObject;
        Host.Step();
        ranking.NowGonggao = true;
        Click(View_manger.Instace.Att_button);
        Run(0.7f);
        // Three notice pages are shown. Calling nextYm from page 2 twice passes page 3 and wraps
        // back to page 1.
        Assert.Equal(6.97f, board.transform.localScale.x, 3);
        Assert.Equal("欢迎来到城堡", board.titletext.text);
        Assert.Equal("下一页（1/3)", board.buttontext.text);
        board.nextYm();
        Assert.Equal("排行榜", board.titletext.text);
        Assert.Equal("下一页（2/3)", board.buttontext.text);
        board.nextYm();
        board.nextYm();
        Assert.Equal("欢迎来到城堡", board.titletext.text);
        board.GG_Close();
        Run(0.6f);
        Assert.Equal(Vector3.zero, board.transform.localScale);
        Assert.True(View_manger.Instace.Att.activeSelf);
    }

    [Fact]
    public void Redeem_code_is_refused_by_the_server_and_adds_no_gold()
    {
        Kami chest = Scene.Fill(Scene.Add<Kami>("Kami"));
        Host.Step();
        Scane_Mess.Instate.Gold = 10;
        // The server refuses this code, so the tip shows the error and the gold stays at 10.
        chest.inputField.text = "GOLD-1000";
        Click(chest.duihuanButton);
        Run(0.6f);
        Assert.Equal("卡密错误", chest.tipText.text);
        Assert.Equal(10, Scane_Mess.Instate.Gold);
        // With GAME_SERVER pointed at a closed local port, a direct request throws WebException.
        // The redeem button must still show the refusal and log no error.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9");
        Assert.Throws<WebException>(() => HTTP.GetHttpResponse("http://203.0.113.10/getkamibykey?key=x"));
        chest.tipText.text = "";
        Click(chest.duihuanButton);
        Run(0.6f);
        Assert.Equal("卡密错误", chest.tipText.text);
        Assert.Empty(Host.Errors);
        Click(chest.colseButton);
        Run(0.6f);
        Assert.Equal(Vector3.zero, chest.transform.localScale);
    }

    [Fact]
    public void Start_panel_starts_a_new_run_opens_the_initial_cards_and_closes()
    {
        Scene.Town();
        Host.Step();
        View_manger view = View_manger.Instace;
        Start_Panel panel = view.Start_Panel.GetComponent<Start_Panel>();
        ranking.NowStart = true;
        Click(view.Att_button);
        Run(0.5f);
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(1, panel.images[0].color.a);
        // Initial shows the initial-cards view, and Close then hides the panel and brings back the
        // attack button.
        Click(panel.Initial);
        Assert.True(panel.init_card.gameObject.activeSelf);
        Click(panel.Close_button);
        Run(0.6f);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(view.Att.activeSelf);
        view.Start_Panel.SetActive(true);
        Host.Step();
        // After Start_Game, no scene is requested at 0.2 seconds, scene 1 is requested by 0.4
        // seconds, and the isLoad flag is cleared.
        Scane_Mess.Instate.isLoad = true;
        Click(panel.Start_Game);
        Run(0.2f);
        Assert.Null(Host.RequestedScene);
        Run(0.2f);
        Assert.Equal(1, Host.RequestedScene);
        Assert.False(Scane_Mess.Instate.isLoad);
    }

    [Fact]
    public void Start_panel_offers_to_continue_a_saved_run()
    {
        // A saved Now_Level makes the attack button open the continue prompt instead of the start
        // panel.
        PlayerPrefs.SetString("Now_Level", "5");
        Scene.Town();
        Host.Step();
        View_manger view = View_manger.Instace;
        view.Load_Save.SetActive(false);
        ranking.NowStart = true;
        Click(view.Att_button);
        Assert.True(view.Load_Save.activeSelf);
        Assert.False(view.Start_Panel.activeSelf);
    }

    [Fact]
    public void Cellar_with_the_key_shows_the_best_time_and_starts_scene_3()
    {
        Save.Instance.Save_Data_Key();
        // 3725.5 seconds shows as 01:02:05, since 3725 = 3600 + 2 × 60 + 5.
        Save.Instance.save_Model_Max_time(3725.5f);
        Scene.Town();
        ranking cellar = Scene.Fill(Scene.Zone<ranking>("地窖", new Vector3(-3, 0, 0)));
        SpecialStartPanel panel = Scene.Fill(Scene.Add<SpecialStartPanel>("Model"));
        View_manger.Instace.Model_Panel = panel.gameObject;
        panel.gameObject.SetActive(false);
        Player.Instace.transform.position = new Vector3(-3, 0, 0);
        Run(0.7f);
        Assert.True(ranking.Dijiao);
        Assert.Equal(1, cellar.Di_jiaoKey_text.color.a, 3);
        Click(View_manger.Instace.Att_button);
        Run(0.4f);
        Assert.Equal("01:02:05", panel.Max_time.text);
        // With the key saved, the cellar start button requests scene 3 and clears Dijiao.
        Click(panel.startGameBut);
        Assert.Equal(3, Host.RequestedScene);
        Assert.False(ranking.Dijiao);
    }

    [Fact]
    public void Special_mode_counts_the_time_and_keeps_the_best()
    {
        Host.LoadScene(3, "Model_Type1");
        Scene.Common(false);
        Scene.Add<Timer>("Timer");
        End_Total end = Scene.Fill(Scene.Add<End_Total>("End_Total"));
        Save.Instance.save_Model_Max_time(100);
        Host.Step();
        // The first Stop click pauses the timer and the second resumes it. After 4 seconds of
        // play, only about 2 are counted.
        Run(2);
        Click(View_manger.Instace.Stop_Button);
        Run(2);
        Click(View_manger.Instace.Stop_Button);
        Assert.InRange(Timer.timeSpend, 1.99f, 2.1f);
        // The larger time is kept as the best. A run of about 2 leaves 100, while 101 replaces it
        // and shows as 00:01:41.
        end.Start_end();
        Assert.Equal(100, Save.Instance.load_Model_Max_time());
        Timer.timeSpend = 101;
        end.Start_end();
        Assert.Equal(101, Save.Instance.load_Model_Max_time());
        Assert.Equal("00:01:41", end.Time_text.text);
    }

    [Fact]
    public void Sound_button_mutes_and_unmutes_and_the_choice_is_kept()
    {
        Scene.Town();
        Host.Step();
        View_manger view = View_manger.Instace;
        view.zt.SetActive(false);
        // Muting is saved as "0", and the player's attack then plays no sound.
        Click(view.Music_button);
        Assert.True(Music_Ctrl.music.audioSource.mute);
        Assert.True(view.zt.activeSelf);
        Assert.Equal("0", Save.Instance.load_Data_Music());
        Game_Manger.game_Manger.Player_Att();
        Assert.Empty(Music_Ctrl.music.audioSource.played);
        // While Baoxiang.startKey is set, the music button opens the redeem panel instead of
        // toggling sound, so the game stays muted.
        Baoxiang.startKey = true;
        Click(view.Music_button);
        Run(0.6f);
        Assert.True(Music_Ctrl.music.audioSource.mute);
        Assert.Equal(0.5f, view.kamiPanel.transform.localScale.x, 3);
        Baoxiang.startKey = false;
        // Rebuilding the town reads the saved "0", so the game starts muted. One click then
        // unmutes it and saves "1".
        Scene.Town();
        Host.Step();
        Assert.True(Music_Ctrl.music.audioSource.mute);
        Click(View_manger.Instace.Music_button);
        Assert.False(Music_Ctrl.music.audioSource.mute);
        Assert.Equal("1", Save.Instance.load_Data_Music());
    }

    [Fact]
    public void Ads_every_callback_asks_for_the_next_and_the_activity_shows_the_red_packet()
    {
        Scene.Town();
        Buy_Card shop = Scene.Fill(Scene.Add<Buy_Card>("Shop"));
        Scene.Fill(shop.Get_Ad_Totast.AddComponent<AD_Get_Gold>());
        Host.Step();
        AnyThinkAds.Api.ATRewardedVideo ads = AnyThinkAds.Api.ATRewardedVideo.Instance;
        // The shop registers as the rewarded-video listener and makes one request at start. The
        // loaded, load-failed and closed callbacks each request another, for 1 + 3 = 4.
        Assert.Same(shop, ads.Listener);
        Assert.Single(ads.Requests);
        ads.Listener.onRewardedVideoAdLoaded("p");
        ads.Listener.onRewardedVideoAdLoadFail("p", "1", "no fill");
        ads.Listener.onRewardedVideoAdPlayClosed("p", false, new AnyThinkAds.Api.ATCallbackInfo());
        Assert.Equal(4, ads.Requests.Count);
        Scene.Add<Ads>("Ads").Ads_Show();
        Assert.Equal(new[] { "ShowRedPacket" }, AndroidJavaObject.Calls);
        Click(shop.ViodeAD);
        Run(0.4f);
        Assert.Equal(0.2686875f, shop.Get_Ad_Totast.transform.localScale.x, 4);
        Assert.Equal("今日广告金币可领取", shop.Get_Ad_Totast.GetComponent<AD_Get_Gold>().Time_text.text);
        // Saving today's short date as ADTime marks today's ad gold as claimed, so the toast text
        // changes.
        PlayerPrefs.SetString("ADTime", DateTime.Now.ToShortDateString());
        Click(shop.ViodeAD);
        Assert.Equal("今日广告金币已领取，明天再来", shop.Get_Ad_Totast.GetComponent<AD_Get_Gold>().Time_text.text);
    }

    [Fact]
    public void Small_parts_bubble_fades_hiding_tutorial_and_gold_cheat()
    {
        Scene.Town();
        small_Take bubble = Scene.Fill(Scene.Add<small_Take>("bubble"));
        bubble.Take.transform.localScale = new Vector3(0, 1, 1);
        log logo = Scene.Fill(Scene.Add<log>("log"));
        Scene.Add<Text>("line", logo.game.transform);
        logo.Game.SetActive(false);
        SLM_Z slm = Scene.Obj("slm", null, typeof(SpriteRenderer)).AddComponent<SLM_Z>();
        slm.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Teaching_Take teaching = Scene.Fill(Scene.Add<Teaching_Take>("teaching"));
        Teach teach = Scene.Add<Teach>("teach");
        Scene.Add<test>("test");
        Host.Step();
        // The test component adds a fixed amount of gold at start, which is how the total reaches
        // 20000.
        Assert.Equal(20000, Scane_Mess.Instate.Gold);
        // Over 5.2 seconds the bubble shows the first line, then the second, then shrinks to zero
        // width. By 1.3 seconds the logo object is active and the sprite has faded in to full
        // alpha.
        bubble.Take_Smting(new[] { "你好", "再见" });
        logo.DoThis();
        teach.Do_Die();
        Run(0.8f);
        Assert.Equal(0.0189f, bubble.Take.transform.localScale.x, 4);
        Assert.Equal("你好", bubble.text.text);
        Assert.Equal("敌人被消灭了，它们倒下时可能掉落卡牌", teaching.text.text);
        Run(0.5f);
        Assert.True(logo.Game.activeSelf);
        Assert.Equal(1, slm.GetComponent<SpriteRenderer>().color.a);
        Run(1.6f);
        Assert.Equal("再见", bubble.text.text);
        Run(2.3f);
        Assert.Equal(0, bubble.Take.transform.localScale.x);
        Paizu_Ctrl pack = Scene.Fill(Scene.Add<Paizu_Ctrl>("paizu"));
        pack.images = new[] { Scene.Add<Image>("img", pack.transform) };
        Host.Step();
        // After the pack's close click, the pack is still active at 0.5 seconds and inactive by
        // 0.7 seconds.
        pack.Open(1);
        Run(0.5f);
        Assert.Equal(1, Paizu_Ctrl.Type);
        Click(pack.close);
        Run(0.5f);
        Assert.True(pack.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(pack.gameObject.activeSelf);
        // Both helpers deactivate their own GameObjects.
        Scene.Add<Amend_false>("a").End_false();
        Scene.Add<end_animtor>("e").Set_false();
        Assert.DoesNotContain(Host.Named("a").Concat(Host.Named("e")), o => o.activeSelf);
    }

    [Fact]
    public void Small_parts_the_town_venoms_death_gives_the_next_lesson()
    {
        Scene.Run();
        Teaching_Take teaching = Scene.Fill(Scene.Add<Teaching_Take>("teaching"));
        venom v = Scene.Venom(new Vector3(5, 5, 0));
        // A town venom of type 1 taking 3 damage moves the tutorial to its last lesson and adds no
        // new cards.
        v.Is_Main_Ctiy = true;
        v.type = 1;
        Host.Step();
        v.Injurd(3, false);
        Run(0.6f);
        Assert.Equal("做得好，现在去开始你的冒险吧", teaching.text.text);
        Assert.Empty(Card_Manger.Instance.New_Cardslist);
    }
}

public class SaveTests : Play
{
    [Fact]
    public void Save_defaults_and_a_value_surviving_a_restart()
    {
        Save save = Save.Instance;
        // These are the defaults for a fresh save, including max health "3" and music on as "1".
        Assert.Equal(new[] { "1", "0", "0", "0", "3", "", "1" },
            new[] { save.load_Joy_Static(), save.load_Data_Max(), save.load_jsEenyCount(), save.load_MaxCeng(), save.load_maxHp(), save.load_Data_ADTime(), save.load_Data_Music() });
        Assert.False(save.load_Data_Key());
        Assert.Null(save.load_Data_Now_Level());
        Assert.Equal(0, save.load_Model_Max_time());
        string name = Scane_Mess.Instate.Name;
        Assert.False(string.IsNullOrEmpty(name));
        save.Save_Data_Gold(321);
        save.Save_Data(new System.Collections.Generic.List<Cards_Type> { new Cards_Type { card_type = Card_Ctrl.FaZhang } });
        // Reloading PlayerPrefs and clearing the private static instate field through reflection
        // makes the next Scane_Mess.Instate rebuild from stored data. The saved gold, cards and
        // generated name must survive that.
        PlayerPrefs.Reload();
        typeof(Scane_Mess).GetField("instate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Assert.Equal(321, Scane_Mess.Instate.Gold);
        Assert.Equal(Card_Ctrl.FaZhang, Scane_Mess.Instate.card_type_list.Single().card_type);
        Assert.Equal(name, Scane_Mess.Instate.Name);
    }
}
