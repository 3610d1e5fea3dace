/*
 * Applies an explosion's damage: BoomDO collects colliders on targetLayer inside an unrotated 3.5
 * by 3.5 box centered on the object, reaching 1.75 units each way, and deals 1 damage to each one
 * tagged Emeny (through Enemy, with isCard true) or Player. Set_Des removes the object, and the
 * gizmo draws the same box.
 */
using UnityEngine;

public class Boom_Ctrl : MonoBehaviour
{
    [Header("影响图层")]
    public LayerMask targetLayer;
    public float radius;
    public Collider2D[] aroundObjects;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void BoomDO()
    {
       aroundObjects= Physics2D.OverlapBoxAll(transform.position,new Vector3(3.5f,3.5f,1f),0f, targetLayer);
       
        if (aroundObjects != null)
        {
            foreach (var item in aroundObjects)
            {
                if (item.CompareTag("Emeny"))
                {
                    item.GetComponent<Enemy>().Injurd(1,true);
                }
                if (item.CompareTag("Player"))
                {
                    item.GetComponent<Player>().Injurd(1);
                }
            }
        }
    }
    public void Set_Des()
    {
        Destroy(gameObject); 
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(3.5f, 3.5f, 1));
    }
}
