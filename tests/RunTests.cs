using System.Linq;
using Chronos;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 11: a run (scene 1).
/// </summary>
public class RunTests : Play
{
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
        Host.Step();
        float x = knight.position.x;
        Run(0.5f);
        Assert.Equal(x, knight.position.x);
        gm.Fix_joy.Horizontal = 0;
        Host.Keys.Add(KeyCode.D);
        Run(0.5f);
        Assert.InRange(knight.position.x, x + 0.45f, x + 0.55f);
    }

    [Fact]
    public void Move_by_the_floating_stick_when_saved_and_not_while_time_stands_still()
    {
        Save.Instance.Save_Joy_Static(0);
        Game_Manger gm = RunScene();
        Assert.False(Game_Manger.FixJoy);
        gm.Fix_joy.Vertical = 1;
        Run(0.5f);
        Assert.Equal(0, gm.Player.transform.position.y);
        gm.joystick.Vertical = 1;
        Run(0.5f);
        Assert.InRange(gm.Player.transform.position.y, 0.45f, 0.55f);
        Assert.True(gm.Player.GetComponent<Animator>().GetBool("Run"));
        Time_manger.time_Manger.Time_End(true, false);
        Run(0.5f);
        Assert.InRange(gm.Player.transform.position.y, 0.45f, 0.55f);
    }

    [Fact]
    public void Melee_attack_plays_the_sound_and_the_sword_hurts_an_enemy()
    {
        venom[] venoms = Scene.Run();
        Host.Step();
        Player knight = Player.Instace;
        Click(View_manger.Instace.Att_button);
        Assert.True(knight.Player_Anim.GetBool("Att"));
        Assert.Same(Music_Ctrl.music.clips[1], Music_Ctrl.music.audioSource.played.Last());
        knight.transform.position = new Vector3(1.2f, 0, 0);
        knight.transform.Find("Sword").gameObject.SetActive(true);
        Host.Step();
        Assert.Equal(2, venoms[0].Heath);
        knight.Att_Set_False();
        Assert.False(knight.Player_Anim.GetBool("Att"));
    }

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
        knight.Dont_Injure_num = 1;
        knight.Injurd(1);
        Assert.Equal(3, knight.Heath);
        Assert.Same(Music_Ctrl.music.clips[0], Music_Ctrl.music.audioSource.played.Last());
        knight.Injurd(1);
        Assert.Equal("2", View_manger.Instace.Heath.text);
        knight.Injurd(1);
        Assert.Equal(2, knight.Heath);
        Run(0.6f);
        knight.Injurd(2);
        Assert.Equal("0", View_manger.Instace.Heath.text);
        Assert.Equal(0, Timeline.timeScale);
        Run(1.1f);
        Assert.Equal(100, gm.End_Panel.transform.localPosition.x, 2);
        knight.Injurd(1);
        Assert.Equal(0, knight.Heath);
    }

    [Fact]
    public void Being_hit_to_death_in_the_special_mode_ends_it_with_the_time()
    {
        Game_Manger gm = RunScene();
        gm.Is_Model1 = true;
        End_Total end = Scene.Fill(Scene.Add<End_Total>("End_Total"));
        end.Panel.SetActive(false);
        Timer.timeSpend = 3725;
        Player.Instace.Injurd(3);
        Assert.True(end.Panel.activeSelf);
        Assert.Equal("01:02:05", end.Time_text.text);
        Assert.Equal(3725, Save.Instance.load_Model_Max_time());
        Assert.Equal(2000, gm.End_Panel.transform.localPosition.x);
    }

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
        v.Injurd(3, false);
        Run(0.2f);
        Assert.True(v == null);
        Assert.Equal(1, Total.total.Emeny_num);
        Assert.NotNull(GameObject.Find("Over(Clone)"));
    }

    [Fact]
    public void Enemies_mage_teleports_when_hit_patrols_and_fires_a_fan()
    {
        RunScene();
        GameObject points = Scene.Obj("法师移动位置");
        Scene.Children(points.transform, "p", 2, new Vector3(4, 4, 0));
        GameObject go = Scene.Obj("mage", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline));
        go.transform.position = new Vector3(-3, 0, 0);
        mage_Enemy mage = go.AddComponent<mage_Enemy>();
        mage.Heath = 5;
        mage.speed = 20;
        mage.Creat_pos = go.transform;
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
