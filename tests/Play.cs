using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean engine, an empty save and the game's statics as a fresh start has
/// them; the server stand-in runs in-process where GAME_SERVER points.
/// </summary>
public abstract class Play
{
    static string server;

    protected Play()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "tests.prefs.json"));
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
        typeof(Scane_Mess).GetField("instate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        Player_main_Ctiy.Now_Take = Player_main_Ctiy.CBqs = Player_main_Ctiy.mushi = false;
        ranking.NowRanking = ranking.NowStart = ranking.NowGonggao = ranking.Dijiao = false;
        Take.closeing = Baoxiang.startKey = false;
        Game_Manger.FixJoy = true;
        Timer.timeSpend = 0;
        Server();
    }

    /// <summary>
    /// Starts the server stand-in once, on a free port of this machine, and points GAME_SERVER at it.
    /// </summary>
    static void Server()
    {
        if (server == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GameServer.Start(server);
        }
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
    }

    protected static void Click(Button button) => button.onClick.Invoke();
    protected static void Run(float seconds) => Host.Run(seconds);

    protected static Game_Manger RunScene()
    {
        Scene.Run();
        Host.Step();
        return Game_Manger.game_Manger;
    }

    protected static GameObject Box(string name, Vector3 position, string tag = "Untagged", bool trigger = false, int layer = 0)
    {
        GameObject go = Scene.Obj(name, null, typeof(BoxCollider2D), typeof(SpriteRenderer));
        go.transform.position = position;
        go.tag = tag;
        go.layer = layer;
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The dialogue panel with its three option groups, as the town holds it.
    /// </summary>
    protected static Take TakePanel()
    {
        GameObject panel = Scene.Obj("Take");
        Take take = panel.AddComponent<Take>();
        take.Close_button = Scene.Add<Button>("Close", panel.transform).gameObject;
        take.Total_Panel = Scene.Add<TotalPanel>("Total", panel.transform).gameObject;
        take.shoeTake_s = new GameObject[3];
        string[] names = { "主线", "骑士卡组", "牧师神父卡组" };
        for (int i = 0; i < 3; i++)
        {
            Take_Story story = Scene.Fill(Scene.Add<Take_Story>(names[i], panel.transform));
            story.paiz_Ctrl = Scene.Fill(Scene.Add<Paizu_Ctrl>("Paizu", story.transform));
            take.shoeTake_s[i] = story.gameObject;
        }
        take.Close_button.SetActive(false);
        View_manger.Instace.Take_Panel = panel;
        return Scene.Fill(take);
    }
}
