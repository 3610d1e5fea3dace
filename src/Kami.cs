/*
 * Redeems a code typed into an input field for gold. On the button press the code is URL-escaped
 * and sent to a lookup endpoint. A non-empty reply is taken as the gold amount. A delete request
 * is then sent for the same code, the amount is added to Scane_Mess.Instate.Gold and the total is
 * saved through Save.Instance. Tip text is typed out with a DOText animation.
 */
using System.Net;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Kami : MonoBehaviour
{

    /// <summary>
    /// 获取卡密内容的API
    /// </summary>
    private string getKmBykey = "http://203.0.113.10/getkamibykey?key=";


    /// <summary>
    /// 删除卡密内容的API
    /// </summary>
    private string delKmBykey = "http://203.0.113.10/deletekm?key=";


    /// <summary>
    /// 兑换按钮
    /// </summary>
    public Button duihuanButton;

    /// <summary>
    /// 关闭弹窗按钮
    /// </summary>
    public Button colseButton;


    /// <summary>
    /// 卡密提示内容
    /// </summary>
    public Text tipText;

    /// <summary>
    /// 卡密输入框
    /// </summary>
    public InputField inputField;


    // Use this for initialization
    void Start()
    {
        duihuanButton.onClick.AddListener(() =>
        {

            // Escaping keeps characters such as spaces or & in the code from changing the query
            // string.
            var km = System.Uri.EscapeDataString(inputField.text);
            print("输入的卡密：" + inputField.text);

            var shuzhi = "";

            try
            {
                // 先获取卡密的数值
                print("发送的全部请求链接：" + getKmBykey + km);
                shuzhi = HTTP.GetHttpResponse(getKmBykey + km);
            }catch(WebException)
            {
                print("这个");
                tipText.text = "";
                tipText.DOText("卡密错误" + shuzhi, 0.5f);
            }

            print("返回值：" + shuzhi);

            // Any non-empty reply counts as success, and int.Parse below needs it to be an integer
            // string; for example, "50" adds 50 gold.
            if (shuzhi != null && shuzhi != "")
            {
                // 先删除这个卡密的值
                HTTP.GetHttpResponse(delKmBykey + km);
                print("删除的返回值：" + shuzhi);

                tipText.text = "";
                tipText.DOText("卡密兑换成功：金币+" + shuzhi, 0.5f);

                // 添加金币
                Scane_Mess.Instate.Gold = Scane_Mess.Instate.Gold + int.Parse(shuzhi);

                // 保存金币
                Save.Instance.Save_Data_Gold(Scane_Mess.Instate.Gold);
            }
            else
            {
                tipText.text = "";
                tipText.DOText("卡密错误" + shuzhi, 0.5f);
            }


        });

        colseButton.onClick.AddListener(() =>
        {
            // This only scales the panel to zero; the object stays active.
            transform.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f);
        });

    }



    public void loadKami()
    {

    }

    public void updateKami()
    {

        
    }


    // Update is called once per frame
    void Update()
    {
       
    }
}
