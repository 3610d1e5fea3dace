/*
 * Shows paged announcements downloaded as a JSON list of title and content entries, and opens or
 * closes the panel with DOTween scale animations. Every refresh downloads the whole list again and
 * displays the entry at idx. nextYm moves idx forward, wrapping to 0 after the last entry, then
 * relabels the button and refreshes.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公告
/// </summary>
public class GongGao : MonoBehaviour
{

    public List<gg> gglist;

    public Text titletext;
    public Text contenttext;

    public Text buttontext;

    public int idx = 0;

    public string url = "http://203.0.113.10:80/getgonggao";


    // Use this for initialization
    void Start()
    {
        gglist = new List<gg>();
       
        getgg();
        // This runs after getgg so that the page count uses the downloaded list; with 3 entries
        // the label reads 下一页（1/3).
        ss(idx);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ss(int ym)
    {
        buttontext.text = "下一页（" + (ym + 1) + "/" + gglist.Count + ")";
    }


    public void StartAnimt()
    {
        transform.DOScale(new Vector3(6.97f, 9.18f, 0), 0.6f);
    }

    public void HideAnimt()
    {
        transform.DOScale(Vector3.zero, 0.6f);
    }


    public void nextYm()
    {
        // With 3 entries, idx 2 is the last page, so the next press goes back to 0.
        if (idx < gglist.Count -1)
        {
            idx++;
            // ss runs before getgg, so the total in the label comes from the previously downloaded
            // list.
            ss(idx);
            getgg();
        }else
        {
            idx = 0;
            ss(idx);
            getgg();
        }
        
    }


    public void GG_Close()
    {
        transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
        {
            View_manger.Instace.Hidden_UI(true);           
        });
    }


    public void getgg()
    {
        var result = HTTP.GetHttpResponse(url);
        gglist = JsonMapper.ToObject<List<gg>>(result);

        // An empty list leaves the title and content text unchanged.
        if (gglist.Count > 0)
        {
            var gitem = gglist[idx];

            titletext.text = gitem.title;
            contenttext.text = gitem.content;
        }

    }



}


public class gg
{
    public string ggid { get; set; }
    public string title { get; set; }
    public string content { get; set; }
}
