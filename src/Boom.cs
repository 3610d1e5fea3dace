/*
 * Turns a bomb into an explosion: Boom2 spawns the boomXG effect at the bomb's position, fades the
 * bomb's sprite out, and calls Explosion only when aroundObjects2 is assigned. Explosion tweens
 * each collider on targetLayer2 near the bomb away from it and deals one damage to a collider
 * tagged Player.
 */
using DG.Tweening;
using UnityEngine;

public class Boom : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public Collider2D aroundObjects2;

    public GameObject boomXG;

    public void Boom2() {
        Instantiate(boomXG, transform.position, Quaternion.identity);
        transform.GetComponent<SpriteRenderer>().DOFade(0, 0.02f);
        if (aroundObjects2 != null) {
            Explosion();
        }
        
    }
    /// <summary>
    /// Destroys the parent object, which also removes this bomb.
    /// </summary>
    public void DDDDestPats() {
        Destroy(transform.parent.gameObject);
    }
    [Header("这是爆炸的反弹效果")]
    public float radius2;//地爆
    public LayerMask targetLayer2;
    public float bei; 
    public void Explosion() {
        print("爆炸反弹");
        // The search radius is one unit larger than radius2.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius2 + 1f, targetLayer2);
        foreach (var collider in colliders)
        {
            // zhi points from the collider to the bomb, so -zhi points away from it.
            Vector3 zhi = transform.position - collider.transform.position;
            if (gameObject.transform.position.y <= collider.transform.position.y)
            {
                // For objects at or above the bomb, one unit of upward bias is added before
                // scaling by bei. For example, a bomb at (0,0), a collider at (1,2) and bei 2 give
                // a target of (3,8).
                collider.transform.DOMove(new Vector3(collider.transform.position.x + (-zhi.x + Vector3.up.x) * bei,
                    collider.transform.position.y + (-zhi.y + Vector3.up.y) * bei, 0), 0.5f);
            }
            else
            {
                // For objects below the bomb the upward bias is subtracted, so it points down
                // and the object is still pushed away.
                collider.transform.DOMove(new Vector3(collider.transform.position.x + (-zhi.x - Vector3.up.x) * bei,
                    collider.transform.position.y + (-zhi.y - Vector3.up.y) * bei, 0), 0.5f);
            }

            if (collider.CompareTag("Player"))
            {
                Player.Instace.Injurd(1);
            }
            
        }
    }
}
