using System.Linq;
using Chronos;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A run (scene 1).
/// </summary>
public class RunTests : Play
{
    /// <summary>
    /// Holding Fix_joy left for one second must carry the knight to between -1.05 and -0.95, about
    /// one unit per second, and flip it to localScale.x -1. A wall on the Wall layer must then hold
    /// x exactly still for half a second. Key D alone must then move it 0.45 to 0.55 to the right
    /// in the next half second, the same speed from the keyboard.
    /// </summary>
    [Fact]
    public void Move_the_stick_moves_the_knight_on_its_timeline_and_a_wall_blocks_it()
    {
        Game_Manger gm = RunScene();
        Transform knight = gm.Player.transform;
        gm.Fix_joy.Horizontal = -1;
        Run(1);
        Assert.InRange(knight.position.x, -1.05f, -0.95f);
        Assert.Equal(-1, knight.localScale.x);
        Box("wall", knight.position + new Vector3(-0.7f, 0, 0), layer: Scene.Wall);
        // One step after placing the wall and before reading x, so the half second that follows is
        // measured entirely against the wall.
        Host.Step();
        float x = knight.position.x;
        Run(0.5f);
        Assert.Equal(x, knight.position.x);
        // The stick goes back to zero so that the move seen next comes only from the D key in
        // Host.Keys.
        gm.Fix_joy.Horizontal = 0;
        Host.Keys.Add(KeyCode.D);
        Run(0.5f);
        Assert.InRange(knight.position.x, x + 0.45f, x + 0.55f);
    }

    /// <summary>
    /// Stick type 0 is saved before RunScene, so the scene starts with FixJoy false and the
    /// floating gm.joystick in charge. Input on Fix_joy is then expected to do nothing at all.
    /// </summary>
    [Fact]
    public void Move_by_the_floating_stick_when_saved_and_not_while_time_stands_still()
    {
        Save.Instance.Save_Joy_Static(0);
        Game_Manger gm = RunScene();
        Assert.False(Game_Manger.FixJoy);
        gm.Fix_joy.Vertical = 1;
        Run(0.5f);
        // Exactly 0, not a small value: in floating mode the fixed stick must not move the knight
        // at all.
        Assert.Equal(0, gm.Player.transform.position.y);
        gm.joystick.Vertical = 1;
        Run(0.5f);
        Assert.InRange(gm.Player.transform.position.y, 0.45f, 0.55f);
        Assert.True(gm.Player.GetComponent<Animator>().GetBool("Run"));
        // After Time_End(true, false) the joystick is still held at 1, yet y must stay in the same
        // 0.45 to 0.55 band, so movement stops while time stands still.
        Time_manger.time_Manger.Time_End(true, false);
        Run(0.5f);
        Assert.InRange(gm.Player.transform.position.y, 0.45f, 0.55f);
    }

    [Fact]
    public void Melee_attack_plays_the_sound_and_the_sword_hurts_an_enemy()
    {
        // Scene.Run also returns the scene's venoms; venoms[0] is the one the sword reaches once
        // the knight stands at x 1.2.
        venom[] venoms = Scene.Run();
        Host.Step();
        Player knight = Player.Instace;
        Click(View_manger.Instace.Att_button);
        Assert.True(knight.Player_Anim.GetBool("Att"));
        // clips[1] is the swing sound; the hit test below expects clips[0] for damage taken.
        Assert.Same(Music_Ctrl.music.clips[1], Music_Ctrl.music.audioSource.played.Last());
        knight.transform.position = new Vector3(1.2f, 0, 0);
        // The Sword child is switched on by hand, so one step is enough for its contact to take
        // venoms[0] down to 2 health.
        knight.transform.Find("Sword").gameObject.SetActive(true);
        Host.Step();
        Assert.Equal(2, venoms[0].Heath);
        knight.Att_Set_False();
        Assert.False(knight.Player_Anim.GetBool("Att"));
    }

    /// <summary>
    /// With the shield raised through Set_D(true), key J must set DunAtt and leave Att false, so a
    /// shielded attack replaces the normal one rather than adding to it.
    /// </summary>
    [Fact]
    public void Melee_attack_by_key_J_and_with_the_shield_up()
    {
        RunScene();
        Player.Instace.Set_D(true);
        Host.Keys.Add(KeyCode.J);
        Host.Step();
        Assert.True(Player.Instace.Player_Anim.GetBool("DunAtt"));
        Assert.False(Player.Instace.Player_Anim.GetBool("Att"));
    }

    /// <summary>
    /// Trace: the click at 0 s sets Speed to Add_Speed and CanInjurd to false, and by 0.55 s both
    /// are back. A click at 0.55 s leaves NormSpeed, and one at 1.55 s dashes again, so the
    /// cooldown ends between 0.55 and 1.55 s after the dash.
    /// </summary>
    [Fact]
    public void Dash_speeds_up_half_a_second_without_damage_then_cools_down()
    {
        Game_Manger gm = RunScene();
        Player knight = Player.Instace;
        Click(View_manger.Instace.Move_button);
        Assert.Equal(gm.Add_Speed, gm.Speed);
        Assert.False(knight.CanInjurd);
        Run(0.55f);
        Assert.Equal(gm.NormSpeed, gm.Speed);
        Assert.True(knight.CanInjurd);
        Click(View_manger.Instace.Move_button);
        Assert.Equal(gm.NormSpeed, gm.Speed);
        Run(1);
        Click(View_manger.Instace.Move_button);
        Assert.Equal(gm.Add_Speed, gm.Speed);
    }

    [Fact]
    public void Being_hit_spends_the_shield_then_health_and_at_zero_ends_the_run()
    {
        Game_Manger gm = RunScene();
        Player knight = Player.Instace;
        // One shield charge: the first hit only uses it up, so Heath stays at its starting 3 while
        // the hurt sound clips[0] still plays.
        knight.Dont_Injure_num = 1;
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        Assert.Same(Music_Ctrl.music.clips[0], Music_Ctrl.music.audioSource.played.Last());
        knight.Injurd(1);
        Assert.Equal("2", View_manger.Instace.Heath.text);
        // A third hit straight after the second changes nothing (Heath stays 2), so a hit grants a
        // short immunity; the 0.6 s wait below outlasts it.
        knight.Injurd(1);
        Assert.Equal(2, knight.Heath);
        Run(0.6f);
        // Two damage from 2 reaches 0, which stops time (Timeline.timeScale 0) and, 1.1 s later,
        // brings End_Panel to local x 100.
        knight.Injurd(2);
        Assert.Equal("0", View_manger.Instace.Heath.text);
        Assert.Equal(0, Timeline.timeScale);
        Run(1.1f);
        Assert.Equal(100, gm.End_Panel.transform.localPosition.x, 2);
        // A hit after death leaves Heath at 0 rather than taking it negative.
        knight.Injurd(1);
        Assert.Equal(0, knight.Heath);
    }

    /// <summary>
    /// In the mode set by Is_Model1, death opens End_Total instead. 3725 s is 1 h, 2 min and 5 s
    /// (3600 + 120 + 5), shown as 01:02:05 and saved as the mode's best time. End_Panel goes to
    /// local x 2000 rather than 100.
    /// </summary>
    [Fact]
    public void Being_hit_to_death_in_the_special_mode_ends_it_with_the_time()
    {
        Game_Manger gm = RunScene();
        gm.Is_Model1 = true;
        End_Total end = Scene.Fill(Scene.Add<End_Total>("End_Total"));
        end.Panel.SetActive(false);
        Timer.timeSpend = 3725;
        // Three damage from the full 3 health ends the run in one hit.
        Player.Instace.Injurd(3);
        Assert.True(end.Panel.activeSelf);
        Assert.Equal("01:02:05", end.Time_text.text);
        Assert.Equal(3725, Save.Instance.load_Model_Max_time());
        Assert.Equal(2000, gm.End_Panel.transform.localPosition.x);
    }

    /// <summary>
    /// The venom's first attack starts after 1.9 s but by 2.1 s. Creat_Att spawns a Fire(Clone),
    /// and Exit_Do moves the venom to height 1.5 or 3, either of which is accepted.
    /// </summary>
    [Fact]
    public void Enemies_venom_attacks_moves_and_its_death_is_counted()
    {
        venom[] venoms = Scene.Run();
        venom v = venoms[1];
        Host.Step();
        Run(1.9f);
        Assert.False(v.animator.GetBool("Att"));
        Run(0.2f);
        Assert.True(v.animator.GetBool("Att"));
        v.Creat_Att();
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        v.Exit_Do();
        Assert.Contains(v.transform.position.y, new[] { 1.5f, 3f });
        // Two hits in one frame kill it once.
        v.Injurd(2, false);
        // Together the two hits are lethal; Emeny_num 1 and a single Over(Clone) show the death is
        // handled once, though a second hit arrives in the same frame.
        v.Injurd(1, false);
        Run(0.2f);
        // == null instead of Assert.Null: a destroyed Unity object still exists as a reference and
        // only compares equal to null through UnityEngine.Object's overloaded operator.
        Assert.True(v == null);
        Assert.Equal(1, Total.total.Emeny_num);
        Assert.Single(Host.Named("Over(Clone)"));
    }

    /// <summary>
    /// The mage drops from 5 to 4 on its first hit and within half a second stands on one of the
    /// two points, (4,4,0) or (8,8,0). Four seconds later it is attacking, Creat_Fire spreads
    /// exactly three Fire(Clone), and 4 more damage kills it and counts it.
    /// </summary>
    [Fact]
    public void Enemies_mage_teleports_when_hit_patrols_and_fires_a_fan()
    {
        RunScene();
        // A root object under this exact name with two p children, whose positions the teleport
        // assertion expects.
        GameObject points = Scene.Obj("法师移动位置");
        Scene.Children(points.transform, "p", 2, new Vector3(4, 4, 0));
        GameObject go = Scene.Obj("mage", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline));
        go.transform.position = new Vector3(-3, 0, 0);
        mage_Enemy mage = go.AddComponent<mage_Enemy>();
        mage.Heath = 5;
        mage.speed = 20;
        mage.Creat_pos = go.transform;
        // Scene.Fireball supplies the prefab that Creat_Fire clones, counted below as Fire(Clone).
        mage.Fire = Scene.Fireball();
        Host.Step();
        mage.Injurd(1, false);
        Assert.Equal(4, mage.Heath);
        Run(0.5f);
        Assert.Contains(go.transform.position, new[] { new Vector3(4, 4, 0), new Vector3(8, 8, 0) });
        Run(4);
        Assert.True(mage.animator.GetBool("Att"));
        mage.Creat_Fire();
        Assert.Equal(3, Host.Named("Fire(Clone)").Count);
        mage.Injurd(4, false);
        Run(0.2f);
        Assert.True(mage == null);
        Assert.Equal(1, Total.total.Emeny_num);
    }
}

/// <summary>
/// End-of-run rewards and the larger enemies and hazards; Boss is internal so that the floor test
/// in RunTests3 can build the same boss.
/// </summary>
public class RunTests2 : Play
{
    [Fact]
    public void End_of_run_first_run_grants_the_health_card_and_posts_the_best_score()
    {
        Game_Manger gm = RunScene();
        Total.total.Emeny_num = 2;
        gm.End_Game();
        Run(3);
        Draw_card_Manger end = gm.End_Panel.GetComponent<Draw_card_Manger>();
        Assert.Equal(Card_Ctrl.Add_Heath_Card, Scane_Mess.Instate.card_type_list.Single().card_type);
        Assert.Equal(Card_Ctrl.Add_Heath_Card, Save.Instance.load_Data().Single().card_type);
        Assert.Equal("普通", end.Quall_text.text);
        Assert.True(end.Card_Show.activeSelf);
        Assert.Equal(0, Scane_Mess.Instate.Gold);
        Assert.True(gm.NewMax.activeSelf);
        Assert.Equal("20", Save.Instance.load_Data_Max());
        Assert.Equal("2", Save.Instance.load_jsEenyCount());
        string name = Scane_Mess.Instate.Name;
        string rank = "";
        // Polls up to 50 times at 100 ms, about five seconds, since the post of the new best can
        // arrive after Run(3) has returned.
        for (int i = 0; i < 50 && !rank.Contains(name); i++)
        {
            System.Threading.Thread.Sleep(100);
            rank = HTTP.GetHttpResponse("http://203.0.113.10:80/Get_Rank");
        }
        Assert.Contains("\"name\":\"" + name + "\",\"score\":20", rank);
        // With the server down, a new best is still kept and the game goes on.
        System.Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
        Total.total.Emeny_num = 5;
        gm.End_Game();
        Run(3);
        System.Threading.Thread.Sleep(500);
        Assert.Equal("50", Save.Instance.load_Data_Max());
    }

    [Fact]
    public void End_of_run_tiers_duplicates_and_misses()
    {
        Game_Manger gm = RunScene();
        Save.Instance.Save_Data_Max(500);
        Scane_Mess.Instate.MaxScore = 500;
        Run(1.1f);
        Draw_card_Manger end = gm.End_Panel.GetComponent<Draw_card_Manger>();
        // Above floor 50 every card comes from the rare or epic lists; all owned, so each pays gold.
        foreach (Card_Ctrl card in gm.RareList.Concat(gm.Epic_list))
        {
            Scane_Mess.Instate.card_type_list.Add(new Cards_Type { card_type = card });
        }
        // Floor 60 lies above floor 50, with three kills and 1000 gold to start from, so the gold
        // check below is 1000 plus the duplicate's payout plus 15 for the kills.
        gm.Now_Level = 60;
        Total.total.Emeny_num = 3;
        Scane_Mess.Instate.Gold = 1000;
        gm.End_Game();
        Run(1.1f);
        // The draw is random: +100 marks a rare duplicate (quality 1) and +400 an epic one
        // (quality 2); the next assert fails on any other text.
        int quality = end.Re_text.text == "+100" ? 1 : 2;
        Assert.Equal(end.Re_text.text, quality == 1 ? "+100" : "+400");
        // Worked: a rare duplicate gives 1000 + 100 + 15 = 1115 and an epic one gives 1000 + 400 +
        // 15 = 1415; the saved gold must match.
        Assert.Equal(1000 + (quality == 1 ? 100 : 400) + 15, Scane_Mess.Instate.Gold);
        Assert.Equal(Scane_Mess.Instate.Gold, Save.Instance.load_Data_Gold());
        // Floor 0: a chance of nothing, so the whole run gold is paid, once for a key T held 5 frames.
        gm.Now_Level = 0;
        Host.Keys.Add(KeyCode.T);
        Run(0.1f);
        Host.Keys.Remove(KeyCode.T);
        // Gold rises by 30 more, from 15 to 45 above 1000 plus the payout, matching Add_text +30
        // and an empty Re_text. So nothing was drawn, and holding T over several frames paid only
        // once.
        Run(1.1f);
        Assert.Equal("+30", end.Add_text.text);
        Assert.Equal("", end.Re_text.text);
        Assert.Equal(1000 + (quality == 1 ? 100 : 400) + 45, Scane_Mess.Instate.Gold);
    }

    /// <summary>
    /// At floor 20 the first draw is a new card. It must be the only card owned and saved, shown
    /// under the quality name that Get_Card_Quality indexes, and floor 20 is saved as the deepest
    /// floor.
    /// </summary>
    [Fact]
    public void End_of_run_at_low_floors_draws_any_card_and_keeps_a_new_one()
    {
        Game_Manger gm = RunScene();
        Save.Instance.Save_Data_Max(500);
        Run(1.1f);
        gm.Now_Level = 20;
        gm.End_Game();
        Run(1.1f);
        Card_Ctrl won = Scane_Mess.Instate.card_type_list.Single().card_type;
        // Get_Card_Quality gives 0, 1 or 2, used here as an index into the three quality names
        // shown on Quall_text.
        Assert.Equal(new[] { "普通", "稀有", "史诗" }[Card_Manger.Instance.Get_Card_Quality(won)], gm.End_Panel.GetComponent<Draw_card_Manger>().Quall_text.text);
        Assert.Equal(won, Save.Instance.load_Data().Single().card_type);
        Assert.Equal("20", Save.Instance.load_MaxCeng());
        // Every card can be drawn, Att_Card too, and never the blank Noon.
        var drawn = new System.Collections.Generic.HashSet<Card_Ctrl>();
        // Eighty draws with Play's fixed seed are expected to reach Att_Card; Noon must appear
        // neither among the draws nor in the owned list.
        for (int i = 0; i < 80; i++)
        {
            gm.End_Game();
            Run(1.1f);
            // The drawn card is found by matching ZZcard's sprite to its image in Card_All_Index;
            // Single needs each image to belong to one card and throws otherwise.
            drawn.Add(Card_Manger.Instance.Card_All_Index.Single(c => c.image == gm.ZZcard.sprite).card);
        }
        Assert.Contains(Card_Ctrl.Att_Card, drawn);
        Assert.DoesNotContain(Card_Ctrl.Noon, drawn);
        Assert.DoesNotContain(Scane_Mess.Instate.card_type_list, c => c.card_type == Card_Ctrl.Noon);
    }

    /// <summary>
    /// The note prefab the boss clones, seen later as note(Clone): its own Timeline, a trigger
    /// collider and a 0.3 scale.
    /// </summary>
    static Move_Yinfu Note()
    {
        GameObject prefab = Host.Prefab("note");
        prefab.AddComponent<Timeline>();
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        prefab.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        return prefab.AddComponent<Move_Yinfu>();
    }

    /// <summary>
    /// The bass boss right of the knight, with its notes, health bar and death line.
    /// </summary>
    internal static Bass_Boss Boss()
    {
        TYXC_Dotake take = Scene.Fill(Scene.Add<TYXC_Dotake>("TYXC"));
        // Die_Take starts hidden so the death test can see the boss's death switch it on.
        take.Die_Take.SetActive(false);
        GameObject go = Scene.Obj("boss", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline));
        // At x 6; the chase test expects the boss near x 3 after one second.
        go.transform.position = new Vector3(6, 0, 0);
        Bass_Boss boss = go.AddComponent<Bass_Boss>();
        boss.player = Player.Instace.gameObject;
        boss.timeline = go.GetComponent<Timeline>();
        // Four notes, matching the four children that Att_Two(2) attaches in the death test.
        boss.Yinfus = Enumerable.Range(0, 4).Select(_ => Note().gameObject).ToArray();
        GameObject bar = Scene.Obj("bar");
        // XueTiao and Huanchong share the bar parent, whose scale the death test expects to reach
        // 0.
        boss.XueTiao = Scene.Obj("XueTiao", bar.transform);
        boss.Huanchong = Scene.Obj("Huanchong", bar.transform);
        return boss;
    }

    /// <summary>
    /// The boss closes in from x 6 to 2.8 to 3.1 in one second, facing left. Att_Two(2) stops it
    /// and hangs four type-2 notes on it; a second later the knight is at 2 health and one note has
    /// left the boss.
    /// </summary>
    [Fact]
    public void Enemies_bass_boss_chases_shoots_notes_and_its_death_shows_the_ladder()
    {
        RunScene();
        GO_Next next = GO_Next.Go_next;
        Bass_Boss boss = Boss();
        GameObject go = boss.gameObject, bar = boss.XueTiao.transform.parent.gameObject;
        TYXC_Dotake take = UnityEngine.Object.FindObjectOfType<TYXC_Dotake>();
        Host.Step();
        Run(1);
        Assert.InRange(go.transform.position.x, 2.8f, 3.1f);
        Assert.Equal(-1, go.transform.localScale.x);
        boss.Att_Two(2);
        Assert.False(boss.Canmove);
        Assert.Equal(4, go.transform.childCount);
        Assert.All(Host.Named("note(Clone)"), n => Assert.Equal(2, n.GetComponent<Move_Yinfu>().type));
        Run(1);
        Assert.Equal(2, Player.Instace.Heath);
        Assert.Equal(3, go.transform.childCount);
        boss.Injurd(4, false);
        Run(0.5f);
        // 0.275 × 6 = 1.65 ties the bar to 6 remaining points after the first 4 damage; the next 6
        // are fatal, so the boss dies from 10 in all.
        Assert.Equal(0.275f * 6, boss.XueTiao.transform.localScale.x, 3);
        boss.Injurd(6, false);
        Run(0.6f);
        // Death shows the ladder Tizi and Die_Take, empties the bar and counts one enemy.
        Assert.True(next.Tizi.activeSelf);
        Assert.True(take.Die_Take.activeSelf);
        Assert.Equal(0, bar.transform.localScale.x);
        Assert.Equal(1, Total.total.Emeny_num);
        // A dead boss neither moves nor attacks.
        Vector3 at = go.transform.position;
        int notes = Host.Named("note(Clone)").Count;
        // Can_Move is called on the dead boss on purpose; 2.5 s later neither its position nor the
        // note count may have changed.
        boss.Can_Move();
        Run(2.5f);
        Assert.Equal(at, go.transform.position);
        Assert.Equal(notes, Host.Named("note(Clone)").Count);
    }

    /// <summary>
    /// With the boss at (-5, 3), left of the knight, and a single note prefab, Att_Do must give
    /// three notes within 2.5 s. All of them sit at the boss's height 3, and the first is more than
    /// 3 units right of the second, so the notes leave one after another and fly right.
    /// </summary>
    [Fact]
    public void Enemies_boss_fires_three_notes_to_the_right()
    {
        RunScene();
        GameObject go = Scene.Obj("boss", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline));
        Bass_Boss boss = go.AddComponent<Bass_Boss>();
        boss.player = Player.Instace.gameObject;
        boss.Yinfus = new[] { Note().gameObject };
        go.transform.position = new Vector3(-5, 3, 0);
        Host.Step();
        boss.Att_Do();
        Run(2.5f);
        var notes = Host.Named("note(Clone)");
        Assert.Equal(3, notes.Count);
        Assert.All(notes, n => Assert.Equal(3f, n.transform.position.y));
        Assert.True(notes[0].transform.position.x > notes[1].transform.position.x + 3);
    }

    /// <summary>
    /// Speed 2 from x -4 gives about -2 after one second (-2.1 to -1.9). In the next second the
    /// bomb reaches the knight and sets iszbBoom and the zbBoom flag on emenybens. After that it
    /// stays put even with the knight moved to x 5.
    /// </summary>
    [Fact]
    public void Enemies_mushroom_bomb_chases_and_explodes_on_contact()
    {
        RunScene();
        GameObject go = Scene.Obj("mushroom", null, typeof(Timeline), typeof(BoxCollider2D));
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.transform.position = new Vector3(-4, 0, 0);
        Scene.Obj("蘑菇炸弹", go.transform, typeof(Animator));
        MushroomBoom bomb = go.AddComponent<MushroomBoom>();
        bomb.speed = 2;
        Host.Step();
        Run(1);
        Assert.InRange(go.transform.position.x, -2.1f, -1.9f);
        Run(1);
        Assert.True(bomb.iszbBoom);
        Assert.True(bomb.emenybens.GetComponent<Animator>().GetBool("zbBoom"));
        Vector3 at = go.transform.position;
        Player.Instace.transform.position = new Vector3(5, 0, 0);
        Run(1);
        Assert.Equal(at, go.transform.position);
    }

    [Fact]
    public void Enemies_hazards_hurt_what_they_reach()
    {
        venom[] venoms = Scene.Run();
        Host.Step();
        Player knight = Player.Instace;
        // 1 << 10 is the mask for layer 10 (1024); the knight and venoms[0] are both moved onto
        // that layer so the hazards find them.
        int target = 1 << 10;
        knight.gameObject.layer = 10;
        venoms[0].gameObject.layer = 10;
        // Spikes hurt each one once until cleared.
        GameObject spikes = Scene.Obj("spikes", null, typeof(Animator));
        地刺 spike = spikes.AddComponent<地刺>();
        spike.radius = 0.5f;
        spike.targetLayer = target;
        Run(0.2f);
        Assert.Equal(2, knight.Heath);
        Assert.True(spikes.GetComponent<Animator>().GetBool("Tri"));
        Object.Destroy(spikes);
        // The 0.6 s pause after each hazard lets the knight's immunity after a hit run out before
        // the next hazard.
        Run(0.6f);
        // The bomb box hurts the enemy and the knight inside it.
        Boom_Ctrl box = Scene.Add<Boom_Ctrl>("box");
        // At x 1.2 the box covers the knight and venoms[0]: BoomDO takes one health from each, the
        // knight from 2 to 1 and the venom to 2.
        box.transform.position = new Vector3(1.2f, 0, 0);
        box.targetLayer = target;
        box.BoomDO();
        Assert.Equal(1, knight.Heath);
        Assert.Equal(2, venoms[0].Heath);
        Run(0.6f);
        // The exploding push throws the knight above it up and hurts it, and pushes what lies
        // below and to the side away and down.
        GameObject below = Box("below", new Vector3(1, -1.5f, 0), layer: 10);
        Boom boom = Scene.Add<Boom>("boom", Scene.Obj("boom parent").transform);
        boom.gameObject.AddComponent<SpriteRenderer>();
        boom.transform.position = new Vector3(0, -1, 0);
        boom.radius2 = 0.5f;
        boom.bei = 1;
        boom.targetLayer2 = 1 << 10;
        boom.boomXG = Host.Prefab("effect");
        boom.aroundObjects2 = knight.GetComponent<BoxCollider2D>();
        venoms[0].gameObject.layer = 0;
        boom.Boom2();
        Run(0.6f);
        // The push is the knight's last hit (1 to 0) and throws it up to about y 2, while the box
        // below moves from (1, -1.5) to (2, -3), further right and down.
        Assert.Equal(0, knight.Heath);
        Assert.InRange(knight.transform.position.y, 1.9f, 2.1f);
        Assert.Equal(new Vector3(2, -3, 0), below.transform.position);
        // DDDDestPats takes the whole boom parent with it, so Find returns null after a step.
        boom.DDDDestPats();
        Host.Step();
        Assert.Null(GameObject.Find("boom parent"));
    }

    /// <summary>
    /// A fireball dropped from (0, 2) hits the knight (3 to 2) and is gone within a second. One
    /// over a Ground-layer wall at x 5 is also gone within a second without touching the knight.
    /// </summary>
    [Fact]
    public void Enemies_fireball_flame_thrower_and_flashing_bomb()
    {
        RunScene();
        Player knight = Player.Instace;
        GameObject fire = Object.Instantiate(Scene.Fireball(), new Vector3(0, 2, 0), Quaternion.identity);
        Run(1);
        Assert.Equal(2, knight.Heath);
        Assert.True(fire == null);
        GameObject wall = Box("wall", new Vector3(5, 0, 0), layer: Scene.Ground);
        fire = Object.Instantiate(Scene.Fireball(), new Vector3(5, 2, 0), Quaternion.identity);
        Run(1);
        Assert.True(fire == null);
        // The thrower sets Att after 5.1 s, and Doit spawns a single flame that is gone 2.6 s
        // later.
        huoyanfashe thrower = Scene.Obj("thrower", null, typeof(Animator)).AddComponent<huoyanfashe>();
        thrower.Huoyan = Host.Prefab("flame");
        thrower.Huoyan.AddComponent<SpriteRenderer>();
        Run(5.1f);
        Assert.True(thrower.GetComponent<Animator>().GetBool("Att"));
        thrower.Doit();
        Assert.Single(Host.Named("flame(Clone)"));
        Run(2.6f);
        Assert.Empty(Host.Named("flame(Clone)"));
        // The flashing bomb is still there 0.5 s after Boom and gone by 0.7 s.
        bomb flash = Scene.Obj("bomb", null, typeof(SpriteRenderer)).AddComponent<bomb>();
        flash.Boom();
        Run(0.5f);
        Assert.True(flash != null);
        Run(0.2f);
        Assert.True(flash == null);
    }
}

/// <summary>
/// Cards in the hand, floor changes, the HUD and the pause menu.
/// </summary>
public class RunTests3 : Play
{
    /// <summary>
    /// Trace: a Bow pack spawned at venoms[0] joins the empty hand within 1.1 s, and the roll-out
    /// button reappears. With four cards already held, a TimeLow pack waits as Bey_Card behind
    /// Bey_Panel and the hand stays at four. Its Destry_Button discards it and brings Show_Card_out
    /// back.
    /// </summary>
    [Fact]
    public void Card_pickup_flies_into_the_hand_or_waits_to_be_discarded()
    {
        venom[] venoms = Scene.Run();
        Host.Step();
        Card_Manger cards = Card_Manger.Instance;
        cards.Card_rool_out.gameObject.SetActive(false);
        cards.Add_New_Card(venoms[0].gameObject, Card_Ctrl.Bow);
        GameObject pack = cards.New_Cardslist.Single();
        Assert.Equal("弓箭", pack.GetComponent<Go_CardPack>().Cards_name.text);
        Run(1.1f);
        Assert.Equal(new[] { Card_Ctrl.Bow }, cards.Cards);
        Assert.Empty(cards.New_Cardslist);
        Assert.True(pack == null);
        Assert.True(cards.Card_rool_out.gameObject.activeSelf);
        // Cards is assigned directly, filling the hand to the four that make the next pickup wait.
        cards.Cards = new[] { Card_Ctrl.Bow, Card_Ctrl.Flame, Card_Ctrl.cold, Card_Ctrl.Protect };
        cards.Add_New_Card(venoms[0].gameObject, Card_Ctrl.TimeLow);
        pack = cards.New_Cardslist.Single();
        Run(0.6f);
        Assert.True(cards.Beyond);
        Assert.Same(pack, cards.Bey_Card);
        Assert.True(cards.Bey_Panel.activeSelf);
        Assert.False(View_manger.Instace.Show_Card_out.gameObject.activeSelf);
        Run(1);
        Assert.Equal(4, cards.Cards.Length);
        Click(pack.GetComponent<Go_CardPack>().Destry_Button);
        Assert.False(cards.Beyond);
        Assert.False(cards.Bey_Panel.activeSelf);
        Assert.True(View_manger.Instace.Show_Card_out.gameObject.activeSelf);
        Assert.Empty(cards.New_Cardslist);
        Run(1.1f);
        Assert.True(pack == null);
    }

    [Fact]
    public void Card_pickup_drops_from_a_hit_venom_while_none_is_pending()
    {
        venom[] venoms = Scene.Run();
        Host.Step();
        // 100 health means the 60 hits never kill the venom. With no card owned nothing drops;
        // with Flame owned the 60 hits give exactly one pending pack and never a second, all
        // without logged errors.
        venoms[0].Heath = 100;
        // A new player owns no card: nothing drops.
        for (int i = 0; i < 60; i++)
        {
            venoms[0].Injurd(1, false);
        }
        Assert.Empty(Card_Manger.Instance.New_Cardslist);
        Assert.Empty(Host.Errors);
        Scane_Mess.Instate.card_type_list.Add(new Cards_Type { card_type = Card_Ctrl.Flame });
        venoms[0].Heath = 100;
        for (int i = 0; i < 60; i++)
        {
            venoms[0].Injurd(1, false);
        }
        GameObject pack = Card_Manger.Instance.New_Cardslist.Single();
        Assert.Equal("火焰卡", pack.GetComponent<Go_CardPack>().Cards_name.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Power_ups_a_picked_up_giant_card_played_with_the_button_keeps_its_size_and_hurts_by_contact()
    {
        venom[] venoms = Scene.Run();
        Game_Manger gm = Game_Manger.game_Manger;
        Host.Step();
        Player knight = Player.Instace;
        Card_Manger cards = Card_Manger.Instance;
        // A Giant_tanks pack is picked up and played. After 1.1 s the knight is three times its
        // size and 29 is shown, a 30 s countdown about one second in.
        cards.Add_New_Card(venoms[1].gameObject, Card_Ctrl.Giant_tanks);
        Run(1.1f);
        Click(cards.Card_rool_out);
        Assert.Empty(cards.Cards);
        Assert.False(cards.Card_rool_out.gameObject.activeSelf);
        // An empty hand plays nothing.
        Click(cards.Card_rool_out);
        Assert.Empty(Host.Errors);
        Run(1.1f);
        Assert.Equal(3, knight.transform.localScale.x);
        Assert.Equal("29", knight.TankeTime.text);
        gm.Fix_joy.Horizontal = 1;
        Run(1);
        gm.Fix_joy.Horizontal = 0;
        // Walking right for a second keeps the whole scale at (3, 3, 1), and contact along the way
        // has taken venoms[0] to 2; a hit while giant leaves Heath at 3.
        Assert.Equal(new Vector3(3, 3, 1), knight.transform.localScale);
        Assert.Equal(2, venoms[0].Heath);
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        // A second giant card restarts the one countdown at 30.
        cards.Cards = new[] { Card_Ctrl.Giant_tanks };
        Click(cards.Card_rool_out);
        // Had the second card added 30 to the time left, a count near 28 would remain 29.5 s
        // later. The expected 1 means the countdown restarted at 30, and 1.2 s more ends it.
        Run(29.5f);
        Assert.True(knight.Is_Tank);
        Assert.Equal("1", knight.TankeTime.text);
        Run(1.2f);
        Assert.False(knight.Is_Tank);
        Assert.Equal(1, knight.transform.localScale.x);
        Assert.False(knight.Tanke_image.activeSelf);
    }

    [Fact]
    public void Power_ups_hourglass_and_invincibility_stack_by_thirty_seconds()
    {
        RunScene();
        Player knight = Player.Instace;
        Card_Manger cards = Card_Manger.Instance;
        // Trace: the first hourglass runs 30 s, so 10.3 s later 19.7 remain; a second one adds 30,
        // giving 49.7, shown as 50, with time at half speed. Two invincibility cards show 60.
        // After 51.5 s the hourglass has run out while invincibility still holds, and 10 s later
        // that is over too.
        cards.Cards = new[] { Card_Ctrl.TimeLow, Card_Ctrl.TimeLow, Card_Ctrl.Nojurct, Card_Ctrl.Nojurct };
        Click(cards.Card_rool_out);
        Run(10.3f);
        Click(cards.Card_rool_out);
        Assert.Equal("50", knight.Timelow_text.text);
        Assert.Equal(0.5f, Timeline.timeScale);
        Click(cards.Card_rool_out);
        Click(cards.Card_rool_out);
        Assert.Equal("60", knight.Nojury_Time.text);
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        Run(51.5f);
        Assert.Equal(1, Timeline.timeScale);
        Assert.False(Time_manger.time_Manger.ShaLou);
        Assert.False(knight.Timelow_image.activeSelf);
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        Run(10);
        Assert.False(knight.Nojury_image.activeSelf);
        knight.Injurd(1);
        Assert.Equal(2, knight.Heath);
    }

    [Fact]
    public void Power_ups_untouchable_shield_weapon_bow_and_staff()
    {
        Game_Manger gm = RunScene();
        Player knight = Player.Instace;
        View_manger view = View_manger.Instace;
        Card_Manger cards = Card_Manger.Instance;
        cards.Cards = new[] { Card_Ctrl.ChuanSong, Card_Ctrl.Protect, Card_Ctrl.Gold_Sword, Card_Ctrl.Bow, Card_Ctrl.FaZhang, Card_Ctrl.Iron_Axe };
        // ChuanSong makes the knight untouchable for about 3 s: a hit at 2.9 s does nothing, while
        // one at 3.1 s costs a point.
        Click(cards.Card_rool_out);
        Run(2.9f);
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        Run(0.2f);
        knight.Injurd(1);
        Assert.Equal(2, knight.Heath);
        Run(0.6f);
        // Protect raises Dun with a single charge, which the next hit uses up without costing
        // health.
        Click(cards.Card_rool_out);
        Assert.True(knight.Dun.activeSelf);
        Assert.True(gm.Now_Dun);
        knight.Injurd(1);
        Assert.Equal(2, knight.Heath);
        Assert.Equal(0, knight.Dont_Injure_num);
        // Gold_Sword and Iron_Axe each set the weapon sprite, Weaspons[0] and Weaspons[1]. Bow and
        // FaZhang swap the attack button for Bow_Att_Joy, and the axe swaps it back.
        Click(cards.Card_rool_out);
        Assert.Same(knight.Weaspons[0], knight.weaspon_rand.sprite);
        Click(cards.Card_rool_out);
        Assert.True(view.Bow_Att_Joy.activeSelf);
        Assert.False(view.Att_button.gameObject.activeSelf);
        // Aiming left with the bow stick turns the knight to localScale.x -1 and flips the bow
        // sprite; aiming right with the staff turns it back.
        view.Bow_Att_Joy.GetComponent<Joystick>().Horizontal = -1;
        view.Bow_Att_Joy.GetComponent<Joystick>().Vertical = 0.1f;
        Host.Step();
        Assert.Equal(-1, knight.transform.localScale.x);
        Assert.True(view.Bow_obj.GetComponent<SpriteRenderer>().flipX);
        Assert.True(view.Bow_obj.GetComponent<Animator>().GetBool("Att"));
        Click(cards.Card_rool_out);
        Assert.True(view.Fazhang.activeSelf);
        Assert.False(view.Bow_obj.activeSelf);
        view.Bow_Att_Joy.GetComponent<Joystick>().Horizontal = 1;
        Host.Step();
        Assert.Equal(1, knight.transform.localScale.x);
        Assert.True(view.Fazhang.GetComponent<Animator>().GetBool("Att"));
        Click(cards.Card_rool_out);
        Assert.Same(knight.Weaspons[1], knight.weaspon_rand.sprite);
        Assert.False(view.Is_bow);
        Assert.True(view.Att_button.gameObject.activeSelf);
    }

    [Fact]
    public void Power_ups_attack_health_speed_target_all_enemies_and_next_floor_cards()
    {
        venom[] venoms = Scene.Run();
        Game_Manger gm = Game_Manger.game_Manger;
        Host.Step();
        Player knight = Player.Instace;
        View_manger view = View_manger.Instace;
        Card_Manger cards = Card_Manger.Instance;
        Scane_Mess.Instate.card_type_list.Add(new Cards_Type { card_type = Card_Ctrl.Flame });
        // Ten cards are assigned at once, past the four that make a pickup wait. In play order:
        // the two attack cards bring Att to 4, Supplement shows 3 health after a 2-point hit, the
        // two health cards reach 6, and Speedup sets both speeds to 2.
        cards.Cards = new[] { Card_Ctrl.Att_Card, Card_Ctrl.Att_Super, Card_Ctrl.Supplement, Card_Ctrl.Add_Heath_Card, Card_Ctrl.Add_Heath_Super,
            Card_Ctrl.Speedup, Card_Ctrl.Flame, Card_Ctrl.cold, Card_Ctrl.Die_all, Card_Ctrl.Go_next };
        Click(cards.Card_rool_out);
        Click(cards.Card_rool_out);
        Assert.Equal(4, gm.Att);
        knight.Injurd(2);
        Click(cards.Card_rool_out);
        Assert.Equal("3", view.Heath.text);
        Click(cards.Card_rool_out);
        Click(cards.Card_rool_out);
        Assert.Equal(6, knight.Heath);
        Click(cards.Card_rool_out);
        Assert.Equal(2, gm.Speed);
        Assert.Equal(2, gm.NormSpeed);
        // The trigger marker over venoms[0] gives Flame and cold a target; together they take it
        // from 20 to 12.
        Icon_Find marker = Box("marker", venoms[0].transform.position, trigger: true).AddComponent<Icon_Find>();
        Scene.Fill(marker);
        venoms[0].Heath = 20;
        Host.Step();
        Click(cards.Card_rool_out);
        Click(cards.Card_rool_out);
        Assert.Equal(12, venoms[0].Heath);
        // Die_all kills both venoms, counted as two; Go_next then raises the level to 1 and leaves
        // the hand empty.
        Click(cards.Card_rool_out);
        Run(0.2f);
        Assert.True(venoms[0] == null && venoms[1] == null);
        Assert.Equal(2, Total.total.Emeny_num);
        Click(cards.Card_rool_out);
        Assert.Equal("1", view.Level.text);
        Assert.Empty(cards.Cards);
    }

    [Fact]
    public void Floors_the_dead_boss_ladder_climbs_with_new_scenery_and_floor_20_gives_the_key()
    {
        // Standing on the ladder before any boss is dead leaves the floor at 0. Each of 30 floors
        // must then show its number, hide the ladder and save the key from floor 20 on, and the 30
        // floors must include both a Map2 floor and a regular one.
        Game_Manger gm = RunScene();
        GO_Next next = GO_Next.Go_next;
        Transform knight = gm.Player.transform;
        knight.position = next.transform.position;
        Run(0.1f);
        Assert.Equal(0, gm.Now_Level);
        knight.position = Vector3.zero;
        GameObject last = gm.Scance[0];
        bool map2 = false, scance = false;
        for (int floor = 1; floor <= 30; floor++)
        {
            if (floor == 1)
            {
                // Floor 1 comes from a real boss death and a walk left; later floors call
                // DoTizi_Boos(true) and stand the knight on the ladder.
                Bass_Boss boss = RunTests2.Boss();
                Host.Step();
                boss.Injurd(10, false);
                Run(0.2f);
                gm.Fix_joy.Horizontal = -1;
                // Up to 200 steps walking left; the climb is over once Tizi hides.
                for (int i = 0; i < 200 && next.Tizi.activeSelf; i++)
                {
                    Host.Step();
                }
                gm.Fix_joy.Horizontal = 0;
            }
            else
            {
                // As the boss's death shows it.
                next.DoTizi_Boos(true);
                knight.position = next.transform.position;
            }
            Run(0.6f);
            Assert.Equal(floor.ToString(), View_manger.Instace.Level.text);
            Assert.False(next.Tizi.activeSelf);
            Assert.Equal(floor >= 20, Save.Instance.load_Data_Key());
            knight.position = Vector3.zero;
            Host.Step();
            if (gm.Map2_Scane.activeSelf)
            {
                map2 = true;
                Assert.False(gm.Scance[0].activeSelf);
                Assert.True(gm.fool2.activeSelf && gm.xianzhi2.activeSelf);
                // Clearing last after a Map2 floor leaves nothing for the next regular floor to
                // differ from.
                last = null;
                continue;
            }
            scance = true;
            // A regular floor must change background from the previous regular floor.
            Assert.NotSame(last, gm.Scan);
            Assert.True(gm.fool1.activeSelf && gm.xianzhi1.activeSelf);
            // Only the new background shows, after a Map2 round too.
            Assert.All(gm.Scance, back => Assert.Equal(back == gm.Scan ? 1 : 0, back.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a));
            last = gm.Scan;
        }
        Assert.True(map2 && scance);
    }

    [Fact]
    public void HUD_health_level_gold_boss_bar_and_target_marker()
    {
        venom[] venoms = Scene.Run();
        Host.Step();
        View_manger view = View_manger.Instace;
        // SetHeatd and SetLevel set the texts, while the portrait's scale follows a timed curve:
        // 0.809 after 0.5 s and 0.529 after 1.1 s.
        view.SetHeatd(2);
        view.SetLevel(5);
        Run(0.5f);
        Assert.Equal("2", view.Heath.text);
        Assert.Equal("5", view.Level.text);
        Assert.Equal(0.809f, view.touxiang.transform.localScale.x, 3);
        Run(0.6f);
        Assert.Equal(0.529f, view.touxiang.transform.localScale.x, 3);
        // Add_Heath takes the shown health from 2 to 4.
        view.Add_Heath();
        Assert.Equal("4", view.Heath.text);
        Gold_View gold = Scene.Fill(Scene.Add<Gold_View>("gold"));
        Scane_Mess.Instate.Gold = 42;
        Set_Boss_Bood bar = Scene.Fill(Scene.Add<Set_Boss_Bood>("boss bar"));
        bar.color = new[] { Color.red, Color.green };
        // Set_Image4 with TYXC picks the second sprite and the second color, green here.
        bar.Set_Image4(Boos_Type.TYXC);
        Assert.Same(bar.TX_sprites[1], bar.imageeee.sprite);
        Assert.Equal(Color.green, bar.XueTiao.color);
        Icon_Find marker = Box("marker", new Vector3(5, 0, 0), trigger: true).AddComponent<Icon_Find>();
        Scene.Obj("icon", marker.transform, typeof(SpriteRenderer));
        Scene.Fill(marker);
        Run(0.05f);
        Assert.Equal("42", gold.text.text);
        // With nothing in range the marker's icon is fully transparent.
        Assert.Equal(0, marker.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        // Moving venoms[0] into the trigger makes it the target and sets its flash material to 1.
        // Injuer_This(2) then leaves it at 1 health, and Set_Parse attaches the marker to it.
        venoms[0].transform.position = new Vector3(5, 0, 0);
        Host.Step();
        Assert.Same(venoms[0].gameObject, marker.target);
        Assert.Equal(1, venoms[0].GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount"));
        marker.Injuer_This(2);
        Assert.Equal(1, venoms[0].Heath);
        marker.Set_Parse();
        Assert.Same(venoms[0].transform, marker.transform.parent);
        // Detached again so the marker stays at x 5 while the venoms move in and out.
        marker.transform.parent = null;
        // With two in range, the one that stays is still the target when the other leaves.
        venoms[1].transform.position = new Vector3(5, 0, 0);
        Host.Step();
        venoms[0].transform.position = new Vector3(9, 0, 0);
        Host.Step();
        Assert.Same(venoms[1].gameObject, marker.target);
        Assert.True(marker.Find_emeny);
        venoms[1].transform.position = new Vector3(9, 0, 0);
        Host.Step();
        Assert.Null(marker.target);
        marker.Anim_False();
        Assert.False(marker.gameObject.activeSelf);
    }

    [Fact]
    public void Pause_continue_save_exit_and_the_stick_type()
    {
        Game_Manger gm = RunScene();
        View_manger view = View_manger.Instace;
        // Stop_Button toggles time between 0 and 1 and shows ZTPanel, and Counit_button resumes.
        Click(view.Stop_Button);
        Assert.Equal(0, Timeline.timeScale);
        Assert.True(view.ZTPanel.activeSelf);
        Click(view.Stop_Button);
        Assert.Equal(1, Timeline.timeScale);
        Click(view.Stop_Button);
        Click(view.Counit_button);
        Assert.False(view.ZTPanel.activeSelf);
        Assert.Equal(1, Timeline.timeScale);
        Assert.False(view.Stop);
        Click(view.Save_Button);
        Assert.True(view.Save_Panel.activeSelf);
        // The main button opens Exit_Panel and hides Fix_joy, and Exit_No closes it with time
        // still at 1.
        Click(view.Main_button);
        Assert.True(view.Exit_Panel.activeSelf);
        Assert.False(gm.Fix_joy.gameObject.activeSelf);
        Click(view.Exit_No);
        Assert.False(view.Exit_Panel.activeSelf);
        Assert.Equal(1, Timeline.timeScale);
        // Joy_button switches to the floating stick, saved as 0.
        Click(view.Joy_button);
        Assert.False(Game_Manger.FixJoy);
        Assert.Equal("0", Save.Instance.load_Joy_Static());
        Assert.True(view.Joy.activeSelf);
        Assert.False(view.Fix_Joy.activeSelf);
        // In scene 3 with a Model_Type1 scene, Exit_Yes resets the elapsed time and requests scene
        // 0.
        Host.LoadScene(3, "Model_Type1");
        Scene.Common(false);
        Host.Step();
        Timer.timeSpend = 50;
        Click(View_manger.Instace.Main_button);
        Click(View_manger.Instace.Exit_Yes);
        Assert.Equal(0, Timer.timeSpend);
        Assert.Equal(0, Host.RequestedScene);
        // The town starts with its clocks running.
        gm = Scene.Town();
        Host.Step();
        gm.joystick.Horizontal = 1;
        Run(1);
        Assert.InRange(gm.Player.transform.position.x, 0.95f, 1.05f);
    }
}
