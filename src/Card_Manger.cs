/*
 * Holds the card table and the hand, and turns each played card into its effect. Awake builds
 * Card_All_Index from the static table, one Card_Mess per Card_Ctrl value, so every lookup by card
 * needs Awake to have run. Add_Card appends to the Cards array and Rool_Out_Card removes from its
 * front, so the hand is first in, first out. Add_New_Card spawns a pickup under Card_Parent and
 * lists it, and Beyond_Cards parks a card on the discard panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card table, the hand, and the card pickups that fly into it.
/// </summary>
public class Card_Manger : MonoBehaviour
{
    public class Card_Mess
    {
        public Card_Ctrl card;
        public Sprite image;
        public string Tile;
        public string Cards_Name;
        public string Card_mess;
        /// <summary>
        /// 0 normal, 1 rare, 2 epic; Noon has none.
        /// </summary>
        public int quality;
    }

    public static Card_Manger Instance;
    /// <summary>
    /// Index i holds the card (Card_Ctrl)i.
    /// </summary>
    public Card_Mess[] Card_All_Index;
    /// <summary>
    /// The hand.
    /// </summary>
    public Card_Ctrl[] Cards;
    public List<GameObject> New_Cardslist;
    public GameObject Card_Prefab;
    public Transform Card_Parent;
    public Button Card_rool_out;
    public bool Beyond;
    public GameObject Bey_Card;
    public GameObject Bey_Panel;

    // Title, name, description and quality, in Card_Ctrl order.
    static readonly string[,] table =
    {
        { "", "", "", "-1" },
        { "攻击", "攻击卡", "攻击力+1", "0" },
        { "强攻", "超级攻击卡", "攻击力+2", "1" },
        { "回复", "回血卡", "生命+1", "0" },
        { "大回复", "超级回血卡", "生命+2", "1" },
        { "金剑", "黄金之剑", "换上黄金之剑", "1" },
        { "铁斧", "铁斧", "换上铁斧", "0" },
        { "护盾", "护盾卡", "获得一层护盾", "0" },
        { "加速", "加速卡", "移动速度提升", "0" },
        { "火焰", "火焰卡", "灼烧锁定的敌人", "1" },
        { "沙漏", "时间沙漏", "敌人变慢30秒", "1" },
        { "巨人", "巨人化", "变成巨人30秒", "2" },
        { "补给", "补给卡", "回满生命", "1" },
        { "无敌", "无敌卡", "30秒内不受伤害", "2" },
        { "秒杀", "全体秒杀", "消灭所有敌人", "2" },
        { "下一层", "传送门", "直接前往下一层", "2" },
        { "冰冻", "冰冻卡", "冻伤锁定的敌人", "1" },
        { "弓", "弓箭", "换上弓箭", "0" },
        { "瞬移", "瞬移卡", "3秒内不受伤害", "0" },
        { "法杖", "法杖", "换上法杖", "1" },
    };

    void Awake()
    {
        Instance = this;
        // The length comes from the table's 20 rows, so the table must keep one row per Card_Ctrl
        // value in the same order, or a lookup by (int)card goes out of range or fetches the wrong
        // card.
        Card_All_Index = new Card_Mess[table.GetLength(0)];
        for (int i = 0; i < Card_All_Index.Length; i++)
        {
            // The quality column is parsed, so Noon's "-1" gives -1 and every other row 0, 1 or 2.
            Card_All_Index[i] = new Card_Mess
            {
                card = (Card_Ctrl)i,
                image = new Sprite(),
                Tile = table[i, 0],
                Cards_Name = table[i, 1],
                Card_mess = table[i, 2],
                quality = int.Parse(table[i, 3])
            };
        }
    }

    void Start()
    {
        Card_rool_out.onClick.AddListener(Rool_Out_Card);
    }

    /// <summary>
    /// Plays the oldest card of the hand; the button hides once the hand is empty.
    /// </summary>
    public void Rool_Out_Card()
    {
        // An empty hand leaves everything unchanged.
        if (Cards.Length == 0)
        {
            return;
        }
        Card_Ctrl card = Cards[0];
        // The hand shrinks by copying all but the first card into a new array: [Att_Card, Protect]
        // becomes [Protect], the button stays shown, and Att_Card's effect runs.
        Card_Ctrl[] hand = new Card_Ctrl[Cards.Length - 1];
        System.Array.Copy(Cards, 1, hand, 0, hand.Length);
        Cards = hand;
        Card_rool_out.gameObject.SetActive(Cards.Length > 0);
        Game_Manger game = Game_Manger.game_Manger;
        Player player = Player.Instace;
        // Only Noon has no case here: it still leaves the hand but does nothing.
        switch (card)
        {
            case Card_Ctrl.Att_Card:
                game.Set_Att(game.Att + 1);
                break;
            case Card_Ctrl.Att_Super:
                game.Set_Att(game.Att + 2);
                break;
            case Card_Ctrl.Add_Heath_Card:
                View_manger.Instace.Add_Heath(1);
                break;
            case Card_Ctrl.Add_Heath_Super:
                View_manger.Instace.Add_Heath(2);
                break;
            case Card_Ctrl.Supplement:
                // Heals by the gap to the saved maximum, parsed from its string; with the default
                // "3" and health 1, this calls Add_Heath(2).
                View_manger.Instace.Add_Heath(int.Parse(Save.Instance.load_maxHp()) - player.Heath);
                break;
            case Card_Ctrl.Gold_Sword:
                player.Set_Weapon(0);
                break;
            case Card_Ctrl.Iron_Axe:
                player.Set_Weapon(1);
                break;
            case Card_Ctrl.Protect:
                player.Set_D(true);
                player.Dont_Injure_num++;
                break;
            case Card_Ctrl.Speedup:
                game.NormSpeed++;
                game.Speed++;
                break;
            case Card_Ctrl.Flame:
            // Flame and cold share one effect: the first Icon_Find found, if any, is hurt by the
            // current Att; without one, the card is spent to no effect.
            case Card_Ctrl.cold:
                Icon_Find find = FindObjectOfType<Icon_Find>();
                if (find != null)
                {
                    find.Injuer_This(game.Att);
                }
                break;
            case Card_Ctrl.TimeLow:
                player.doTime_Low();
                break;
            case Card_Ctrl.Giant_tanks:
                player.doTank();
                break;
            case Card_Ctrl.Nojurct:
                player.doNoJury_Time_Low();
                break;
            case Card_Ctrl.Die_all:
                // Every MonoBehaviour in the scene is scanned, and each one that implements Enemy
                // gets Injurd(100, true).
                foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
                {
                    if (behaviour is Enemy enemy)
                    {
                        enemy.Injurd(100, true);
                    }
                }
                break;
            case Card_Ctrl.Go_next:
                GO_Next.Go_next.Climb();
                break;
            case Card_Ctrl.Bow:
                View_manger.Instace.Set_Bow(true, Weaspon_Far_Type.Gong);
                break;
            case Card_Ctrl.FaZhang:
                View_manger.Instace.Set_Bow(true, Weaspon_Far_Type.Fazhang);
                break;
            case Card_Ctrl.ChuanSong:
                player.NojuryThree();
                break;
        }
    }

    public int Get_Card_Quality(Card_Ctrl card)
    {
        return Card_All_Index[(int)card].quality;
    }
    /// <summary>
    /// Enum.Parse is case-sensitive and throws ArgumentException for a name that is no Card_Ctrl
    /// member; "Noon" gives -1.
    /// </summary>
    public int Get_Card_Quality(string name)
    {
        return Get_Card_Quality((Card_Ctrl)System.Enum.Parse(typeof(Card_Ctrl), name));
    }
    public Card_Mess Get_Card_enum(Card_Ctrl card)
    {
        return Card_All_Index[(int)card];
    }

    public void Add_Card(Card_Ctrl card, bool isNew)
    {
        // Appends by copying into an array one longer, so the new card is the last to be played.
        Card_Ctrl[] hand = new Card_Ctrl[Cards.Length + 1];
        Cards.CopyTo(hand, 0);
        hand[Cards.Length] = card;
        Cards = hand;
    }

    /// <summary>
    /// A card pickup at from's place; Go_Cards flies it into the hand.
    /// </summary>
    public void Add_New_Card(GameObject from, Card_Ctrl card)
    {
        // The pickup is kept in New_Cardslist, and Go_Cards starts it from the world position of
        // from.
        GameObject pack = Instantiate(Card_Prefab, Card_Parent);
        New_Cardslist.Add(pack);
        pack.GetComponent<Go_CardPack>().Go_Cards(from.transform.position, card);
    }

    /// <summary>
    /// The hand is full: the card waits on its discard panel.
    /// </summary>
    public void Beyond_Cards(GameObject card)
    {
        Beyond = true;
        Bey_Card = card;
        Bey_Panel.SetActive(true);
        View_manger.Instace.Set_Hide_Out_card(false);
    }
    public void Hide_Bey_Game()
    {
        Bey_Panel.SetActive(false);
    }
}
