using Chronos;
using UnityEngine;

/// <summary>
/// The boss's note shot: flies straight out from where it was made, away from the boss (type 3 to
/// the right), faster for a higher type, and hurts the player it touches.
/// </summary>
public class Move_Yinfu : MonoBehaviour
{
    public int type = 1;
    public float speed = 2;
    public float Life_time = 5;
    Timeline timeline;
    Vector3 dir;

    void Start()
    {
        timeline = GetComponent<Timeline>();
        if (type == 3 || transform.parent == null)
        {
            dir = Vector3.right;
        }
        else
        {
            dir = (transform.position - transform.parent.position).normalized;
        }
        Destroy(gameObject, Life_time);
    }

    void Update()
    {
        transform.position += dir * speed * type * timeline.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            collision.GetComponent<Player>().Injurd(1);
            Destroy(gameObject);
        }
    }
}
