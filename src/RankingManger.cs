/*
 * Downloads a leaderboard over HTTP on a worker thread at start. On the main thread it parses the
 * JSON into Rank_list entries and writes rank, name and score into 30 preset row objects, hiding
 * the rows it does not use. Opening and hiding fade the panel's images and texts with DOTween.
 * Hiding also deactivates the object and restores the main UI.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class RankingManger : MonoBehaviour {
  
    string Get_Rand_url ="http://203.0.113.10:80/Get_Rank";

    string Get_Rand_myself="http://203.0.113.10:80/Get_Myself_Rank?";
   
    string Get_Reward = "http://203.0.113.10:80/Get_Myself_Rank?name=";

    public GameObject Canv;
  
    public string rank ="";
  
    public GameObject RankList;

    public List<Rank_list> rank_list;

    public GameObject Show_Reward_Panel;

    public GameObject[] games;
    
    public GameObject Panel;

    public Text Mysoce;

    public Text MyRand;

    public Text MyName;

    public Button off;
  
    public string myself_rank;

    public Image[] images;

    public Text[] texts;

    public bool Is_Reard;

    public int index;

    /// <summary>
    /// The worker thread writes rank, and the main thread reads it only after Join confirms the
    /// thread has finished.
    /// </summary>
    Thread rank_thread;
    void Start () {       
        rank_list= new List<Rank_list>();
        off.onClick.AddListener(()=>{
            Hide_Ranking();
        });
        // The request runs on a worker thread so the main thread does not block; Load_PHB reads
        // the result two seconds later, or as soon as the worker has finished if it is slower.
        rank_thread =new Thread(Get_rank);
        rank_thread.Start();
        Invoke("Load_PHB",2.0f);
	}
   public void Load_PHB()
   {      
         // Join(0) returns at once, giving false while the request is still running, so the check
         // retries every 0.1 seconds.
         if(!rank_thread.Join(0))
      {
       Invoke("Load_PHB",0.1f);
       return;
      }
         // Rows are filled only when a player name is known.
         if(Scane_Mess.Instate.Name!=null)
      {
       Get_Rank(Scane_Mess.Instate.Name);
      }
   }
      public void gamefalse ()
      {
        this.gameObject.SetActive(false);
      }
        public void Get_Rank(string Myname,PHB_TYpe phb=PHB_TYpe.Normal)
        {
			
			// Changing Get_Rand_url here affects only a later Get_rank call, not the data already
			// downloaded.
			if(phb==PHB_TYpe.Normal)
			{
				 Get_Rand_url ="http://203.0.113.10:80/Get_Rank";
			}
			 if(phb==PHB_TYpe.DiJiao)
            {
                 Get_Rand_url = "http://203.0.113.10:80/Get_Rank";
            }
          
			
            // Resetting index makes the displayed ranks start at 1 on every rebuild.
            index=0;
            try
        {      
            rank_list =JsonMapper.ToObject<List<Rank_list>>(this.rank);
            Mysoce.text=Save.Instance.load_Data_Max();
            MyName.text=Myname;
            int i=0;
            SetTrue();
            foreach (Rank_list s in rank_list)
            {
                 Add_List(s,i);
                 i++;
            }
            // Hides the unused rows. For example, 12 entries hide rows 12 to 29; games must have
            // at least 30 elements.
            SetFalse(i);
        }
        catch (Exception)
        {
        }
        }
    public void Open_Ranking (){
        foreach (Image i in images)
        {
                i.DOFade(1,0.5f);                       
        }
        foreach (Text g in texts)
        {
                g.DOFade(1,0.4f);
        }
    }
    public void Hide_Ranking ()
    {
        foreach (Image i in images)
        {
                i.DOFade(0,0.3f);
        }
        foreach (Text g in texts)
        {
                g.DOFade(0,0.4f);                
        }
        StartCoroutine(Wait_Hide_Falser());
    }
        IEnumerator Wait_Hide_Falser ()
        {
            yield return new WaitForSeconds(0.4f);
            this.gameObject.SetActive(false);
            View_manger.Instace.Hidden_UI(true);
        }
	
        
        public int Get_Rarad ()
        {
         

            return 0;
        }
		
        /// <summary>
        /// Runs on the worker thread. If the request throws, rank keeps its previous value.
        /// </summary>
        public void Get_rank ()
        {
			
            print("获取排行榜中...");
        try {
            rank=HTTP.GetHttpResponse(Get_Rand_url);
        }
        catch (Exception)
        {
            print("跑掉异常了");
        }			
        }

    public void SetFalse (int num)
    {
        for (int i = num; i <30; i++)
        {
            games[i].SetActive(false);
        }        
    }
    public void SetTrue ()
    {
        for (int i = 0; i <30; i++)
        {
            if(!this.gameObject.active)
            {
             games[i].SetActive(true);
            }
        }
    }
    void Update() {
    }

    /// <summary>
    /// Finds a row's text children by name substring. The rank shown comes from the running index,
    /// not from the entry's id, so it follows the JSON order.
    /// </summary>
    public void Add_List(Rank_list rank,int i)
    {
        foreach (Transform s in games[i].transform)
        {
            if(s.name.Contains("排名"))
            {
                index++;
                s.GetComponent<Text>().text=index+"";
            }
            if(s.name.Contains("名字"))
            {
                s.GetComponent<Text>().text=rank.name+"";
            }
            if(s.name.Contains("分数"))
            {
                s.GetComponent<Text>().text=rank.score+"";
            }
        }
    }
  
}
/// <summary>
/// JsonMapper fills these properties by name, so they must match the leaderboard JSON keys.
/// </summary>
public class Rank_list
{
    public int id { get; set; }

    public string name { get; set; }

    public int score { get; set; }
}
public class Myself 
{
    public int rowno {get; set; }

    public int score {get; set; }
}
