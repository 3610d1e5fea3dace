/*
 * Moves a projectile along its negative up vector each frame, scaled by the Chronos timeline's
 * deltaTime. It destroys itself when any targetLayer collider lies within radius, or after dealing
 * 1 damage to a Player-tagged collider it enters.
 */
using Chronos;
using UnityEngine;

public class huoqiu : MonoBehaviour
{
    public float speed;
    public Timeline timeline;
    [Header("影响图层")]
    public LayerMask targetLayer;
    public float radius;

    private Collider2D aroundObjects;

    /// <summary>
    /// Draws the radius used by the overlap check in the editor.
    /// </summary>
    public void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, radius);
    }
    // Start is called before the first frame update
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {
        // Using timeline.deltaTime lets the timeline slow or stop the projectile.
        transform.Translate(transform.up * -1 * timeline.deltaTime * speed, Space.World);
        aroundObjects = Physics2D.OverlapCircle(transform.position, radius, targetLayer);
        if (aroundObjects != null) {
            Destroy(this.gameObject);
        }

    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag.Equals("Player")) {
            collision.GetComponent<Player>().Injurd(1);
            Destroy(this.gameObject);
        }
    }
}
