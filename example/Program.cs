// The start: plays the town (scene 0) and a run (scene 1) through the engine stand-in, doing the
// host's part, and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Boos_Type: two boss kinds, DLQS and TYXC, enum values 0 and 1.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // Town: walk into the start zone, press attack, then Start.
        Game_Manger town = Scene.Town();
        // One host step runs before the first print, so the values shown come after a frame of the
        // scene and not straight from Scene.Town.
        Host.Step();
        // Input goes to whichever of the two sticks Game_Manger.FixJoy selects, and the run
        // repeats this choice for its own manager.
        Joystick stick = Game_Manger.FixJoy ? town.Fix_joy : town.joystick;
        Console.WriteLine($"Town. Knight at {town.Player.transform.position}, health {View_manger.Instace.Heath.text}, gold {Scane_Mess.Instate.Gold}, name {Scane_Mess.Instate.Name}");
        stick.Horizontal = 1;
        // Holds right for at most 200 steps, stopping early once ranking.NowStart is set; the cap
        // keeps a zone that never triggers from looping forever.
        for (int i = 0; i < 200 && !ranking.NowStart; i++) Host.Step();
        stick.Horizontal = 0;
        Host.Run(0.6f);
        ranking zone = UnityEngine.Object.FindObjectOfType<ranking>();
        Console.WriteLine($"Walked to {town.Player.transform.position}: in the start zone {ranking.NowStart}, prompt shown {zone.text_Tishi.color.a:F1}");
        View_manger.Instace.Att_button.onClick.Invoke();
        Host.Run(0.5f);
        Start_Panel panel = View_manger.Instace.Start_Panel.GetComponent<Start_Panel>();
        Console.WriteLine($"Pressed attack: start panel open {panel.gameObject.activeSelf}, faded in {panel.images[0].color.a:F1}");
        panel.Start_Game.onClick.Invoke();
        Host.Run(0.5f);
        Console.WriteLine($"Pressed Start: scene {Host.RequestedScene} asked for");
        // Exit code 1 when Start did not ask for scene 1, so the run half is never played on the
        // town's objects.
        if (Host.RequestedScene != 1) return 1;

        // A run: move, kill the venom beside the knight, then be hit by the one above until death.
        venom[] venoms = Scene.Run();
        // Scene.Run returns the venom at (2.5, 0), right of the knight, first and the one at (1,
        // 3), above it, second; each starts with health 3.
        venom target = venoms[0], shooter = venoms[1];
        Game_Manger run = Game_Manger.game_Manger;
        Player knight = Player.Instace;
        Host.Step();
        stick = Game_Manger.FixJoy ? run.Fix_joy : run.joystick;
        Console.WriteLine($"Run. Knight at {knight.transform.position}, health {View_manger.Instace.Heath.text}; venom health {target.Heath}");
        stick.Horizontal = 1;
        Host.Run(1);
        stick.Horizontal = 0;
        Host.Step();
        Console.WriteLine($"Moved right to {knight.transform.position}");
        int gold = Scane_Mess.Instate.Gold, cards = Scane_Mess.Instate.card_type_list.Count;
        GameObject sword = knight.transform.Find("Sword").gameObject;
        // At most five swings; the loop ends early once the target is destroyed, which Unity's
        // object comparison reports as null.
        for (int i = 0; i < 5 && target != null; i++)
        {
            View_manger.Instace.Att_button.onClick.Invoke();
            // The sword is on only while the animator's Att flag is set, doing the attack clip's
            // part; Att_Set_False and switching it off again make each swing a separate touch.
            sword.SetActive(knight.Player_Anim.GetBool("Att"));
            Host.Run(0.1f);
            knight.Att_Set_False();
            sword.SetActive(false);
            Host.Run(0.1f);
            Console.WriteLine(target != null ? $"Attack: venom health {target.Heath}" : "Attack: the venom dies");
        }
        Console.WriteLine($"Kills {Total.total.Emeny_num}");
        int health = knight.Heath;
        for (int i = 0; i < 1500 && knight.Heath > 0; i++)
        {
            Animator animator = shooter.GetComponent<Animator>();
            // When the shooter's animator asks for an attack, the clip's events are played by
            // hand: the trigger is cleared, Creat_Att makes the fireball, and Exit_Do goes to
            // Host.Later with 1.
            if (animator.GetBool("Att"))
            {
                animator.ResetTrigger("Att");
                shooter.Creat_Att();
                Host.Later(1, shooter.Exit_Do);
            }
            Host.Step();
            // Prints only when health changes, so each fireball hit gives one line.
            if (knight.Heath != health)
            {
                health = knight.Heath;
                Console.WriteLine($"Hit by a fireball at {Time.time:F1} s: health {View_manger.Instace.Heath.text}");
            }
        }
        Console.WriteLine($"Gold {gold} and {cards} cards before the settlement");
        Host.Run(3);
        Draw_card_Manger end = run.End_Panel.GetComponent<Draw_card_Manger>();
        Console.WriteLine($"End panel at x {run.End_Panel.transform.localPosition.x:F0}; card drawn {end.Card_Show.activeSelf} {end.Quall_text.text}; gold won {end.Add_text.text}{end.Re_text.text}");
        Console.WriteLine($"Gold {Scane_Mess.Instate.Gold} and {Scane_Mess.Instate.card_type_list.Count} cards after: "
            + string.Join(", ", Scane_Mess.Instate.card_type_list.Select(c => c.card_type)));
        Console.WriteLine($"Score {Total.total.Get_Scorce()}, best {Scane_Mess.Instate.MaxScore}, new best shown {run.NewMax.activeSelf}");
        System.Threading.Thread.Sleep(500);
        try
        {
            // A WebException, such as no server answering on localhost, is caught and printed, so
            // the run still ends with exit code 0.
            Console.WriteLine("Ranking on the server: " + HTTP.GetHttpResponse("http://localhost/Get_Rank"));
        }
        catch (System.Net.WebException e)
        {
            Console.WriteLine("The server did not answer: " + e.Message);
        }
        Console.WriteLine($"{Host.Errors.Count} errors in callbacks");
        return 0;
    }
}
