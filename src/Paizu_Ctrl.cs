/*
 * Fades a panel's listed images and texts to full opacity when opened and to transparent when
 * closed, each over 0.4 seconds. Opening also stores the requested type in a static field. Closing
 * deactivates the object afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Paizu_Ctrl : MonoBehaviour {

    public Button close;

    public static int Type;

    public Image[] images;

    public Text[] texts;

    void Start () {
        close.onClick.AddListener(()=>{
            Close();
        });
    }

    void Update () {

    }

    public void Open (int type=0)
    {
        Type=type;
        foreach (Image i in images)
        {
                i.DOFade(1,0.4f);
        }
        foreach (Text g in texts)
        {
                g.DOFade(1,0.4f);
        }
    }

    public void Close ()
    {
        foreach (Image i in images)
        {
                i.DOFade(0,0.4f);
        }
        foreach (Text g in texts)
        {
                g.DOFade(0,0.4f);
        }
        StartCoroutine(Wait_Hide());
    }

    IEnumerator Wait_Hide ()
    {
        // The 0.6 second wait outlasts the 0.4 second fade, so the object is hidden only after it
        // has become transparent.
        yield return new WaitForSeconds(0.6f);
        this.gameObject.SetActive(false);
    }
}
