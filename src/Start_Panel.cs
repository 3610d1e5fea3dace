/*
 * Runs the start menu by wiring its buttons, fading its images and texts in or out, and loading
 * scene 1 behind a fade overlay. Closing the panel fades everything out over 0.3s. A coroutine
 * waits 0.5s before it deactivates the panel, so the fade can finish first, and then turns the
 * decoration UI back on through View_manger. The start button clears Scane_Mess.Instate.isLoad
 * before the scene loads.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Start_Panel : MonoBehaviour
{
    public Button Close_button;
    public Button Initial;
    public Button Start_Game;
    public Init_Cards init_card;
    public GameObject Dont_Die;
    public GameObject Dont_Die_Music;
    public GameObject Guodu_Image;
    public Button Teaching;
    public Image[] images;
    public Text[] Tests;
    // Start is called before the first frame update
    void Start()
    {
        Close_button.onClick.AddListener(() => {
            Hide_Animt();
        });

        Initial.onClick.AddListener(() => {
            init_card.Open();
        });

        Start_Game.onClick.AddListener(() => {
            Guodu_Image.SetActive(true);
            // The flag is cleared before the 0.3s fade begins, so it is already false when scene 1
            // loads.
            Scane_Mess.Instate.isLoad = false;
            // The scene loads only in OnComplete, so the overlay is fully opaque before the
            // switch.
            Guodu_Image.GetComponent<Image>().DOFade(1, 0.3f).OnComplete(() => {
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            });
        });

        Teaching.onClick.AddListener(() =>
        {

        });

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Start_Animt() {
        foreach (var a in images) {
            a.DOFade(1, 0.4f);
        }

        foreach (var a in Tests)
        {
            a.DOFade(1, 0.4f);
        }
    }

    public void Hide_Animt() {
        StartCoroutine(Wait_Hide());
        foreach (var a in images)
        {
            a.DOFade(0, 0.3f);
        }
        foreach (var a in Tests)
        {
            a.DOFade(0, 0.3f);
        }

    }

    IEnumerator Wait_Hide() {
        // 0.5s is longer than the 0.3s fades in Hide_Animt, so the panel is hidden only after it
        // has become transparent.
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
        View_manger.Instace.Hidden_UI(true);//开启其装饰UI
    }
}
