/*
 * Runs a boss enemy that walks toward the player on its Chronos timeline and, every three seconds
 * of timeline time, picks one of three attacks. Each attack sets Canmove false, and Update then
 * does nothing until Can_Move sets it back; Atting or isDie also stop all behavior. Injurd lowers
 * Heath, tweens the two health bars and starts a flash coroutine, and that coroutine is where
 * death is detected. The four Yinfus prefabs must each carry a Move_Yinfu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Chronos;
public class Bass_Boss : MonoBehaviour,Enemy
{
    public GameObject player;
    public float speed = 3f;
    public Material material;
    public Timeline timeline;
    public Animator animator;

    /// <summary>
    /// The bars are scaled by 0.275 per point, so the default 10 gives an x scale of 2.75.
    /// </summary>
    public int Heath = 10;
    public GameObject XueTiao;
    public GameObject Huanchong;

    public bool Canmove = true;
    public bool Atting;

    public bool onedo;

    public GameObject[] Yinfus;

    public float Timee;
    // Start is called before the first frame update
    void Start()
    {
        material = GetComponent<SpriteRenderer>().material;
        Attack = 1;
        animator = GetComponent<Animator>();
        
    }

    public int Attack { get; set; }
    // Update is called once per frame
    void Update()
    {
       
        

        if(Atting||isDie)
        {
            return;
        }
        if(!Canmove)
        {
            return;
        }
        // The timer advances before the distance check, so it keeps counting while the boss stands
        // at the player and can fire an attack on the first frame the boss moves away.
        Timee += timeline.deltaTime;
        if(player.transform.position.x - gameObject.transform.position.x<0)
        {
            gameObject.transform.localScale = new Vector3(-1, 1,1);
        }else
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        // Within 0.7 units the boss neither moves, picks an attack nor sets Run.
        if(Vector3.Distance(gameObject.transform.position,player.transform.position)<=0.7)
        {
            
            return;
        }
            if(Timee>=3)
            {
                Timee = 0;
                // Integer Random.Range excludes the top, so j is 0 to 9: 0 to 2 gives Att_Two(1),
                // 3 to 5 gives Att_Two(2), and 6 to 9 starts Att2, which is 30%, 30% and 40%.
                int j = Random.Range(0, 10);
                        if (j < 3)
                {
                    Att_Two(1);
                }
                else
                       if (j < 6)
                {
                    Att_Two(2);
                }
                else
                {
                    Canmove = false;
                    animator.SetTrigger("Att2");
                }
            }
            animator.SetBool("Run", true);
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, player.transform.position, timeline.deltaTime * speed);
        
    }
    IEnumerator Wait_Time_Stop()
    {
        yield return new WaitForSeconds(1f);
        onedo = false;
       Atting = false;
    }
    public void Set_Atting()
    {

    }
    IEnumerator Injurd_Flash()
    {
        yield return new WaitForSeconds(0.08f);
        material.SetFloat("_FlashAmount", 1f);
        yield return new WaitForSeconds(0.01f);
        material.SetFloat("_FlashAmount", 0f);
        // isDie stops overlapping flashes from calling Destory_Enemy twice.
        if(Heath<=0&&!isDie)
        {
            Destory_Enemy();
        }
    }
    public bool isDie;

    public void Injurd(int num,bool isCard)
    {
        Heath-=num;
        XueTiao.GetComponent<RectTransform>().DOScaleX(0.275f * Heath, 0.3f);
        // The buffer bar takes 0.5 s against 0.3 s for the main bar, so it trails behind it.
        Huanchong.GetComponent<RectTransform>().DOScaleX(0.275f * Heath, 0.5f);
        StartCoroutine(Injurd_Flash());
        
    }
    public void Can_Move()
    {
        Canmove = true;
    }
    public void Destory_Enemy()
    {
        Total.total.Emeny_num++;
        isDie = true;
        StopAllCoroutines();
        GO_Next.Go_next.DoTizi_Boos(true);
        FindObjectOfType<TYXC_Dotake>().Show_Die();
        XueTiao.transform.parent.DOScaleX(0f, 0.5f);
    }
    public void Att_Two(int type)
    {
        animator.SetTrigger("Att");
        Canmove = false;
        // The notes sit 1.4 units right, left, above and below, rotated 0, 120, 60 and 180
        // degrees, and are parented so they follow the boss.
        GameObject Yinfu_1 = Instantiate(Yinfus[0], gameObject.transform.position + new Vector3(1.4f, 0, 0), Quaternion.identity);
        Yinfu_1.GetComponent<Move_Yinfu>().type = type;
        Yinfu_1.transform.parent = gameObject.transform;
        GameObject Yinfu_2 = Instantiate(Yinfus[1], gameObject.transform.position + new Vector3(-1.4f, 0, 0), Quaternion.Euler(0f, 0f, 120f));
        Yinfu_2.GetComponent<Move_Yinfu>().type = type;
        Yinfu_2.transform.parent = gameObject.transform;
        GameObject Yinfu_3 = Instantiate(Yinfus[2], gameObject.transform.position + new Vector3(0f, 1.4f, 0), Quaternion.Euler(0f, 0f, 60f));
        Yinfu_3.GetComponent<Move_Yinfu>().type = type;
        Yinfu_3.transform.parent = gameObject.transform;
        GameObject Yinfu_4 = Instantiate(Yinfus[3], gameObject.transform.position + new Vector3(0f, -1.4f, 0), Quaternion.Euler(0f, 0f, 180f));
        Yinfu_4.GetComponent<Move_Yinfu>().type = type;
        Yinfu_4.transform.parent = gameObject.transform;
    }
    public void Att_Do()
    {
        StartCoroutine(Att_Three_Yinfu());
    }
    /// <summary>
    /// Fires three type-3 notes, one per second; unlike Att_Two they are not parented, and
    /// WaitForSeconds counts Unity's scaled time rather than the timeline.
    /// </summary>
    IEnumerator Att_Three_Yinfu()
    {
        int i = 0;
        while (i<3)
        {
            GameObject Yinfu_1 = Instantiate(Yinfus[0], gameObject.transform.position + new Vector3(1.4f, 0, 0), Quaternion.identity);
            Yinfu_1.GetComponent<Move_Yinfu>().type = 3;
             yield return new WaitForSeconds(1f);
             i++;
        }
    }
}
