/*
 * A spike trap that deals 1 damage to enemies (tag Emeny) and the player inside a circle. Every
 * frame it gathers the colliders on targetLayer within radius. Targets not yet in list are hurt,
 * and each one found also sets the Tri animator bool and is added to list. qingkong empties list
 * so the same targets can be hit again, and Set_False clears the animation flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 地刺 : MonoBehaviour
{
    [Header("影响图层")]
    public LayerMask targetLayer;

    /// <summary>
    /// The same radius is drawn as a wire sphere in the editor.
    /// </summary>
    public float radius;
    Animator anim;

    public List<GameObject> list = new List<GameObject>();

    public bool IsCCC;

    private Collider2D[] aroundObjects;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    void Update()
    {

        // OverlapCircleAll returns an empty array when nothing overlaps, so the loop simply does
        // nothing.
        aroundObjects = Physics2D.OverlapCircleAll(transform.position, radius, targetLayer);
        
        if (aroundObjects != null)
            {
                foreach (var item in aroundObjects)
                {
                    if (item.CompareTag("Emeny"))
                    {
                        if (!GetNow_injurd(item.gameObject))
                        {
                            // Enemies take a non-card hit, so an enemy that knocks back on normal
                            // hits, such as mage_Enemy, is pushed back.
                            item.GetComponent<Enemy>().Injurd(1, false);
                        }
                        anim.SetBool("Tri", true);
                        // An object already in list is added again every frame it stays inside, so
                        // list can hold duplicates until qingkong replaces it.
                        list.Add(item.gameObject);
                    }
                    if (item.CompareTag("Player"))
                    {
                        if (!GetNow_injurd(item.gameObject))
                        {
                            item.GetComponent<Player>().Injurd(1);
                        }
                        anim.SetBool("Tri", true);
                        list.Add(item.gameObject);
                    }
                }
            }
        
    }

    IEnumerator Wait_Time_CanSee()
    {

        yield return new WaitForSeconds(0.1f);

        if (aroundObjects != null)
        {
            foreach (var item in aroundObjects)
            {
                if (item.CompareTag("Emeny"))
                {
                    if (!GetNow_injurd(item.gameObject))
                    {
                        item.GetComponent<Enemy>().Injurd(1, false);
                    }
                    anim.SetBool("Tri", true);
                    list.Add(item.gameObject);
                }
                if (item.CompareTag("Player"))
                {
                    if (!GetNow_injurd(item.gameObject))
                    {
                        item.GetComponent<Player>().Injurd(1);
                    }
                    anim.SetBool("Tri", true);
                    list.Add(item.gameObject);
                }
            }
        }
    }

    public void Set_False()
    {
        anim.SetBool("Tri", false);
    }

    public void qingkong()
    {
        // A new list replaces the old one, which then no longer blocks repeat damage.
        list = new List<GameObject>();
    }

    /// <summary>
    /// A linear scan that compares by reference. Example: a target added earlier returns true and
    /// escapes further damage until the list is cleared.
    /// </summary>
    public bool GetNow_injurd(GameObject thisgame)
    {
        foreach (var item in list)
        {
            if (item == thisgame)
            {
                return true;
            }
        }
        return false;
    }
}
