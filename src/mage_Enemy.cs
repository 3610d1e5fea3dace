/*
 * Drives a caster enemy that walks between waypoints and teleports when hit. Start collects the
 * waypoints. Update turns the sprite to face its target and, every four seconds, walks to a random
 * waypoint. On arrival it resets its timer and fires the attack trigger. Creat_Fire spawns a
 * three-shot spread aimed at the player. A hit lowers health and flashes the sprite; the flash
 * coroutine then either destroys the enemy or fades it out and moves it to a random waypoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chronos;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class mage_Enemy : MonoBehaviour, Enemy
{
    public int Now_Type = 1;
    public bool CanMove = true;
    public bool CanInjurd = true;
    public bool CandoAtt = true;
    public bool doThis;
    public GameObject Player;
    Timeline timeline;
    public Animator animator;
    public Material material;
    public int At;
    public int Heath;
    public GameObject all_pos;
    public Transform[] trs;
    public Transform Creat_pos;
    public bool iszhuanyi;
    public float speed;
    public bool Now_move;
    public float time;
    public int Move_type;
    bool is_true;
    public GameObject Fire;
    public bool isDie;

    void Awake()
    {
        // Attack takes the inspector value of At in Awake, so the property is set before any Start
        // method runs.
        Attack = At;

    }
    private void Start()
    {
        // The waypoints are the direct children of the scene object with this name, in hierarchy
        // order.
        all_pos = GameObject.Find("法师移动位置");
        Player = FindObjectOfType<Player>().gameObject;
        timeline = GetComponent<Timeline>();
        animator = GetComponent<Animator>();
        material = GetComponent<SpriteRenderer>().material;
        trs = new Transform[all_pos.transform.childCount];
        for (int i = 0; i < trs.Length; i++)
        {
            trs[i] = all_pos.transform.GetChild(i);
        }
    }
    public void Injurd(int Att, bool isCard)
    {
        // Hits are ignored while CanInjurd is false or while a teleport fade is running
        // (iszhuanyi).
        if (CanInjurd == false)
            return;
        if (iszhuanyi)
            return;
        Heath -= Att;
        StartCoroutine(Injurd_Flash());
        CanMove = false;
        // Only non-card hits push the mage back against its facing over 0.3 s, and CanMove comes
        // back when the tween ends. The step equals the X scale: facing right at 0.83 moves it to
        // x − 0.83. A card hit leaves CanMove false.
        if (!isCard)
            gameObject.transform.DOMoveX(gameObject.transform.position.x - 1 * gameObject.transform.localScale.x, 0.3f).OnComplete(() =>
            {
                CanMove = true;
            });
    }
    IEnumerator Injurd_Flash()
    {
        // The white flash starts 0.08 s after the hit and lasts 0.01 s.
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);
        // isDie stops a second Destory_Enemy when two hits land before the object is gone, because
        // each hit runs its own coroutine.
        if (Heath <= 0 && !isDie)
        {
            Destory_Enemy();
        }
        else
        {
            print("执行1111");
            // iszhuanyi is set before the 0.3 s fade-out, which blocks hits until the move is
            // done. It is cleared as soon as the fade-in is scheduled.
            iszhuanyi = true;
            GetComponent<SpriteRenderer>().DOFade(0, 0.3f).OnComplete(() =>
            {
                transform.position = trs[UnityEngine.Random.Range(0, trs.Length)].position;
                transform.GetComponent<SpriteRenderer>().DOFade(1, 0.1f);
                iszhuanyi = false;
            });
        }

    }

    public void DO_True()
    {
        doThis = true;
    }

    public int Attack
    {
        get;
        set;
    }


    // Update is called once per frame
    void Update()
    {
        // A negative X scale mirrors the sprite to face left. The mage faces the player while idle
        // and its waypoint while moving.
        if (!Now_move)
        {
            if (Player.transform.position.x - gameObject.transform.position.x < 0)
            {
                gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
            }
        }
        else
        {
            if (trs[Move_type].position.x - gameObject.transform.position.x < 0)
            {
                gameObject.transform.localScale = new Vector3(-0.83f, 0.9f, 1);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(0.83f, 0.9f, 1);
            }
        }
        // Coming within 1 unit of the chosen waypoint ends the move. It zeroes the timer and
        // clears is_true so the next cycle rolls a new waypoint. Wait_Time sets CandoAtt again one
        // second later.
        if (Now_move && Vector3.Distance(trs[Move_type].position, gameObject.transform.position) <= 1)
        {
            Now_move = false;
            time = 0;
            is_true = false;
            animator.SetTrigger("Att");
            StartCoroutine(Wait_Time());
        }

        // The wait counts Time.deltaTime, but the movement below uses the Chronos timeline delta.
        // Timeline scaling therefore changes walking speed but not the 4 s wait.
        time += Time.deltaTime;
        if (time >= 4)
        {
            Now_move = true;
            // is_true locks Move_type so the waypoint is rolled once per cycle, not every frame.
            if (is_true == false)
            {
                Move_type = UnityEngine.Random.Range(0, trs.Length);
                is_true = true;
            }
            // Example: with speed 5 and a timeline delta of 0.02 s, the mage moves 0.1 units this
            // frame.
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, trs[Move_type].position, timeline.deltaTime * speed);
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

    public void Creat_Fire()
    {

        GameObject fire = Instantiate(Fire, gameObject.transform.position, Quaternion.identity);
        GameObject fire1 = Instantiate(Fire, gameObject.transform.position, Quaternion.identity);
        GameObject fire2 = Instantiate(Fire, gameObject.transform.position, Quaternion.identity);
        

        // Atan2 measures from the +x axis, and subtracting 90° points each projectile's up axis at
        // the player. With the player straight to the right: 0° − 90° = −90°.
        Vector2 direction = (Player.transform.position - transform.position);
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;

        fire.transform.rotation = Quaternion.AngleAxis(angle, transform.forward);
        fire.transform.position = Creat_pos.position;

        // The side shots fan out by ±10° and start 1 unit above and below the centre shot at
        // Creat_pos.
        fire1.transform.rotation = Quaternion.AngleAxis(angle + 10, transform.forward);
        fire1.transform.position = Creat_pos.position + new Vector3(0, 1, 0);

        fire2.transform.rotation = Quaternion.AngleAxis(angle - 10, transform.forward);
        fire2.transform.position = Creat_pos.position + new Vector3(0, -1, 0);
    }

    public void Destory_Enemy()
    {
        // The kill is added to the shared counter on Total.total before the object is destroyed.
        Total.total.Emeny_num++;
        isDie = true;
        Destroy(this.gameObject);
    }
}
