/*
 * Runs the player character: health loaded from the save, damage with shield charges and flash
 * feedback, and three timed power-ups (giant tank mode, slowed time, invincibility). Each power-up
 * counts down in a coroutine that updates a UI label once a second and undoes the effect when it
 * expires. Every frame, six short 2D rays are cast around the body and their hits are stored in
 * public fields for other scripts. Damage is blocked while CanInjurd is false or WuDi or Is_Tank
 * is set, and several routines switch these flags. A static Instace, set in Awake, gives other
 * scripts access.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    public Animator Player_Anim;
    public int tank_Time = 30;
    public int Dont_Injure_num;
    public SpriteRenderer weaspon_rand;
    public Sprite[] Weaspons;
    public GameObject Dun;
    public GameObject Weaspon;
    public int Heath = 3;
    public bool CanInjurd = true;
    Material material;
    public Material DunMaterial;
    public bool Is_Tank=false;
    public static Player Instace;
    /// <summary>
    /// Swaps the held weapon sprite to Weaspons[index], so index must lie inside that array. It
    /// also turns bow mode off in View_manger.
    /// </summary>
    public void Set_Weapon (int index)
    {
        View_manger.Instace.Is_bow=false;
        weaspon_rand.sprite=Weaspons[index];

        View_manger.Instace.Set_Bow(false,Weaspon_Far_Type.Gong);
    }
    /// <summary>
    /// Shows or hides the shield and moves the weapon sprite to one of two fixed local positions.
    /// Game_Manger.Now_Dun mirrors the shield state.
    /// </summary>
    public void Set_D (bool see)
    {
        if(see)
        {
             Weaspon.transform.localPosition = new Vector3(-0.27f, -0.031f, 0);
             Game_Manger.game_Manger.Now_Dun=true;
        }
        else
        {
            Weaspon.transform.localPosition = new Vector3(0.321f, -0.068f, 0);
             Game_Manger.game_Manger.Now_Dun=false;
        }
        Dun.SetActive(see);
    }
    public void Att_Set_False()
    {
        Player_Anim.SetBool("Att",false);
    }
    public void DunAtt_Set_False()
    {
        Player_Anim.SetBool("DunAtt",false);
    }
    void Awake ()
    {
        Instace=this;
    }
    void Start ()
    {
       // The saved max HP string replaces the inspector value of Heath; int.Parse throws if it is
       // not an integer.
       Heath=int.Parse(Save.Instance.load_maxHp());
      View_manger.Instace.Set_Heath(Heath,true);
         material=GetComponent<SpriteRenderer>().material;
        // Any failure reading the shield's material is ignored, and DunMaterial then keeps its
        // inspector value.
        try{
            DunMaterial=Dun.GetComponent<SpriteRenderer>().material;
        }catch{}
    }

    [Header("配置参数")]
    public LayerMask layer;
    public RaycastHit2D  lfoot;
    public RaycastHit2D rfoot;
    public RaycastHit2D  lbody;
    public RaycastHit2D  rbody;
    public RaycastHit2D LUbody;
    public RaycastHit2D RUbody;

 public bool teett;
 
    public GameObject End_Pael;
 
    public Text TankeTime;
 
    public GameObject Tanke_image;
 
    public Text Timelow_text;
 
    public GameObject Timelow_image;

    public int timeLow;
 
    Coroutine shalou_c;
 
    public Text Nojury_Time;
 
    public GameObject Nojury_image;
 
    public bool WuDi;
 
    Coroutine nojury_c;

    Coroutine tank_c;
    
    public  int Nojury_tinme;

        void Update()
        {
          setLine();
        }
        public void setLine()
        {
            // The foot rays take localScale.y as their direction, so a negative vertical scale
            // flips them. The offsets are added to the world position without scaling, so they do
            // not grow with tank mode's scale of 3.
            float Up_Offset = this.transform.localScale.y;
            Vector2 Up_Dir = new Vector2(0, Up_Offset);
            lfoot = Raycast(new Vector2(0.2f, -0.55f), Up_Dir, 0.1f, layer);
            rfoot = Raycast(new Vector2(-0.2f, -0.55f), Up_Dir, 0.1f, layer);
            lbody = Raycast(new Vector2(0.5f, 0f), Vector2.left, 0.1f, layer);
            rbody = Raycast(new Vector2(-0.4f, 0), Vector2.right, 0.1f, layer);
            LUbody = Raycast(new Vector2(-0.2f, 0.46f), Vector2.up, 0.1f, layer);
            RUbody = Raycast(new Vector2(0.2f, 0.46f), Vector2.up, 0.1f, layer);
        }
        /// <summary>
        /// Casts a ray from the player position plus offset and draws it in the scene view, red on
        /// a hit and green otherwise, before returning the hit.
        /// </summary>
        private RaycastHit2D Raycast(Vector2 offset, Vector2 rayDiraction, float length, LayerMask layer)
        {
            //获得玩家中心位置
            Vector2 pos_player = transform.position;
            // 射线检测支线，检测是否击中
            RaycastHit2D hit = Physics2D.Raycast(pos_player + offset, rayDiraction, length, layer);
            // 颜色 如果检测到物体 红色 否则为绿色
            Color color = hit ? Color.red : Color.green;
            //绘制射线 
            Debug.DrawRay(pos_player + offset, rayDiraction * length, color);
            // 返回射线检测结果
            return hit;
        }
        public void Set_False()
        {
            print("执行了啊");
            teett = false;
        }
        /// <summary>
        /// The checks run in order: the CanInjurd, WuDi and tank guards, then shield charges, then
        /// health. With Dont_Injure_num at 2, the first two hits only flash the shield; the third
        /// subtracts Att from Heath.
        /// </summary>
        public void Injurd(int Att)
        {
            if (!CanInjurd)
            {
                return;
            }
            if (WuDi){
                return;
            }
            if(Is_Tank){return;}
             if (Dont_Injure_num > 0)
            {
                Dont_Injure_num--;
                StartCoroutine(Injurd_Dun_Flash());
                Music_Ctrl.music.Player_Music(0);
                return;
            }
            // Any hit that reaches health also drops the shield.
            Set_D(false);
            Camera_Ctrl.ShakeFor(0.09f,0.09f);           
            Heath -= Att;
            View_manger.Instace.SetHeatd(Heath);
            // The flash keeps CanInjurd false for about 0.48 seconds, which gives brief
            // invulnerability after each hit.
            StartCoroutine(Injurd_Flash());
            if (Heath <= 0)
            {
                // Once health reaches zero, CanInjurd stays false, so further hits are ignored.
                // The end sequence depends on whether Is_Model1 is set.
                CanInjurd = false;
                if (!Game_Manger.game_Manger.Is_Model1)
                {
                    Game_Manger.game_Manger.End_Game();
                }
                else
                {
                    End_Total.end_total.Start_end();
                }
            }
        }
        /// <summary>
        /// Makes the player immune and half transparent for three seconds, then restores opacity
        /// and sets CanInjurd true.
        /// </summary>
        public void NojuryThree()
        {
            CanInjurd=false;
            GetComponent<SpriteRenderer>().DOFade(0.5f, 0.3f);
            StartCoroutine(Wait_three_No());            
        }
        IEnumerator Wait_three_No ()
        {
            yield return new WaitForSeconds(3);
            CanInjurd=true;
            GetComponent<SpriteRenderer>().DOFade(1f, 0.3f);
        }
        IEnumerator Injurd_Flash()
        {
            CanInjurd = false;
            // Three on/off cycles of 0.16 seconds each. Afterwards CanInjurd is restored only if
            // the player is still alive.
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.08f);
                material.SetFloat("_FlashAmount", 1);
                yield return new WaitForSeconds(0.08f);
                material.SetFloat("_FlashAmount", 0f);
            }
            if (Heath <= 0)
            {
                CanInjurd = false;
            }
            else
            {
                CanInjurd = true;
            }
        }
        IEnumerator Injurd_Dun_Flash()
        {
            yield return new WaitForSeconds(0.08f);
            DunMaterial.SetFloat("_FlashAmount", 1);
            yield return new WaitForSeconds(0.08f);
            DunMaterial.SetFloat("_FlashAmount", 0f);
        }
    

    public void doTank(bool t=true)
    {
        if(t)
        {           
            // Scaling to 3 and turning the collider into a trigger let the enlarged player pass
            // through enemies and damage them in OnTriggerEnter2D.
            transform.DOScale(new Vector3(3,3,3f),1f);
            Is_Tank=true;
            CanInjurd=false;
            GetComponent<BoxCollider2D>().isTrigger=true;
            // Countdown restarts at 30 and only one ticks; Time_Dount ticks it down once per
            // second for 30 seconds.
            if(tank_c!=null)
            {
                StopCoroutine(tank_c);
            }
            tank_Time=30;
            Tanke_image.SetActive(true);
            TankeTime.text=tank_Time+"";
            tank_c=StartCoroutine(Time_Dount());
        }else
        {
            transform.DOScale(new Vector3(1,1,1f),0.5f);
            CanInjurd=true;
            GetComponent<BoxCollider2D>().isTrigger=false;
            Tanke_image.SetActive(false);
            Is_Tank=false;

        }
    }
    /// <summary>
    /// Each activation adds 30 seconds to whatever is left, so 12 remaining becomes 42. Any running
    /// countdown is stopped first so that only one ticks.
    /// </summary>
    public void doTime_Low (bool t=true)
    {
        if(shalou_c!=null)
        {
            StopCoroutine(shalou_c);
        }
        if(t)
        {
            timeLow+=30;
            Time_manger.time_Manger.Time_Low(true);
            Timelow_image.SetActive(true);
            Timelow_text.text=timeLow+"";
            shalou_c= StartCoroutine(Time_ShaLou_Low());
        }else
        {
            // Turning it off clears the slow flag and resets time to normal speed with a
            // multiplier of 1.
            Time_manger.time_Manger.ShaLou=false;
            Time_manger.time_Manger.Time_Normal();
            Time_manger.time_Manger.Nor_mal_time=1;
            Timelow_image.SetActive(false);
        }
    }
    
    IEnumerator Time_ShaLou_Low ()
    { 
        // Ticks once a second. When timeLow reaches zero, the loop ends and normal time is
        // restored.
        while (timeLow > 0)
        {
            yield return new WaitForSeconds(1);
            timeLow--;
            Timelow_text.text=timeLow+"";
            if (timeLow <= 0)
            {
                doTime_Low(false);
                timeLow=0;
                break;
            }      
        }
            doTime_Low(false);
            timeLow=0;
    }
    public void doNoJury_Time_Low(bool t=true)
    {
      
        if(nojury_c!=null)
        {
            StopCoroutine(nojury_c);
        }
        // Like the slow-time effect, activations stack in 30 second steps. Both CanInjurd and WuDi
        // block damage until the countdown ends.
        if (t)
        {
            Nojury_tinme+=30;
            Nojury_image.SetActive(true);
            CanInjurd=false;
            WuDi=true;
            Nojury_Time.text=Nojury_tinme+"";
            nojury_c=StartCoroutine(NoJure_Time_Low());
        }
        else
        {
            CanInjurd=true;
            WuDi=false;
            Nojury_image.SetActive(false);
        }
    }
    IEnumerator Time_Dount ()
    { 
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1);
            tank_Time--;
            TankeTime.text=tank_Time+"";
        }
            // After the 30 ticks, tank mode is reverted by the same method with false.
            doTank(false);
    }
        IEnumerator NoJure_Time_Low ()
        {
            while (Nojury_tinme > 0)
            {
                yield return new WaitForSeconds(1);
                Nojury_tinme--;
                Nojury_Time.text=Nojury_tinme+"";
                if(Nojury_tinme<=0)
                {
                   doNoJury_Time_Low(false);
                   break;
                }
            }
            doNoJury_Time_Low(false);
        }

        /// <summary>
        /// Only in tank mode, touching a collider tagged "Emeny" deals one damage through its Enemy
        /// component, which must be present.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if(Is_Tank)
            {
                if(collision.tag.Equals("Emeny"))
                {
                    collision.GetComponent<Enemy>().Injurd(1,true);
                }
            }
        }
}
