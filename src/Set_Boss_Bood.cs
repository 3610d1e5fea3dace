/*
 * Shows which boss is being fought on a boss health bar. Awake stores the component in the static
 * Instate field, and Set_Image4 sets the portrait sprite and bar colour for a boss type.
 */
using UnityEngine;
using UnityEngine.UI;
public class Set_Boss_Bood : MonoBehaviour
{


    public Image imageeee;
    public Image XueTiao;
    public Image huanchong;

    public static Set_Boss_Bood Instate;

    public Sprite[] TX_sprites;
    public Color[] color;



    private void Awake()
    {

        Instate = this;

    }
    void Start()
    {

    }

    /// <summary>
    /// DLQS uses index 0 of both TX_sprites and color, and TYXC uses index 1. Any other type leaves
    /// the image and the bar unchanged, so both arrays need at least two entries.
    /// </summary>
    public void Set_Image4(Boos_Type type)
    {
        switch (type)
        {
            case Boos_Type.DLQS:
                imageeee.sprite = TX_sprites[0];
                XueTiao.color = color[0];
                break;
            case Boos_Type.TYXC:
                imageeee.sprite = TX_sprites[1];
                XueTiao.color = color[1];
                break;
        }
    }

    void Update()
    {

    }
}
