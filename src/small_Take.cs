/*
 * Shows a speech bubble with lines of text. Take_Smting opens the bubble by scaling it out along
 * X, and Wait_Take then shows each line in turn before closing it. Update keeps the text readable
 * when the owner is mirrored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class small_Take : MonoBehaviour
{
    public GameObject Take;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only a world X scale of exactly −1 counts as mirrored. Any other value, such as −0.5,
        // makes the text's X scale positive.
        if (this.transform.lossyScale.x == -1)
        {
            text.transform.DOScaleX(Mathf.Abs(text.transform.localScale.x) * -1, 0);
        }
        else
        {
            text.transform.DOScaleX(Mathf.Abs(text.transform.localScale.x), 0);
        }
    }

    public void Take_Smting(string[] take_mess)
    {
        Take.GetComponent<RectTransform>().DOScaleX(0.0189f, 0.2f).OnComplete(() => {
            StartCoroutine(Wait_Take(take_mess));
        });
        
    }

    IEnumerator Wait_Take(string[] take)
    {
        foreach (string item in take)
        {
            text.DOText(item, 0.5f);
            // The 2 s wait starts when typing starts, so each line stays fully shown for about 1.5
            // s.
            yield return new WaitForSeconds(2);
            text.DOText("",0.0f);
        }
        
        Take.GetComponent<RectTransform>().DOScaleX(0, 0.2f);
    }
}
