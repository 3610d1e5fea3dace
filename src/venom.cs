/*
 * Runs an enemy that attacks in bursts on a timeline-scaled clock and can jump between relocation
 * points. Start gathers those points from the children of a named scene object. Update faces the
 * player and fires the attack trigger. Creat_Att spawns the Pense prefab, and Exit_Do teleports to
 * a random point and re-arms attacks. A hit lowers health, flashes the sprite and may drop a card.
 * Death runs tutorial hooks in the main city, counts the kill and leaves an Over effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chronos;


public class venom : MonoBehaviour, Enemy
{
    public bool doThis;
    public bool CanMove = true;
    public GameObject Player;
    Timeline timeline;
    public Animator animator;
    public Material material;
    public int At;
    public int Heath;
    public int Now_Type = 1;
    public bool Is_Main_Ctiy;
    public int type;
    public Transform[] trs;
    public GameObject Over;
    public GameObject Pense;
    public float speed;
    public bool CanInjurd = true;
    public bool CandoAtt = true;
    public int End_Time = 5;
    public float Time_time;
    int num;
    public bool CanAtt = true;
    public bool isDie;

    void Awake()
    {
        Attack = At;
    }
    private void Start()
    {

        Player = FindObjectOfType<Player>().gameObject;
        timeline = GetComponent<Timeline>();

        animator = GetComponent<Animator>();
        material = GetComponent<SpriteRenderer>().material;
        Transform tr = GameObject.Find("毒液移动点选择").transform;
        trs = new Transform[tr.childCount];
        for (int i = 0; i < tr.childCount; i++)
        {
            trs[i] = tr.GetChild(i);
        }
    }
    public void Injurd(int Att, bool isCard)
    {
        if (CanInjurd == false)
            return;
        Heath -= Att;
        StartCoroutine(Injurd_Flash());
        CanMove = false;
        // In the main city a hit never drops a card.
        if (Is_Main_Ctiy)
            return;
        if (Card_Manger.Instance.New_Cardslist.Count == 0)
        {
            // There is a 1-in-10 chance of a drop, only when no new card is pending, Is_Model1
            // is false and the collection holds a card.
            if (!Game_Manger.game_Manger.Is_Model1 && Scane_Mess.Instate.card_type_list.Count > 0 && UnityEngine.Random.Range(0, 10) < 1)
            {
                // The card type is drawn uniformly from card_type_list and passed with this
                // enemy's GameObject to Add_New_Card.
                List<Cards_Type> now_list = Scane_Mess.Instate.card_type_list;
                Card_Manger.Instance.Add_New_Card(this.gameObject, now_list[UnityEngine.Random.Range(0, now_list.Count)].card_type);
            }
        }
    }
    IEnumerator Injurd_Flash()
    {
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);
        // isDie keeps overlapping hit coroutines from destroying the enemy twice.
        if (Heath <= 0 && !isDie)
        {
            Destory_Enemy();
        }

    }
    public int Attack
    {
        get;
        set;
    }


    // Update is called once per frame
    void Update()
    {
        if (Player == null)
            return;
        // While CanInjurd is false, the enemy always faces right whatever the player does.
        if (Player.transform.position.x - gameObject.transform.position.x < 0 && CanInjurd)
        {
            gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
        }
        // Trace of a cycle: at 2 s the first attack fires and CanAtt drops. CanAtt returns at 6 s
        // or through Exit_Do, and num stops attacks after seven (num 0 to 6). In the first cycle
        // End_Time is 5, so the clock resets before 6 s and only Exit_Do can re-arm attacks.
        Time_time += timeline.deltaTime;

        if (Time_time >= 2 && CanAtt == true)
        {
            if (num <= 6)
            {
                CanAtt = false;
                animator.SetTrigger("Att");
                num++;              
            }
        }
        if (Time_time >= 6)
        {
            CanAtt = true;
        }
        if (Time_time >= End_Time)
        {
            num = 0;
            Time_time = 0;
            // Random.Range with ints excludes the maximum, so the next cycle lasts 7, 8 or 9 s.
            End_Time = UnityEngine.Random.Range(7, 10);
        }
    }

    IEnumerator Wait_Time()
    {
        yield return new WaitForSeconds(1);
        CandoAtt = true;

    }

    public void CanMove_emeny()
    {
        CanMove = true;
    }

    public void Creat_Att()
    {
        Instantiate(Pense, transform.position, Quaternion.identity);
    }

    public void Exit_Do()
    {
        // A random relocation point is used, and attacks are re-armed straight away.
        transform.position = trs[UnityEngine.Random.Range(0, trs.Length)].position;
        CanAtt = true;
    }

    public void Destory_Enemy()
    {
        // Main-city type 0 calls Teach.Do_Die on this object, and type 1 advances the tutorial
        // through DoTake5. Other types do neither.
        if (Is_Main_Ctiy && type == 0)
        {
            GetComponent<Teach>().Do_Die();
        }
        if (Is_Main_Ctiy && type == 1)
        {
            Teaching_Take.Instace.DoTake5();
        }
        Total.total.Emeny_num++;
        isDie = true;
        Instantiate(Over, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
