using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Marks one "Emeny"-tagged enemy in trigger range by flashing its sprite, so attacks can hit it.
/// </summary>
public class Icon_Find : MonoBehaviour
{

    public GameObject target;
    public bool Find_emeny;
    public GameObject Add_Boold;
    List<GameObject> inside = new List<GameObject>();
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Emeny"))
        {
            collision.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 1);
            Find_emeny = true;
            target =collision.gameObject;
            inside.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // A tagged exit clears target only when no other tagged enemy is still inside; else the
        // last of those inside to enter is the target.
        if (collision.tag.Equals("Emeny"))
        {
            collision.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
            inside.Remove(collision.gameObject);
            Find_emeny = inside.Count > 0;
            target =Find_emeny ? inside[inside.Count - 1] : null;
        }
    }
    /// <summary>
    /// Does nothing without a target. The target needs an Enemy component.
    /// </summary>
    public void Injuer_This(int boold)
    {
        if (target != null)
        {
            target.GetComponent<Enemy>().Injurd(boold,true);
        }
    }
    public void Anim_False()
    {
         gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // While no enemy is found, the first child's sprite is hidden at once every frame. The
        // catch covers a missing child or renderer.
        if (!Find_emeny)
        {
            try
            {
                gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0f);
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// target must be set. Reparenting makes the icon follow the enemy.
    /// </summary>
    public void Set_Parse()
    {
        gameObject.transform.parent = target.transform;
    }
    public void Add_UI()
    {
        Add_Boold.SetActive(true);
    }
}
