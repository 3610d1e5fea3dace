/*
 * Animates a newly gained card into the hand, or passes it to Card_Manger when the hand is full,
 * and offers a button to discard it. Go_Cards fills the image and texts from Card_Manger's data,
 * wires the discard button and starts the tweens.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class Go_CardPack : MonoBehaviour
{
    public Image Card_image;
    public Text mingc;
    public Text nr;
    public GameObject Test_Game;
    Vector3 screenPos;
    public Button Destry_Button;
    public Text Cards_name;
    public Text Cards_Mess;
    public Image Image_Back;
    public GameObject New_Panel;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void Add_Super()
    {

    }

    // Update is called once per frame
    void Update()
    {
     
    }
    /// <summary>
    /// v3 sets RectTransform.position. After a 0.5 s rise of 200 units, a fade-in and a stretch,
    /// the card flies to the hand if Card_Manger.Instance.Cards has fewer than four entries.
    /// Otherwise Beyond_Cards takes it.
    /// </summary>
    public void Go_Cards(Vector3 v3,Card_Ctrl ctrl_Type)
    {
        GetComponent<RectTransform>().position= v3;
        Card_Manger.Card_Mess mess =Card_Manger.Instance.Get_Card_enum(ctrl_Type);
        Card_image.sprite =mess.image;

        mingc.text = mess.Tile;
        nr.text = mess.Tile;
        Cards_name.text = mess.Cards_Name;
        Cards_Mess.text = mess.Card_mess;

        // Discarding clears Card_Manger's pending card and fades both images out through
        // _FadeAmount. Each material is copied first, so the fade affects only this card.
        Destry_Button.onClick.AddListener(() => {
           
            Card_Manger.Instance.Beyond = false;
            Card_Manger.Instance.Bey_Card = null;
            Card_Manger.Instance.New_Cardslist.Remove(this.gameObject);
            Card_image.material = new Material(Card_image.material);
            Card_image.material.DOFloat(1f, "_FadeAmount", 1f).OnComplete(()=> {
                Destroy(this.gameObject);
            });
            Card_Manger.Instance.Hide_Bey_Game();
            View_manger.Instace.Set_Hide_Out_card(true);
            Image_Back.material = new Material(Image_Back.material);
            Image_Back.material.DOFloat(1f, "_FadeAmount", 1f);
        });
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y+200,0.5f);

        Card_image.DOFade(1,0.5f);
        gameObject.transform.DOScale(new Vector3(1,1.3f,0),0.5f).OnComplete(()=>{
            if (Card_Manger.Instance.Cards.Length<4) {
                gameObject.transform.DOLocalMove(new Vector3(1050, 150, 0), 0.5f);
                gameObject.transform.DOScale(new Vector3(2.65f, 3.45f, 0), 0.5f);
                gameObject.transform.DORotate(new Vector3(0, 0, 42.87f), 0.5f).OnComplete(() => {
                    // The card is added only once the rotation ends, and the object is then
                    // destroyed.
                    Card_Manger.Instance.Add_Card(ctrl_Type, true);
                    Card_Manger.Instance.New_Cardslist.Remove(this.gameObject);
                    Destroy(this.gameObject);
                    Card_Manger.Instance.Card_rool_out.gameObject.SetActive(true);

                });
              
            }
            else
            {
                Card_Manger.Instance.Beyond_Cards(this.gameObject);
            }
           
        });
    }
    public void Show_Mess()
    {
        New_Panel.GetComponent<RectTransform>().DOScaleX(1, 0.3f);
    }
    public void End_Mess()
    {
        New_Panel.GetComponent<RectTransform>().DOScaleX(0, 1f);
    }
    public void DoDes()
    {
        Destroy(this.gameObject);
    }
}
