// The host's part: builds the objects that the game's scenes would hold, with their fields set, as
// the scene files would. Nothing here is the game's logic.
using System;
using System.Reflection;
using Chronos;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public const int Ground = 8, Wall = 9;

    public static GameObject Obj(string name, Transform parent = null, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Gives each engine-typed public field left empty an object of its own, a child named after
    /// the field, as a scene would have it wired.
    /// </summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            object v = f.GetValue(c);
            if (t == typeof(GameObject) && v == null) f.SetValue(c, Obj(f.Name, c.transform));
            else if (t == typeof(Sprite) && v == null) f.SetValue(c, new Sprite());
            else if (t == typeof(Material) && v == null) f.SetValue(c, new Material());
            else if ((t == typeof(Sprite[]) || t == typeof(AudioClip[])) && ((Array)v).Length == 0)
            {
                Array a = Array.CreateInstance(t.GetElementType(), 8);
                for (int i = 0; i < 8; i++) a.SetValue(Activator.CreateInstance(t.GetElementType()), i);
                f.SetValue(c, a);
            }
            else if (v == null && (t == typeof(Button) || t == typeof(Text) || t == typeof(Image) || t == typeof(InputField)
                || t == typeof(Transform) || t == typeof(SpriteRenderer) || t == typeof(Joystick) || t == typeof(AudioSource)))
            {
                GameObject go = Obj(f.Name, c.transform);
                f.SetValue(c, t == typeof(Transform) ? go.transform : go.AddComponent(t));
                if (t == typeof(Button))
                {
                    go.AddComponent<Image>();
                    Add<Image>("Fill", go.transform);
                }
            }
        }
        return c;
    }

    public static GameObject[] Children(Transform parent, string name, int count, Vector3 step)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = Obj(name + i, parent);
            list[i].transform.localPosition = step * (i + 1);
        }
        return list;
    }

    /// <summary>
    /// The knight, with its sword as a child that the attack clip switches on.
    /// </summary>
    public static Player Knight(bool town)
    {
        GameObject go = Obj("Player", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline), typeof(BoxCollider2D));
        go.tag = "Player";
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        Player player = go.AddComponent<Player>();
        player.Player_Anim = go.GetComponent<Animator>();
        player.layer = 1 << Wall;
        Add<SpriteRenderer>("Dun", go.transform).gameObject.SetActive(false);
        player.Dun = go.transform.Find("Dun").gameObject;
        Fill(player);
        if (town)
        {
            go.AddComponent<Player_main_Ctiy>();
        }
        GameObject sword = Obj("Sword", go.transform, typeof(BoxCollider2D), typeof(Sword));
        sword.transform.localPosition = new Vector3(0.6f, 0, 0);
        sword.GetComponent<BoxCollider2D>().isTrigger = true;
        sword.SetActive(false);
        return player;
    }

    /// <summary>
    /// What both scenes hold: the knight, Game_Manger with both sticks (the same pair that the HUD
    /// shows and hides), the HUD and buttons, sound, time, the run's tally, the cards and the camera.
    /// </summary>
    public static Game_Manger Common(bool town)
    {
        Player player = Knight(town);
        Add<Camera_Ctrl>("Main Camera");
        Music_Ctrl music = Fill(Add<Music_Ctrl>("Music"));
        Add<Time_manger>("Time");
        Add<Total>("Total");
        Card_Manger cards = Fill(Add<Card_Manger>("Cards"));
        cards.Card_Prefab = CardPack();
        Game_Manger manager = Add<Game_Manger>("Game_Manger");
        manager.Player = player.gameObject;
        manager.Player_scritp = player;
        manager.Player_TimeLine = player.GetComponent<Timeline>();
        manager.Scance = Children(manager.transform, "Scance", 3, Vector3.zero);
        foreach (GameObject back in manager.Scance)
        {
            // The first background shows; the others are faded out.
            Add<SpriteRenderer>("Back", back.transform).color = new Color(1, 1, 1, back == manager.Scance[0] ? 1 : 0);
        }
        manager.End_Panel = Obj("End_Panel", null, typeof(Draw_card_Manger));
        manager.End_Panel.transform.localPosition = new Vector3(2000, 0, 0);
        Fill(manager.End_Panel.GetComponent<Draw_card_Manger>());
        Fill(manager);
        manager.NewMax.SetActive(false);
        View_manger view = Add<View_manger>("View");
        view.Player_gameobj = player.gameObject;
        view.isMainCtiy = town;
        view.is_Game_Scane = !town;
        view.Bow_Att_Joy = Obj("Bow_Att_Joy", view.transform, typeof(Joystick));
        Add<Image>("Aim", view.Bow_Att_Joy.transform);
        view.Bow_obj = Obj("Bow", player.transform, typeof(SpriteRenderer), typeof(Animator));
        view.Fazhang = Obj("Fazhang", player.transform, typeof(SpriteRenderer), typeof(Animator));
        view.Joy = manager.joystick.gameObject;
        view.Fix_Joy = manager.Fix_joy.gameObject;
        Fill(view);
        return manager;
    }

    /// <summary>
    /// The card pickup prefab.
    /// </summary>
    public static GameObject CardPack()
    {
        GameObject prefab = Host.Prefab("Card");
        Fill(prefab.AddComponent<Go_CardPack>());
        return prefab;
    }

    /// <summary>
    /// Scene 0: the town, with the start zone and the start panel.
    /// </summary>
    public static Game_Manger Town()
    {
        Host.LoadScene(0, "Main_City");
        Game_Manger manager = Common(true);
        View_manger view = View_manger.Instace;
        view.Start_Panel = Obj("Start_Panel", null, typeof(Start_Panel));
        view.Start_Panel.SetActive(false);
        Start_Panel panel = Fill(view.Start_Panel.GetComponent<Start_Panel>());
        panel.Guodu_Image.AddComponent<Image>();
        panel.images = new[] { view.Start_Panel.AddComponent<Image>() };
        panel.images[0].color = new Color(1, 1, 1, 0);
        view.Start_Panel.GetComponent<Start_Panel>().init_card = Fill(Add<Init_Cards>("Init_Cards"));
        ranking zone = Zone<ranking>("开始", new Vector3(3, 0, 0));
        Fill(zone);
        // The prompt starts hidden.
        zone.kaisimage.color = new Color(1, 1, 1, 0);
        zone.text_Tishi.color = new Color(1, 1, 1, 0);
        return manager;
    }

    /// <summary>
    /// A trigger zone that the knight walks into.
    /// </summary>
    public static T Zone<T>(string name, Vector3 position) where T : Component
    {
        GameObject go = Obj(name, null, typeof(BoxCollider2D));
        go.transform.position = position;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Scene 1: a run, with a venom right of the knight and one above it that moves between the
    /// relocation points, and the ladder left of the knight, hidden until a boss dies.
    /// </summary>
    public static venom[] Run()
    {
        Host.LoadScene(1, "Game");
        Common(false);
        Fill(Zone<GO_Next>("GO_Next", new Vector3(-3, 0, 0))).Tizi.SetActive(false);
        GameObject points = Obj("毒液移动点选择");
        points.transform.position = new Vector3(1, 0, 0);
        Children(points.transform, "point", 2, new Vector3(0, 1.5f, 0));
        return new[] { Venom(new Vector3(2.5f, 0, 0)), Venom(new Vector3(1, 3, 0)) };
    }

    public static venom Venom(Vector3 position)
    {
        GameObject go = Obj("venom", null, typeof(SpriteRenderer), typeof(Animator), typeof(Timeline), typeof(BoxCollider2D));
        go.tag = "Emeny";
        go.transform.position = position;
        venom enemy = go.AddComponent<venom>();
        enemy.Heath = 3;
        enemy.Over = Host.Prefab("Over");
        enemy.Pense = Fireball();
        return enemy;
    }

    /// <summary>
    /// A fireball prefab that falls and hurts the knight.
    /// </summary>
    public static GameObject Fireball()
    {
        GameObject prefab = Host.Prefab("Fire");
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        prefab.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        huoqiu fire = prefab.AddComponent<huoqiu>();
        fire.timeline = prefab.AddComponent<Timeline>();
        fire.speed = 3;
        fire.radius = 0.1f;
        fire.targetLayer = 1 << Ground;
        return prefab;
    }
}
